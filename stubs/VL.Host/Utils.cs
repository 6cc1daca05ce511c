// Stand-in for host parts the Utils nodes call: the nested builder type of VL.Core.Utils.CollectionBuilders and
// the _VL_Collections_ spread operations Add and FromValue.
// The host program that loads this library is not available here. Called members only.

namespace VL.Core.Utils
{
    using VL.Lib.Collections;

    public static partial class CollectionBuilders
    {
        /// <summary>The builder GetBuilder hands out, named as its callers name it.</summary>
        public struct SpreadBuilder<T>
        {
            readonly Lib.Collections.SpreadBuilder<T> builder;

            SpreadBuilder(Lib.Collections.SpreadBuilder<T> builder) { this.builder = builder; }

            public static implicit operator SpreadBuilder<T>(Lib.Collections.SpreadBuilder<T> builder) => new SpreadBuilder<T>(builder);

            public void Add(T item) => builder.Add(item);
            public Spread<T> Commit() => builder.Commit();
        }
    }
}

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
    }
}
