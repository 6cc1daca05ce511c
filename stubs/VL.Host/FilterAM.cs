// Stand-in for the host's CoreLib operations that the filters A..M call (_CoreLibBasics_.Primitive.Float32,
// _VL_Collections_ Spread): the host program that loads this library is not available here. Called members only,
// each doing the real computation.
namespace _CoreLibBasics_.Primitive.Float32
{
    public static partial class _Operations_
    {
        public static void Pow(float Input_In, float Exponent_In, out float Output_Out) => Output_Out = (float)System.Math.Pow(Input_In, Exponent_In);

        /// <summary>The value as a byte, its fraction cut off.</summary>
        public static void ToByte(float Input_In, out byte Output_Out) => Output_Out = unchecked((byte)Input_In);
    }
}

namespace _VL_Collections_.Collections.Spread
{
    using System.Collections.Generic;
    using System.Linq;

    public static partial class _Operations_
    {
        public static void Count<T>(global::VL.Lib.Collections.Spread<T> Input_In, out int Count_Out) => Count_Out = Input_In?.Count ?? 0;

        /// <summary>A spread of the item, count times (none for a count below 1).</summary>
        public static void Repeat<T>(T Item_In, int Count_In, out global::VL.Lib.Collections.Spread<T> Output_Out)
            => Output_Out = global::VL.Lib.Collections.Spread.Create(Enumerable.Repeat(Item_In, System.Math.Max(Count_In, 0)));

        /// <summary>The items of all the sequences, one after the other.</summary>
        public static void Concat<T>(IEnumerable<IEnumerable<T>> Input_In, out global::VL.Lib.Collections.Spread<T> Output_Out)
            => Output_Out = global::VL.Lib.Collections.Spread.Create(Input_In.SelectMany(items => items ?? Enumerable.Empty<T>()));
    }
}
