// Stands in for Stride.Core.Mathematics.Color4 from the Stride.Core.Mathematics package
// (served for net10.0 only). Holds only the members that src/ calls, plus equality and ToString.
using System;
using System.Globalization;

namespace Stride.Core.Mathematics
{
    /// <summary>A colour with float red, green, blue and alpha channels, each normally 0..1.</summary>
    public struct Color4 : IEquatable<Color4>
    {
        public float R;
        public float G;
        public float B;
        public float A;

        public Color4(float red, float green, float blue, float alpha)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public bool Equals(Color4 other) =>
            R.Equals(other.R) && G.Equals(other.G) && B.Equals(other.B) && A.Equals(other.A);

        public override bool Equals(object obj) => obj is Color4 other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = R.GetHashCode();
                hash = (hash * 397) ^ G.GetHashCode();
                hash = (hash * 397) ^ B.GetHashCode();
                hash = (hash * 397) ^ A.GetHashCode();
                return hash;
            }
        }

        public static bool operator ==(Color4 left, Color4 right) => left.Equals(right);

        public static bool operator !=(Color4 left, Color4 right) => !left.Equals(right);

        public override string ToString() =>
            string.Format(CultureInfo.CurrentCulture, "R:{0} G:{1} B:{2} A:{3}", R, G, B, A);
    }
}
