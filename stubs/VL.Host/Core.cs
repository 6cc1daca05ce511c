// Stand-in for the host's VL.Core runtime (PatchedObject, NodeContext, AppHost, SymbolSmell): the host program
// that loads this library is not available here. Called members only.
using System;
using System.Collections.Generic;
using System.Threading;

namespace VL.Core
{
    public interface IVLObject
    {
        NodeContext Context { get; }
        uint Identity { get; }
    }

    /// <summary>The place of a node in the patch: element ids along the path, and whether it is immutable.</summary>
    public sealed class NodeContext
    {
        public static NodeContext CurrentRoot => AppHost.Current?.RootContext ?? Default;
        static readonly NodeContext Default = new NodeContext(null, "", "", false);

        public NodeContext Parent { get; }
        public string DocumentId { get; }
        public string PersistentId { get; }
        public bool IsImmutable { get; }
        public AppHost AppHost { get; }

        NodeContext(NodeContext parent, string documentId, string persistentId, bool isImmutable, AppHost appHost = null)
        {
            Parent = parent;
            DocumentId = documentId;
            PersistentId = persistentId;
            IsImmutable = isImmutable;
            AppHost = appHost ?? parent?.AppHost;
        }

        public static NodeContext Create(AppHost appHost) => new NodeContext(null, "", "", false, appHost);

        /// <summary>The node keeps its own place (parent, document and id) when it is given its definition's id.</summary>
        public NodeContext WithDefinitionId(string documentId, string definitionId) => this;
        public NodeContext WithDefinitionId(string patchId) => this;
        public NodeContext CreateSubContext(string documentId, string virtualIdentity) => new NodeContext(this, documentId, virtualIdentity, IsImmutable);
        public NodeContext WithIsImmutable(bool isImmutable) => new NodeContext(Parent, DocumentId, PersistentId, isImmutable, AppHost);

        public string Path => Parent is null ? PersistentId : Parent.Path + "/" + PersistentId;
        public override string ToString() => Path;
    }

    /// <summary>The running application: its service factory and the current instance of this thread.</summary>
    public class AppHost
    {
        static readonly ThreadLocal<AppHost> current = new ThreadLocal<AppHost>();
        static AppHost global;

        public static AppHost Current => current.Value ?? global;

        public ServiceRegistry Factory { get; } = new ServiceRegistry();
        public NodeContext RootContext { get; }

        public AppHost()
        {
            RootContext = NodeContext.Create(this);
            if (global is null) global = this;
        }

        /// <summary>Makes this host the current one of the thread if there is none, until the frame is disposed.</summary>
        public Frame MakeCurrentIfNone() => current.Value is null ? MakeCurrent() : default;

        public Frame MakeCurrent()
        {
            var previous = current.Value;
            current.Value = this;
            return new Frame(() => current.Value = previous);
        }

        public struct Frame : IDisposable
        {
            readonly Action exit;
            internal Frame(Action exit) { this.exit = exit; }
            public void Dispose() => exit?.Invoke();
        }
    }

    /// <summary>The app's services, registered by type.</summary>
    public sealed class ServiceRegistry
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void RegisterService<TService>(TService service) => services[typeof(TService)] = service;
        public TService GetService<TService>() where TService : class => services.TryGetValue(typeof(TService), out var s) ? (TService)s : null;
    }

    [Flags]
    public enum SymbolSmell
    {
        Default = 0,
        Advanced = 1,
        Hidden = 2,
        Obsolete = 4,
        Internal = 8,
        Experimental = 16,
        NewApi = 32,
        Registry = 64,
        Node = 128,
        State = 256,
        Pin = 512,
        ProcessNode = 1024,
        Primitive = 2048,
        VariableArity = 4096,
        CachedPatch = 8192,
        REGEN = 16384,
        InstanceNeedsContext = 32768,
        HasState = 65536,
        Create = 131072,
        CreateDefault = 262144,
        Managed = 524288,
    }

    /// <summary>Base of every patched class: holds its node context and identity.</summary>
    [Serializable]
    public abstract class PatchedObject : IVLObject
    {
        static int lastIdentity;
        public static uint NewIdentity() => (uint)Interlocked.Increment(ref lastIdentity);

        [NonSerialized] NodeContext context;
        uint identity;

        protected PatchedObject() : this(NodeContext.CurrentRoot, NewIdentity()) { }
        protected PatchedObject(NodeContext context, uint identity) { this.context = context; this.identity = identity; }
        protected PatchedObject(PatchedObject other) : this(other.context, other.identity) { }

        public NodeContext Context => context ?? NodeContext.CurrentRoot;
        public uint Identity => identity;

        public NodeContext __GetContext__() => Context;
        public AppHost __GetAppHost__() => Context.AppHost ?? AppHost.Current ?? new AppHost();

        protected virtual IVLObject __With__(IReadOnlyDictionary<string, object> values) => this;
        protected virtual object __ReadProperty__(string key) => null;

        public IVLObject With(IReadOnlyDictionary<string, object> values) => __With__(values);
        public object ReadProperty(string key) => __ReadProperty__(key);
    }

    [Serializable]
    public abstract class PatchedObject<T> : PatchedObject where T : PatchedObject<T>
    {
        protected PatchedObject() { }
        protected PatchedObject(NodeContext context, uint identity) : base(context, identity) { }
        protected PatchedObject(PatchedObject other) : base(other) { }
    }
}

namespace VL.Core.CompilerServices
{
    [AttributeUsage(AttributeTargets.All)] public sealed class NameAttribute : Attribute { public NameAttribute(string name) { Name = name; } public string Name { get; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class SmellAttribute : Attribute { public SmellAttribute(SymbolSmell smell) { Smell = smell; } public SymbolSmell Smell { get; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class ShowCategoryAttribute : Attribute { public ShowCategoryAttribute(bool shown) { Show = shown; } public bool Show { get; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class CreateNewAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class CreateDefaultAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class CategoryAttribute : Attribute { public CategoryAttribute(string category) { Category = category; } public string Category { get; } }
}

namespace VL.AppServices.CompilerServices
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ElementAttribute : Attribute
    {
        public ElementAttribute(string persistentId = null, string name = null, uint tracingId = 0)
        {
            PersistentId = persistentId;
            Name = name;
            TracingId = tracingId;
        }

        public uint TracingId { get; set; }
        public string DocumentId { get; set; }
        public string PersistentId { get; set; }
        public string Name { get; set; }
        public bool IsManaged { get; set; }
        public bool IsAutoGenerated { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializedDefaultValueAttribute : Attribute
    {
        public SerializedDefaultValueAttribute(string value, bool isDefaultConstructor = false) { Value = value; IsDefaultConstructor = isDefaultConstructor; }
        public string Value { get; }
        public bool IsDefaultConstructor { get; }
    }
}
