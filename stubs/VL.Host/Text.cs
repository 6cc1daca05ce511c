// Stand-in for the host's text and path operations (FileReader (String), SplitToLines, ToPath, Path Exists, Object
// ToString): the host program that loads this library is not available here. Called members only, each doing the real work.
using System;

namespace _VL_CoreLib_IO_.IO
{
    /// <summary>FileReader (String): reads the whole file as text when Read is set, and keeps that text until the next read.</summary>
    public sealed class FileReader_String_TT8gWSNJDrLPfzy5QjExui : IDisposable
    {
        string text = "";

        public static FileReader_String_TT8gWSNJDrLPfzy5QjExui Create(global::VL.Core.NodeContext Node_Context) => new FileReader_String_TT8gWSNJDrLPfzy5QjExui();
        public static FileReader_String_TT8gWSNJDrLPfzy5QjExui CreateDefault() => new FileReader_String_TT8gWSNJDrLPfzy5QjExui();

        public FileReader_String_TT8gWSNJDrLPfzy5QjExui Update(global::VL.Lib.IO.Path File_Path_In, global::VL.Lib.Text.Encodings Encoding_In, bool Read_In, out string Result_Out)
        {
            if (Read_In)
                text = System.IO.File.ReadAllText(File_Path_In.ToString(), (Encoding_In ?? global::VL.Lib.Text.Encodings.UTF8).Encoding);
            Result_Out = text;
            return this;
        }

        public void Dispose() { }
    }
}


namespace _CoreLibBasics_.Primitive.String
{
    public static partial class _Operations_
    {
        /// <summary>The lines of the text (split at \r\n, \n or \r), without the empty ones where asked.</summary>
        public static void SplitToLines(string Input_In, bool Remove_Empty_In, out global::VL.Lib.Collections.Spread<string> Result_Out)
        {
            var lines = (Input_In ?? "").Split(new[] { "\r\n", "\n", "\r" }, Remove_Empty_In ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
            Result_Out = global::VL.Lib.Collections.Spread.Create(lines);
        }
    }
}

namespace _CoreLibBasics_.IO
{
    public static partial class _Operations_
    {
        public static void ToPath(string Input_In, out global::VL.Lib.IO.Path Output_Out) => Output_Out = new global::VL.Lib.IO.Path(Input_In);
    }
}

namespace _CoreLibBasics_.IO.Path
{
    public static partial class _Operations_
    {
        /// <summary>Whether a file or a folder is at the path.</summary>
        public static void Exists(global::VL.Lib.IO.Path Input_In, out bool Result_Out) => Result_Out = System.IO.File.Exists(Input_In.ToString()) || System.IO.Directory.Exists(Input_In.ToString());
    }
}

namespace _CoreLibBasics_.Primitive.Object
{
    public static partial class _Operations_
    {
        public static void ToString(object Input_In, out string Result_Out) => Result_Out = Input_In?.ToString() ?? "";
    }
}
