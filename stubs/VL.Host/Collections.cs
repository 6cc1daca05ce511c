// Stand-in for the host's collections (VL.Lib.Collections.Spread, SpreadBuilder, VL.Core.Utils.CollectionBuilders):
// the host program that loads this library is not available here. Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VL.Lib.Collections
{
    /// <summary>An immutable list. Two spreads are equal where they hold equal items in the same order.</summary>
    [Serializable]
    public sealed class Spread<T> : IReadOnlyList<T>, ICollection, IEquatable<Spread<T>>
    {
        public static readonly Spread<T> Empty = new Spread<T>(Array.Empty<T>());

        internal readonly T[] items;

        internal Spread(T[] items) { this.items = items; }

        public int Count => items.Length;
        public T this[int index] => items[index];
        public bool IsEmpty => items.Length == 0;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => items;
        void ICollection.CopyTo(Array array, int index) => items.CopyTo(array, index);


        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        public bool Equals(Spread<T> other) => other is object && (ReferenceEquals(this, other) || items.SequenceEqual(other.items));
        public override bool Equals(object obj) => Equals(obj as Spread<T>);
        public override int GetHashCode() => items.Aggregate(17, (h, i) => h * 31 + (i?.GetHashCode() ?? 0));
        public override string ToString() => $"Spread<{typeof(T).Name}> [{string.Join(", ", items)}]";
    }

    public static partial class Spread
    {
        public static Spread<T> Create<T>(IEnumerable<T> items) => items as Spread<T> ?? new Spread<T>(items?.ToArray() ?? Array.Empty<T>());
        public static Spread<T> ToSpread<T>(this IEnumerable<T> items) => Create(items);
    }

    /// <summary>Collects items for a new spread; Commit hands back the earlier spread where nothing changed.</summary>
    public sealed class SpreadBuilder<T> : IReadOnlyList<T>
    {
        readonly Spread<T> previous;
        readonly List<T> items = new List<T>();

        public SpreadBuilder() { }
        internal SpreadBuilder(Spread<T> previous, int capacity = 0)
        {
            this.previous = previous;
            items.Capacity = Math.Max(capacity, 0);
        }

        public int Count => items.Count;
        public T this[int index] => items[index];
        public void Add(T item) => items.Add(item);
        public void AddRange(IEnumerable<T> range) => items.AddRange(range);
        public void Clear() => items.Clear();

        public Spread<T> ToSpread() => Commit();
        public Spread<T> Commit()
        {
            if (previous != null && previous.items.SequenceEqual(items))
                return previous;
            return items.Count == 0 ? Spread<T>.Empty : new Spread<T>(items.ToArray());
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}

namespace VL.Core.Utils
{
    using VL.Lib.Collections;

    public static partial class CollectionBuilders
    {
        /// <summary>A builder for the next value of a spread output; the earlier value is kept where the items stay equal.</summary>
        public static SpreadBuilder<T> GetBuilder<T>(Spread<T> previous, int capacity) => new SpreadBuilder<T>(previous, capacity);
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        public static global::VL.Lib.Collections.Spread<T> CreateDefault<T>() => global::VL.Lib.Collections.Spread<T>.Empty;
    }
}

namespace _VL_Collections_.Collections.Sequence
{
    public static partial class _Operations_
    {
        public static System.Collections.Generic.IEnumerable<T> CreateDefault<T>() => System.Array.Empty<T>();
        public static void IsEmpty<T>(System.Collections.Generic.IEnumerable<T> Input_In, out bool Result_Out) => Result_Out = !System.Linq.Enumerable.Any(Input_In);
    }
}

namespace _VL_Collections_.Collections.Mutable.MutableArray
{
    public static partial class _Operations_
    {
        public static void FromSequence<T>(System.Collections.Generic.IEnumerable<T> input, out T[] result) => result = System.Linq.Enumerable.ToArray(input);
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        public static void FromSequence<T>(System.Collections.Generic.IEnumerable<T> input, out global::VL.Lib.Collections.Spread<T> result)
            => result = global::VL.Lib.Collections.Spread.Create(input);
    }
}

namespace _VL_Collections_.Collections.Interfaces.IReadOnlyList
{
    public static partial class _Operations_
    {
        /// <summary>The item at the index, counted round the list both ways; the default value where the list is empty.</summary>
        public static void GetSlice<T>(System.Collections.Generic.IReadOnlyList<T> input, T defaultValue, int index, out T result)
        {
            var count = input?.Count ?? 0;
            result = count == 0 ? defaultValue : input[((index % count) + count) % count];
        }
    }
}

namespace VL.Core.CompilerServices
{
    public static partial class CollectionExtensions
    {
        public static System.ReadOnlySpan<T> AsSpan<T>(this global::VL.Lib.Collections.Spread<T> input)
            => input is null ? default : new System.ReadOnlySpan<T>(input.items);
    }
}
