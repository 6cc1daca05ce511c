// Stand-in for host parts the Utils nodes call: the _VL_Collections_ spread operations Add, FromValue and Cons, and
// the default colour of _CoreLibBasics_.Color.RGBA.
// The host program that loads this library is not available here. Called members only.

namespace _VL_Collections_.Collections.Spread
{
    using global::VL.Lib.Collections;

    public static partial class _Operations_
    {
        /// <summary>The spread with the item added at its end.</summary>
        public static void Add<T>(Spread<T> Input_In, T Item_In, out Spread<T> Output_Out)
            => Output_Out = Spread.Create(System.Linq.Enumerable.Append(Input_In ?? Spread<T>.Empty, Item_In));

        /// <summary>The spread of the values given to the node's pin group.</summary>
        public static void FromValue<T>(Spread<T> Input_In, out Spread<T> Output_Out) => Output_Out = Input_In ?? Spread<T>.Empty;

        /// <summary>The spread of the values given to the node's pin group.</summary>
        public static void Cons<T>(Spread<T> Input_In, out Spread<T> Output_Out) => Output_Out = Input_In ?? Spread<T>.Empty;
    }
}

namespace _CoreLibBasics_.Color.RGBA
{
    public static partial class _Operations_
    {
        /// <summary>The colour with every component zero.</summary>
        public static global::Stride.Core.Mathematics.Color4 CreateDefault() => default;
    }
}
