// Stand-in for the host's spread operations (_VL_Collections_: SpreadMax, Sequence, Spread, and the builder that
// VL.Core.Utils.CollectionBuilders hands out). The host program is not available here. Called members
// only, each doing the real work.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VL.Lib.Collections;

namespace _VL_Collections_.Collections
{
    public static partial class _Operations_
    {
        /// <summary>
        /// The number of times a loop over several spreads runs: the largest count, or 0 once any spread is empty.
        /// The first spread is given -1 as the count so far.
        /// </summary>
        public static void SpreadMax(int Input_In, ICollection Collection_In, out int Output_Out)
        {
            var count = Collection_In?.Count ?? 0;
            Output_Out = Input_In < 0 ? count : Input_In == 0 || count == 0 ? 0 : System.Math.Max(Input_In, count);
        }
    }
}

namespace _VL_Collections_.Collections.Sequence
{
    public static partial class _Operations_
    {
        public static void Count<T>(IEnumerable<T> Input_In, out int Count_Out) => Count_Out = Input_In?.Count() ?? 0;
        public static void FromValue<T>(T Input_In, out IEnumerable<T> Result_Out) => Result_Out = new[] { Input_In };
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        /// <summary>The last items of the spread, at most count of them.</summary>
        public static void TakeLast<T>(Spread<T> Input_In, int Count_In, out Spread<T> Output_Out)
            => Output_Out = global::VL.Lib.Collections.Spread.Create(Input_In.Skip(System.Math.Max(0, Input_In.Count - Count_In)));
    }
}

namespace VL.Core.Utils
{
    public static partial class CollectionBuilders
    {
        /// <summary>Collects the items of a spread output; Commit hands back the earlier spread where nothing changed.</summary>
        public sealed class SpreadBuilder<T>
        {
            readonly global::VL.Lib.Collections.SpreadBuilder<T> items;

            internal SpreadBuilder(Spread<T> previous, int capacity) { items = new global::VL.Lib.Collections.SpreadBuilder<T>(previous, capacity); }

            public int Count => items.Count;
            public void Add(T item) => items.Add(item);
            public Spread<T> Commit() => items.Commit();
        }
    }
}
