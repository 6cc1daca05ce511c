// Stand-in for the host's start-up machinery (VL.Core.CompilerServices AssemblyInitializer, PatchedAssemblyInitializer,
// DependencyCollector) and for the initializers of the two core libraries a library depends on: the host program
// that loads this library is not available here. Called members only.
using System;
using System.Collections.Generic;

namespace VL.Core.CompilerServices
{
    /// <summary>The start-up of one library: it names the libraries it needs, then configures the app.</summary>
    public abstract class AssemblyInitializer
    {
        /// <summary>Names the libraries that must be set up before this one, and this library's search paths.</summary>
        public virtual void CollectDependencies(DependencyCollector collector) { }

        /// <summary>Registers the library's services on the app.</summary>
        public virtual void Configure(AppHost appHost) { }
    }

    public abstract class AssemblyInitializer<T> : AssemblyInitializer where T : AssemblyInitializer<T>, new()
    {
        /// <summary>The one instance of this initializer.</summary>
        public static readonly T Default = new T();
    }

    public abstract class PatchedAssemblyInitializer<T> : AssemblyInitializer<T> where T : PatchedAssemblyInitializer<T>, new()
    {
    }

    /// <summary>
    /// Collects the initializers a library depends on, each once, in the order they must run (dependencies of a
    /// dependency before it), and the search paths the libraries declare.
    /// </summary>
    public sealed class DependencyCollector
    {
        readonly List<AssemblyInitializer> dependencies = new List<AssemblyInitializer>();
        readonly List<KeyValuePair<string, string>> paths = new List<KeyValuePair<string, string>>();

        public IReadOnlyList<AssemblyInitializer> Dependencies => dependencies;

        /// <summary>The (path, package name) pairs, in the order they were added.</summary>
        public IReadOnlyList<KeyValuePair<string, string>> Paths => paths;

        public void AddDependency(AssemblyInitializer initializer)
        {
            if (initializer is null || dependencies.Contains(initializer))
                return;
            initializer.CollectDependencies(this);
            dependencies.Add(initializer);
        }

        public void AddPath(string path, string packageName) => paths.Add(new KeyValuePair<string, string>(path, packageName));

        /// <summary>
        /// What the host does at start: collects the dependencies of the initializer, configures them in order, then
        /// configures the initializer itself.
        /// </summary>
        public static DependencyCollector Run(AssemblyInitializer initializer, AppHost appHost)
        {
            var collector = new DependencyCollector();
            initializer.CollectDependencies(collector);
            foreach (var dependency in collector.Dependencies)
                dependency.Configure(appHost);
            initializer.Configure(appHost);
            return collector;
        }
    }
}

namespace _VL_CoreLib_
{
    /// <summary>The core library's initializer. Its services are the host's own (this stand-in), so it registers none.</summary>
    public sealed class LMFQrbYrtQvO4pn4vSywS3Initializer : global::VL.Core.CompilerServices.PatchedAssemblyInitializer<LMFQrbYrtQvO4pn4vSywS3Initializer>
    {
        public override void CollectDependencies(global::VL.Core.CompilerServices.DependencyCollector collector) => collector.AddPath("", "VL.CoreLib");
    }
}

namespace _VL_CoreLib_Windows_
{
    /// <summary>The Windows part of the core library; it needs the core library first.</summary>
    public sealed class HylXxkKPeF0O6LWz4fSQKoInitializer : global::VL.Core.CompilerServices.PatchedAssemblyInitializer<HylXxkKPeF0O6LWz4fSQKoInitializer>
    {
        public override void CollectDependencies(global::VL.Core.CompilerServices.DependencyCollector collector)
        {
            collector.AddDependency(global::VL.Core.CompilerServices.AssemblyInitializer<global::_VL_CoreLib_.LMFQrbYrtQvO4pn4vSywS3Initializer>.Default);
            collector.AddPath("", "VL.CoreLib.Windows");
        }
    }
}
