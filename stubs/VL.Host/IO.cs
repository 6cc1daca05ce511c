// Stand-in for the host's VL.Lib.IO.Path (a file or folder path value): the host program that loads this library
// is not available here. Called members only.
using System;

namespace VL.Lib.IO
{
    [Serializable]
    public struct Path : IEquatable<Path>
    {
        readonly string path;

        public Path(string path) { this.path = path ?? ""; }

        public static readonly Path Default = new Path("");

        public static implicit operator Path(string path) => new Path(path);

        public bool Equals(Path other) => string.Equals(ToString(), other.ToString(), StringComparison.Ordinal);
        public override bool Equals(object obj) => obj is Path p && Equals(p);
        public override int GetHashCode() => ToString().GetHashCode();
        public static bool operator ==(Path a, Path b) => a.Equals(b);
        public static bool operator !=(Path a, Path b) => !a.Equals(b);
        public override string ToString() => path ?? "";
    }
}

namespace _CoreLibBasics_.IO.Path
{
    public static partial class _Operations_
    {
        public static void ToString(global::VL.Lib.IO.Path input, out string result) => result = input.ToString();
        public static void FileExists(global::VL.Lib.IO.Path input, out bool result) => result = System.IO.File.Exists(input.ToString());
    }
}
