// Stand-in for host members called by the Calibration and Detection nodes (spread and array operations of
// VL.CoreLib): the host program that loads this library is not available here. Called members only.
namespace VL.Core.CompilerServices
{
    public static partial class CollectionExtensions
    {
        public static System.ReadOnlySpan<T> AsSpan<T>(this T[] input) => new System.ReadOnlySpan<T>(input);
    }
}

namespace _CoreLibBasics_.Primitive.Float32
{
    public static partial class _Operations_
    {
        public static void ToFloat64(float Input_In, out double Output_Out) => Output_Out = Input_In;
    }
}

namespace _CoreLibBasics_.Primitive.Float64
{
    public static partial class _Operations_
    {
        public static void PI(out double Pi_Out) => Pi_Out = global::System.Math.PI;
    }
}

namespace _CoreLibBasics_.Primitive.Float32
{
    public static partial class _Operations_
    {
        public static void TryParse(string Input_In, out bool Success_Out, out float Result_Out)
            => Success_Out = float.TryParse(Input_In, global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out Result_Out);
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        public static void SplitAt<T>(global::VL.Lib.Collections.Spread<T> Input_In, int Index_In, out global::VL.Lib.Collections.Spread<T> Left_Out, out global::VL.Lib.Collections.Spread<T> Right_Out)
        {
            var index = global::System.Math.Max(0, global::System.Math.Min(Index_In, Input_In.Count));
            Left_Out = global::VL.Lib.Collections.Spread.Create(global::System.Linq.Enumerable.Take(Input_In, index));
            Right_Out = global::VL.Lib.Collections.Spread.Create(global::System.Linq.Enumerable.Skip(Input_In, index));
        }
    }
}

namespace _CoreLibBasics_._3D.Matrix
{
    public static partial class _Operations_
    {
        public static global::Stride.Core.Mathematics.Matrix CreateDefault()
        {
            Identity(out var identity);
            return identity;
        }

        /// <summary>The matrix of the first 16 values, row by row (M11, M12, ... M44); missing values are 0.</summary>
        public static void Matrix_Join_Spread(global::VL.Lib.Collections.Spread<float> Input_In, out global::Stride.Core.Mathematics.Matrix Output_Out)
        {
            var v = new float[16];
            for (int i = 0; i < global::System.Math.Min(16, Input_In.Count); i++)
                v[i] = Input_In[i];
            Output_Out = new global::Stride.Core.Mathematics.Matrix(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14], v[15]);
        }
    }
}

namespace VL.Core
{
    /// <summary>Named by using aliases (IntrinsicsWriter) only; no member is called.</summary>
    public static partial class Buffer { }
    public static partial class Stream { }
}

namespace VL.Lib.Collections
{
    public static partial class Spread
    {
        public static Spread<T> Empty<T>() => Spread<T>.Empty;
    }
}
