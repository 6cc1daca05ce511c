// Stand-in for host members called by the Calibration and Detection nodes (spread and array operations of
// VL.CoreLib): the host program that loads this library is not available here. Called members only.
namespace VL.Core.CompilerServices
{
    public static partial class CollectionExtensions
    {
        public static System.ReadOnlySpan<T> AsSpan<T>(this T[] input) => new System.ReadOnlySpan<T>(input);
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        /// <summary>The spread of the items of the pin group.</summary>
        public static void Cons<T>(global::VL.Lib.Collections.Spread<T> input, out global::VL.Lib.Collections.Spread<T> output) => output = input;
    }
}

namespace _VL_Collections_.Collections.Mutable.MutableArray
{
    public static partial class _Operations_
    {
        public static T[] CreateDefault<T>() => System.Array.Empty<T>();
    }
}

namespace _CoreLibBasics_.Primitive.Integer32
{
    public static partial class _Operations_
    {
        public static void OperatorEquals(int Input_In, int Input_2_In, out bool Result_Out) => Result_Out = Input_In == Input_2_In;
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
        public static void PI(out double Pi_Out) => Pi_Out = System.Math.PI;
    }
}
