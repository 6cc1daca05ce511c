// Stand-in for the host's node reflection (_System_Reflection_: a node's path of element ids) and its public API on
// the open solution (VL.Lang.PublicAPI, _PublicAPI_, VL.Model: setting a pin's value, closing a node's document):
// the host program and its editor are not available here. Called members only, doing the real work on a solution
// value that holds pin values and closed documents.
using System;
using System.Collections.Immutable;

namespace VL.Core
{
    /// <summary>The id of an element: the document it is in and its id there.</summary>
    public readonly struct UniqueId : IEquatable<UniqueId>
    {
        public UniqueId(string documentId, string persistentId) { DocumentId = documentId; PersistentId = persistentId; }
        public string DocumentId { get; }
        public string PersistentId { get; }
        public bool Equals(UniqueId other) => DocumentId == other.DocumentId && PersistentId == other.PersistentId;
        public override bool Equals(object obj) => obj is UniqueId other && Equals(other);
        public override int GetHashCode() => (DocumentId, PersistentId).GetHashCode();
        public override string ToString() => DocumentId + "/" + PersistentId;
    }

    /// <summary>Where a node is: the ids from the root down to the node itself, which is on top.</summary>
    public sealed class NodePath
    {
        public NodePath(ImmutableStack<UniqueId> stack) { Stack = stack; }
        public ImmutableStack<UniqueId> Stack { get; }
    }
}

namespace _System_Reflection_.System.Reflection.NodeContext
{
    public static partial class _Operations_
    {
        public static void Path(global::VL.Core.NodeContext input, out global::VL.Core.NodePath path)
        {
            var stack = ImmutableStack<global::VL.Core.UniqueId>.Empty;
            var chain = ImmutableStack<global::VL.Core.NodeContext>.Empty;
            for (var context = input; context != null; context = context.Parent)
                chain = chain.Push(context);
            foreach (var context in chain)
                stack = stack.Push(new global::VL.Core.UniqueId(context.DocumentId, context.PersistentId));
            path = new global::VL.Core.NodePath(stack);
        }
    }
}

namespace _System_Reflection_.System.Reflection.NodePath
{
    public static partial class _Operations_
    {
        public static void Stack(global::VL.Core.NodePath input, out global::VL.Core.NodePath output, out ImmutableStack<global::VL.Core.UniqueId> stack)
        {
            output = input;
            stack = input.Stack;
        }
    }
}

namespace VL.Model
{
    public enum SolutionUpdateKind
    {
        Default,
    }
}

namespace VL.Lang.PublicAPI
{
    /// <summary>The open solution: changes give a new solution, which counts once it is confirmed.</summary>
    public interface ISolution
    {
        ISolution SetPinValue(global::VL.Core.UniqueId elementId, string pinName, object value);
        ISolution Confirm(global::VL.Model.SolutionUpdateKind kind);
    }

    /// <summary>A solution value: the pin values set on elements and the documents closed.</summary>
    public sealed class Solution : ISolution
    {
        public ImmutableDictionary<(global::VL.Core.UniqueId, string), object> PinValues { get; private set; } = ImmutableDictionary<(global::VL.Core.UniqueId, string), object>.Empty;
        public ImmutableHashSet<string> ClosedDocuments { get; private set; } = ImmutableHashSet<string>.Empty;

        public ISolution SetPinValue(global::VL.Core.UniqueId elementId, string pinName, object value)
            => new Solution { PinValues = PinValues.SetItem((elementId, pinName), value), ClosedDocuments = ClosedDocuments };

        internal Solution CloseDocument(string documentId)
            => ClosedDocuments.Contains(documentId) ? this : new Solution { PinValues = PinValues, ClosedDocuments = ClosedDocuments.Add(documentId) };

        public ISolution Confirm(global::VL.Model.SolutionUpdateKind kind)
        {
            SessionNodes.CurrentSolution = this;
            return this;
        }
    }

    public static class SessionNodes
    {
        static ISolution current = new Solution();

        public static ISolution CurrentSolution { get => current; internal set => current = value; }

        /// <summary>
        /// Closes the document the node is in (documents here hold nothing to save): gives the solution without it, the
        /// current one where nothing closed. The host makes it current later, between frames.
        /// </summary>
        public static ISolution CloseDocumentOfNode(global::VL.Core.UniqueId nodeId, bool save)
            => ((Solution)current).CloseDocument(nodeId.DocumentId);
    }
}

namespace _PublicAPI_.VL.ISolution
{
    public static partial class _Operations_
    {
        public static void SetPinValue(global::VL.Lang.PublicAPI.ISolution input, global::VL.Core.UniqueId elementId, string pinName, object value, out global::VL.Lang.PublicAPI.ISolution output)
            => output = input.SetPinValue(elementId, pinName, value);

        public static void Confirm(global::VL.Lang.PublicAPI.ISolution input, global::VL.Model.SolutionUpdateKind kind, out global::VL.Lang.PublicAPI.ISolution output)
            => output = input.Confirm(kind);
    }
}
