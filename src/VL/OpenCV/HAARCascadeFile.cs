using System;
using System.IO;

namespace VL.OpenCV
{
    /// <summary>
    /// One of OpenCV's Haar cascade files (e.g. "haarcascade_frontalface_default.xml"). Its Tag is the file's path: in the
    /// "haarcascades" folder beside the library where that holds the file, else in the folder where Debian's opencv-data
    /// puts them.
    /// </summary>
    [Serializable]
    public sealed class HAARCascadeFile : IEquatable<HAARCascadeFile>
    {
        public static readonly string SystemFolder = "/usr/share/opencv4/haarcascades";

        public HAARCascadeFile(string value) { Value = value ?? ""; }

        /// <summary>The file name.</summary>
        public string Value { get; }

        /// <summary>The path of the file.</summary>
        public object Tag
        {
            get
            {
                var local = Path.Combine(Path.GetDirectoryName(typeof(HAARCascadeFile).Assembly.Location), "haarcascades", Value);
                return File.Exists(local) ? local : Path.Combine(SystemFolder, Value);
            }
        }

        public bool Equals(HAARCascadeFile other) => other is object && Value == other.Value;
        public override bool Equals(object obj) => Equals(obj as HAARCascadeFile);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value;
    }
}
