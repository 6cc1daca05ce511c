using System;

namespace VL.OpenCV
{
    /// <summary>
    /// A camera as the user picks it: its name and its index among the system's video inputs. Compared by value, so a
    /// node sees the same device as unchanged from frame to frame.
    /// </summary>
    [Serializable]
    public sealed partial class VideoInputDevice : IEquatable<VideoInputDevice>
    {
        public VideoInputDevice(string name, int index)
        {
            Name = name ?? "";
            Index = index;
        }

        public string Name { get; }
        public int Index { get; }

        public bool Equals(VideoInputDevice other) => other is object && Name == other.Name && Index == other.Index;
        public override bool Equals(object obj) => Equals(obj as VideoInputDevice);
        public override int GetHashCode() => Name.GetHashCode() * 31 + Index;
        public override string ToString() => Name;
    }
}
