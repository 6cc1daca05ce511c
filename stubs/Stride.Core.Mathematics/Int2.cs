// Stands in for Stride.Core.Mathematics.Int2 from the Stride.Core.Mathematics package
// (served for net10.0 only). Holds only the members that src/ calls, plus equality and ToString.
using System;
using System.Globalization;

namespace Stride.Core.Mathematics
{
    /// <summary>A two-component integer vector.</summary>
    public struct Int2 : IEquatable<Int2>
    {
        public int X;
        public int Y;

        public Int2(int x, int y)
        {
            X = x;
            Y = y;
        }

        /// <summary>Widens both components to float, e.g. (640, 480) becomes (640f, 480f).</summary>
        public static explicit operator Vector2(Int2 value) => new Vector2(value.X, value.Y);

        public bool Equals(Int2 other) => X == other.X && Y == other.Y;

        public override bool Equals(object obj) => obj is Int2 other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                return (X * 397) ^ Y;
            }
        }

        public static bool operator ==(Int2 left, Int2 right) => left.Equals(right);

        public static bool operator !=(Int2 left, Int2 right) => !left.Equals(right);

        public override string ToString() => string.Format(CultureInfo.CurrentCulture, "X:{0} Y:{1}", X, Y);
    }
}
