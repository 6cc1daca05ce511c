// Stands in for Stride.Core.Mathematics.Matrix from the Stride.Core.Mathematics package
// (served for net10.0 only). Holds only the members that src/ calls, plus equality and ToString.
using System;
using System.Globalization;

namespace Stride.Core.Mathematics
{
    /// <summary>A 4x4 float matrix; field MRC is row R, column C.</summary>
    public struct Matrix : IEquatable<Matrix>
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public Matrix(
            float m11, float m12, float m13, float m14,
            float m21, float m22, float m23, float m24,
            float m31, float m32, float m33, float m34,
            float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        public bool Equals(Matrix other) =>
            M11.Equals(other.M11) && M12.Equals(other.M12) && M13.Equals(other.M13) && M14.Equals(other.M14) &&
            M21.Equals(other.M21) && M22.Equals(other.M22) && M23.Equals(other.M23) && M24.Equals(other.M24) &&
            M31.Equals(other.M31) && M32.Equals(other.M32) && M33.Equals(other.M33) && M34.Equals(other.M34) &&
            M41.Equals(other.M41) && M42.Equals(other.M42) && M43.Equals(other.M43) && M44.Equals(other.M44);

        public override bool Equals(object obj) => obj is Matrix other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = M11.GetHashCode();
                hash = (hash * 397) ^ M12.GetHashCode();
                hash = (hash * 397) ^ M13.GetHashCode();
                hash = (hash * 397) ^ M14.GetHashCode();
                hash = (hash * 397) ^ M21.GetHashCode();
                hash = (hash * 397) ^ M22.GetHashCode();
                hash = (hash * 397) ^ M23.GetHashCode();
                hash = (hash * 397) ^ M24.GetHashCode();
                hash = (hash * 397) ^ M31.GetHashCode();
                hash = (hash * 397) ^ M32.GetHashCode();
                hash = (hash * 397) ^ M33.GetHashCode();
                hash = (hash * 397) ^ M34.GetHashCode();
                hash = (hash * 397) ^ M41.GetHashCode();
                hash = (hash * 397) ^ M42.GetHashCode();
                hash = (hash * 397) ^ M43.GetHashCode();
                hash = (hash * 397) ^ M44.GetHashCode();
                return hash;
            }
        }

        public static bool operator ==(Matrix left, Matrix right) => left.Equals(right);

        public static bool operator !=(Matrix left, Matrix right) => !left.Equals(right);

        public override string ToString() => string.Format(CultureInfo.CurrentCulture,
            "[M11:{0} M12:{1} M13:{2} M14:{3}] [M21:{4} M22:{5} M23:{6} M24:{7}] [M31:{8} M32:{9} M33:{10} M34:{11}] [M41:{12} M42:{13} M43:{14} M44:{15}]",
            M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
    }
}
