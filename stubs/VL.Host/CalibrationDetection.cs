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
