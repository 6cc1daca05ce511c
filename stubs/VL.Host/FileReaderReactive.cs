// Stand-in for the host's text file reading (FileReader (String Reactive), VL.Lib.Text.Encodings): the host
// program that loads this library is not available here. Called members only, reading the file for real.
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using VL.Core;

namespace VL.Lib.Text
{
    /// <summary>A text encoding choice.</summary>
    [Serializable]
    public sealed class Encodings
    {
        public static readonly Encodings UTF8 = new Encodings(new System.Text.UTF8Encoding(false));

        public Encodings(System.Text.Encoding encoding) { Encoding = encoding; }

        public System.Text.Encoding Encoding { get; }
        public override string ToString() => Encoding.WebName;
    }
}

namespace _CoreLibBasics_.Text.Encodings
{
    public static partial class _Operations_
    {
        public static global::VL.Lib.Text.Encodings CreateDefault() => global::VL.Lib.Text.Encodings.UTF8;
    }
}

namespace _VL_CoreLib_IO_.IO
{
    /// <summary>
    /// Reads a text file in the background when Read is set; the text comes out of the observable of that read, which
    /// also hands it to subscribers that come after the read has finished.
    /// </summary>
    public sealed class FileReader_String_Reactive_VTFPwrKqLPQOeQrp8g7eWh : IDisposable
    {
        IObservable<string> text = Observable.Never<string>();
        volatile float progress;
        volatile bool error;

        public static FileReader_String_Reactive_VTFPwrKqLPQOeQrp8g7eWh Create(NodeContext Node_Context) => new FileReader_String_Reactive_VTFPwrKqLPQOeQrp8g7eWh();
        public static FileReader_String_Reactive_VTFPwrKqLPQOeQrp8g7eWh CreateDefault() => new FileReader_String_Reactive_VTFPwrKqLPQOeQrp8g7eWh();

        public FileReader_String_Reactive_VTFPwrKqLPQOeQrp8g7eWh Update(global::VL.Lib.IO.Path File_Path_In, global::VL.Lib.Text.Encodings Encoding_In, bool Read_In,
            out IObservable<string> Text_Out, out float Progress_Out, out bool Reset_Out, out bool Error_Out)
        {
            if (Read_In)
            {
                var file = File_Path_In.ToString();
                var encoding = (Encoding_In ?? global::VL.Lib.Text.Encodings.UTF8).Encoding;
                progress = 0;
                text = Observable.Start(() =>
                {
                    var content = System.IO.File.ReadAllText(file, encoding);
                    error = false;
                    progress = 1;
                    return content;
                }, TaskPoolScheduler.Default).Catch<string, Exception>(e => { error = true; return Observable.Empty<string>(); });
            }
            Text_Out = text;
            Progress_Out = progress;
            Reset_Out = Read_In;
            Error_Out = error;
            return this;
        }

        public void Dispose() { }
    }
}
