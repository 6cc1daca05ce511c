// Stand-in for the host's VL.AppServices runtime (CompilationHelper, CacheManager, ImmutableLifetimeManager): the
// host program that loads this library is not available here. Called members only, doing the real work.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using VL.Core;
using VL.Lib.Collections;

namespace VL.AppServices
{
    public static partial class CompilationHelper
    {
        /// <summary>Called when a default instance is asked for while it is being built: hands back that instance.</summary>
        public static T ReportRecursive<T>(T instanceBeingConstructed) => instanceBeingConstructed;

        /// <summary>The saved state of a region, or null where there is none yet.</summary>
        public static T Restore<T>(object state, NodeContext context) where T : class => state as T;

        public static T GetValueOrExisting<T>(IReadOnlyDictionary<string, object> values, string key, ref T existing)
            => values != null && values.TryGetValue(key, out var value) && value is T t ? t : existing;

        /// <summary>Disposes each managed field; a failing Dispose does not stop the others.</summary>
        public static void ShieldedDisposeForManagedFields(params object[] fields)
        {
            foreach (var field in fields)
            {
                try { (field as IDisposable)?.Dispose(); }
                catch (Exception e) { System.Diagnostics.Trace.TraceError(e.ToString()); }
            }
        }

        /// <summary>Reads a pin's serialized default value: enums by name, numbers, vectors as comma separated components, and spreads as comma separated items.</summary>
        public static T Deserialize<T>(string value, bool isDefaultConstructor, string nodeDocumentId = null, string definitionPersistentId = null)
            => (T)Deserialize(typeof(T), value);

        static object Deserialize(Type type, string value)
        {
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(string))
                return value;
            if (type.IsPrimitive)
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            var parts = value.Split(',').Select(p => p.Trim()).ToArray();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(global::VL.Lib.Collections.Spread<>))
            {
                var items = Array.CreateInstance(type.GetGenericArguments()[0], value.Trim().Length == 0 ? 0 : parts.Length);
                for (var i = 0; i < items.Length; i++)
                    items.SetValue(Deserialize(items.GetType().GetElementType(), parts[i]), i);
                return typeof(global::VL.Lib.Collections.Spread).GetMethod("Create").MakeGenericMethod(items.GetType().GetElementType()).Invoke(null, new object[] { items });
            }
            var ctor = type.GetConstructors().First(c => c.GetParameters().Length == parts.Length && c.GetParameters().All(p => p.ParameterType.IsPrimitive));
            var args = ctor.GetParameters().Select((p, i) => Convert.ChangeType(parts[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            return ctor.Invoke(args);
        }
    }
}

namespace VL.AppServices.CompilerServices.Intrinsics
{
    /// <summary>
    /// The cache region: remembers the last inputs, the state of the region and its outputs, so that the region runs
    /// again only when an input changed (or a recompute is forced).
    /// </summary>
    public sealed class CacheManager<TInputs, TOutputs> : IDisposable
    {
        bool hasInputs;
        TInputs inputs;

        public CacheManager(TOutputs initialOutputs) { Outputs = initialOutputs; }

        CacheManager(CacheManager<TInputs, TOutputs> other)
        {
            hasInputs = other.hasInputs;
            inputs = other.inputs;
            State = other.State;
            Outputs = other.Outputs;
        }

        public TOutputs Outputs { get; private set; }
        public object State { get; private set; }

        public bool InputsChanged(TInputs inputs) => !hasInputs || !EqualityComparer<TInputs>.Default.Equals(this.inputs, inputs);

        /// <summary>
        /// Stores the inputs, the state and the outputs of a run. Immutable contexts get a new manager. The callers
        /// hand their "dispose cached outputs" flag as <paramref name="recompute"/> (the flag that guards their
        /// DisposeOutputs call): it does not make the next run recompute.
        /// </summary>
        public CacheManager<TInputs, TOutputs> Update(TInputs inputs, bool immutable, bool recompute, object recomputeResult, TOutputs outputs)
        {
            var target = immutable ? new CacheManager<TInputs, TOutputs>(this) : this;
            target.hasInputs = true;
            target.inputs = inputs;
            target.State = recomputeResult;
            target.Outputs = outputs;
            return target;
        }

        /// <summary>No run: the stored inputs already equal these.</summary>
        public CacheManager<TInputs, TOutputs> Update(TInputs inputs, bool immutable, bool recompute) => this;

        public void DisposeOutputs()
        {
            if (Outputs is ITuple tuple)
                for (int i = 0; i < tuple.Length; i++)
                    (tuple[i] as IDisposable)?.Dispose();
            else
                (Outputs as IDisposable)?.Dispose();
        }

        /// <summary>The cache owns the state of its region.</summary>
        public void Dispose() => (State as IDisposable)?.Dispose();
    }

    /// <summary>
    /// The states of a loop's iterations, kept from one run to the next: iteration n gets the state it had in the last
    /// run, states of iterations that no longer run are disposed.
    /// </summary>
    public sealed class ImmutableLifetimeManager : IDisposable
    {
        readonly IReadOnlyList<object> states;

        public ImmutableLifetimeManager(IEnumerable<object> states) { this.states = states?.ToList() ?? new List<object>(); }

        public Iterator GetIterator(NodeContext context) => new Iterator(this);

        public void Dispose()
        {
            foreach (var s in states)
                (s as IDisposable)?.Dispose();
        }

        public sealed class Iterator
        {
            readonly ImmutableLifetimeManager manager;
            readonly List<object> next = new List<object>();
            int position;

            internal Iterator(ImmutableLifetimeManager manager) { this.manager = manager; }

            /// <summary>The state the current iteration had in the last run, or false where it did not run then.</summary>
            public bool MoveNext<T>(out T state)
            {
                if (position < manager.states.Count && manager.states[position] is T t)
                {
                    position++;
                    state = t;
                    return true;
                }
                state = default;
                return false;
            }

            /// <summary>A new state for an iteration that had none.</summary>
            public void Add<T>(T state) { if (position < manager.states.Count) position++; }

            /// <summary>The state this iteration leaves for the next run.</summary>
            public void Update<T>(T state) => next.Add(state);

            public ImmutableLifetimeManager Commit()
            {
                for (int i = next.Count; i < manager.states.Count; i++)
                    if (!next.Contains(manager.states[i]))
                        (manager.states[i] as IDisposable)?.Dispose();
                return new ImmutableLifetimeManager(next);
            }
        }
    }
}
