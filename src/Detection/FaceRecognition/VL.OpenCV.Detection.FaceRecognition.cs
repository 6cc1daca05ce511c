/*
 * Exposes a face recognizer's threshold as two patch nodes: SetThreshold writes a float threshold
 * into the recognizer, and GetThreshold reads it back as a float. SetThreshold keeps a cache
 * object in its State field and compares each call's threshold against it, so the native setter
 * runs only when the cache reports a changed input. In an immutable context both update paths
 * return a modified copy instead of writing to the current instance. Both classes share one
 * construction path: Create or CreateDefault builds the instance through a constructor, then
 * finishes through __Create__ or __CreateDefault__.
 */
namespace _VL_OpenCV_.OpenCV.Detection.FaceRecognition
{
    using VL.Core;
    using VL.AppServices;
    using System;
    using System.Collections.Generic;
    using System.Reactive.Linq;
    using System.Collections.Immutable;
    using OpenCvSharp;
    using Stride.Core.Mathematics;
    using System.Reactive.Subjects;
    using VL.Core.Import;
    using Guid = System.Guid;
    using VL.Core.CompilerServices;
    using VL.Lib.Animation;

    [System.Serializable]
    [VL.AppServices.CompilerServices.ElementAttribute(TracingId = 57041u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "AcLR9im8yvcPIBDyb08kI3", Name = "SetThreshold")]
    [VL.Core.CompilerServices.NameAttribute("SetThreshold")]
    [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
    public sealed class SetThreshold : VL.Core.PatchedObject<SetThreshold>, IDisposable
    {
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "IumfQUezafYOSk0An1Dgon", Name = "Update")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public SetThreshold Update(OpenCvSharp.Face.FaceRecognizer Input_In, float Threshold_In)
        {
            // The context is fetched once here, and its IsImmutable flag later decides whether
            // cache and State changes mutate this object or produce copies.
            var _context = this.__GetContext__();
            // When the recognizer is not assigned, the whole block below is skipped, so organ
            // keeps whatever Restore returned and is written back to State unchanged.
            _CoreLibBasics_.Primitive.Object._Operations_.IsAssigned(Input_In, out var assigned, out _);
            // State is stored as a plain object; Restore turns it back into the typed cache
            // holder, and a null result is replaced on the next line when the recognizer is
            // assigned.
            var organ = CompilationHelper.Restore<ThresholdCacheState>(State, _context);
            SetThreshold instance;
            if (assigned)
            {
                if (organ is null) { organ = new ThresholdCacheState(); }
                var state = 0;
                var elementTraceData__ = default(bool);
                var cachedLoopState = organ.Cache;
                // On the first call there is no cache manager yet, so one is created with an empty
                // output tuple, because this node produces no outputs.
                if (cachedLoopState is null) { cachedLoopState = new VL.AppServices.CompilerServices.Intrinsics.CacheManager<ValueTuple<float>, ValueTuple>(ValueTuple.Create()); }
                // The single-element tuple holds the threshold that is compared with the previous
                // call's inputs to decide whether the recognizer must be written again.
                var inputs = ValueTuple.Create(Threshold_In);
                var outputs = cachedLoopState.Outputs;
                if (state > 0 || cachedLoopState.InputsChanged(inputs))
                {
                    if (elementTraceData__) { cachedLoopState.DisposeOutputs(); }
                    // The recognizer takes a double, and widening from float is exact, for example
                    // 0.75f becomes 0.75.
                    double local_threshold = (double)Threshold_In;
                    Input_In.SetThreshold(local_threshold);
                    outputs = ValueTuple.Create();
                    // The result of Update is reassigned because in an immutable context the cache
                    // manager may hand back a new instance instead of changing itself.
                    cachedLoopState = cachedLoopState.Update(inputs, _context.IsImmutable, elementTraceData__, null, outputs);
                }
                else
                {
                    // Even when nothing changed, the inputs are still passed on so the cache keeps
                    // the latest values for the next comparison.
                    cachedLoopState.Update(inputs, _context.IsImmutable, elementTraceData__);
                }
                // A new holder is created only when the cache reference differs, so an unchanged
                // cache keeps the same organ and the equality check further down can return this.
                if (__GetContext__().IsImmutable) { organ = EqualityComparer<VL.AppServices.CompilerServices.Intrinsics.CacheManager<ValueTuple<float>, ValueTuple>>.Default.Equals(cachedLoopState, organ.Cache) ? organ : new ThresholdCacheState(organ) { Cache = cachedLoopState }; }
                else { organ.Cache = cachedLoopState; }
            }
            instance = this;
            // If organ is still equal to State, the same node is returned; otherwise a copy
            // carries the new state and this instance is left as it was.
            if (__GetContext__().IsImmutable) { instance = object.Equals(organ, State) ? instance : new SetThreshold(this) { State = organ }; }
            else { this.State = organ; }
            return (instance);
        }
        
        /// <summary>
        /// Holds the ThresholdCacheState as an object; Update writes it, the copy constructor
        /// shares it, __ReadProperty__ exposes it and __WITH__ replaces it.
        /// </summary>
        [VL.AppServices.CompilerServices.ElementAttribute(IsManaged = true, IsAutoGenerated = true)]
        public object State;
        
        /// <summary>
        /// Private holder for the cache manager, so the whole SetThreshold state can be swapped as
        /// one object and disposed as one.
        /// </summary>
        [System.Serializable]
        private sealed class ThresholdCacheState : global::System.IDisposable
        {
            public ThresholdCacheState() { }
            /// <summary>
            /// The copy shares the same Cache reference; only the holder is new, which is enough
            /// for the reference comparison in Update.
            /// </summary>
            public ThresholdCacheState(ThresholdCacheState c) { this.Cache = c.Cache; }
            [VL.AppServices.CompilerServices.ElementAttribute(TracingId = 57051u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "DNoqMZ8nJ8uLBAhXco8A3s", Name = "Cache", IsManaged = true, IsAutoGenerated = true)]
            public VL.AppServices.CompilerServices.Intrinsics.CacheManager<ValueTuple<float>, ValueTuple> Cache;
            
            void System.IDisposable.Dispose()
            {
                // Disposal of the cache goes through the shielded helper instead of a direct
                // Dispose call on the field.
                VL.AppServices.CompilationHelper.ShieldedDisposeForManagedFields(Cache);
            }
        }
        
        [VL.Core.CompilerServices.CreateNewAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "SS3sAb1erbSOai9Ou3Hucw", Name = "Create")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static SetThreshold Create(VL.Core.NodeContext Node_Context)
        {
            // The definition ids are attached to the incoming context before the instance is
            // built, so the node is tied to its definition.
            Node_Context = Node_Context.WithDefinitionId(@"AwLbD6sm3YSNSEVWaY0WST", @"AcLR9im8yvcPIBDyb08kI3");
            var instance = new SetThreshold(Node_Context, VL.Core.PatchedObject.NewIdentity());
            return instance.__Create__(Node_Context);
        }
        
        [VL.Core.CompilerServices.CreateDefaultAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(Name = "CreateDefault")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static SetThreshold CreateDefault()
        {
            // A thread-static field marks a default construction in progress; re-entering during
            // that time is reported as recursion instead of building another instance.
            if (__instanceBeingConstructed__ != null) { return VL.AppServices.CompilationHelper.ReportRecursive(__instanceBeingConstructed__); }
            try
            {
                // The field is set before __CreateDefault__ runs and cleared in the finally block,
                // so a thrown exception cannot leave the guard set.
                var instance = __instanceBeingConstructed__ = new SetThreshold(VL.Core.NodeContext.CurrentRoot.WithDefinitionId(@"AwLbD6sm3YSNSEVWaY0WST", @"AcLR9im8yvcPIBDyb08kI3"), VL.Core.PatchedObject.NewIdentity());
                return instance.__CreateDefault__();
            }
            finally { __instanceBeingConstructed__ = null; }
        }
        
        [VL.AppServices.CompilerServices.ElementAttribute(IsAutoGenerated = true)]
        [System.ThreadStaticAttribute]
        public static SetThreshold __instanceBeingConstructed__;
        
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public SetThreshold __Create__(VL.Core.NodeContext Node_Context)
        {
            // EnsureSufficientExecutionStack throws InsufficientExecutionStackException when the
            // stack is nearly exhausted, which stops deep construction chains before a stack
            // overflow.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            return this;
        }
        
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public SetThreshold __CreateDefault__()
        {
            return this;
        }
        
        public void Dispose()
        {
            try { }
            finally { global::VL.AppServices.CompilationHelper.ShieldedDisposeForManagedFields(State); }
        }
        
        void System.IDisposable.Dispose()
        {
            // The explicit interface path makes the app host current if none is, then runs the
            // same public Dispose.
            using (__GetAppHost__().MakeCurrentIfNone()) { Dispose(); }
        }
        
        public SetThreshold() { }
        public SetThreshold(VL.Core.NodeContext context, uint identity) : base(context, identity) { }
        /// <summary>
        /// The copy shares the State reference, so both instances point at the same cache holder
        /// until one of them is given a new state.
        /// </summary>
        public SetThreshold(SetThreshold other) : base(other)
        {
            State = other.State;
        }
        
        protected override VL.Core.IVLObject __With__(global::System.Collections.Generic.IReadOnlyDictionary<string, object> values)
        {
            // GetValueOrExisting takes the State entry from the dictionary when present and
            // otherwise keeps the current field.
            return __WITH__(CompilationHelper.GetValueOrExisting(values, nameof(State), ref this.State));
        }
        
        internal SetThreshold __WITH__(object State)
        {
            var instance = this;
            // The comparison uses the default object comparer, so a replacement equal to the
            // current State returns this unchanged.
            if (__GetContext__().IsImmutable) { instance = global::System.Collections.Generic.EqualityComparer<object>.Default.Equals(State, this.State) ? instance : new SetThreshold(this) { State = State }; }
            else { this.State = State; }
            return (instance);
        }
        protected override object __ReadProperty__(string key)
        {
            // State is the only readable property; any other key yields null.
            if (key == nameof(State)) { return State; }
            return null;
        }
    }

    /// <summary>
    /// Stateless reader node, so copying, disposal and property access have nothing to carry.
    /// </summary>
    [System.Serializable]
    [VL.AppServices.CompilerServices.ElementAttribute(TracingId = 57081u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "FsU4g1pbFQ6LQhx8cW8Sbz", Name = "GetThreshold")]
    [VL.Core.CompilerServices.NameAttribute("GetThreshold")]
    [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
    public sealed class GetThreshold : VL.Core.PatchedObject<GetThreshold>, IDisposable
    {
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "VoHUgQC2PXGNGIDmLWRNvp", Name = "Update")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public GetThreshold Update(OpenCvSharp.Face.FaceRecognizer Input_In, out float Output_Out)
        {
            var @out = default(float);
            // An unassigned recognizer is never touched and produces 0, so downstream code cannot
            // tell it apart from a real zero threshold.
            _CoreLibBasics_.Primitive.Object._Operations_.IsAssigned(Input_In, out var assigned, out _);
            {
                float threshold;
                // The double threshold is narrowed to float, which can round, for example 0.1
                // becomes the nearest float, about 0.100000001.
                if (assigned) { _CoreLibBasics_.Primitive.Float64._Operations_.ToFloat32(Input_In.GetThreshold(), out threshold); @out = threshold; }
                else { @out = 0F; }
            }
            // The node returns itself, and the threshold leaves only through the out parameter.
            Output_Out = @out;
            return (this);
        }
        
        [VL.Core.CompilerServices.CreateNewAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "AZZofsYZ7iuPM3sAHmCQrM", Name = "Create")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static GetThreshold Create(VL.Core.NodeContext Node_Context)
        {
            // Same id stamping as in SetThreshold, with this node's own definition id.
            Node_Context = Node_Context.WithDefinitionId(@"AwLbD6sm3YSNSEVWaY0WST", @"FsU4g1pbFQ6LQhx8cW8Sbz");
            var instance = new GetThreshold(Node_Context, VL.Core.PatchedObject.NewIdentity());
            return instance.__Create__(Node_Context);
        }
        
        [VL.Core.CompilerServices.CreateDefaultAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(Name = "CreateDefault")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static GetThreshold CreateDefault()
        {
            if (__instanceBeingConstructed__ != null) { return VL.AppServices.CompilationHelper.ReportRecursive(__instanceBeingConstructed__); }
            try
            {
                // Same thread-static recursion guard as in SetThreshold, cleared in the finally
                // block.
                var instance = __instanceBeingConstructed__ = new GetThreshold(VL.Core.NodeContext.CurrentRoot.WithDefinitionId(@"AwLbD6sm3YSNSEVWaY0WST", @"FsU4g1pbFQ6LQhx8cW8Sbz"), VL.Core.PatchedObject.NewIdentity());
                return instance.__CreateDefault__();
            }
            finally { __instanceBeingConstructed__ = null; }
        }
        
        [VL.AppServices.CompilerServices.ElementAttribute(IsAutoGenerated = true)]
        [System.ThreadStaticAttribute]
        public static GetThreshold __instanceBeingConstructed__;
        
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public GetThreshold __Create__(VL.Core.NodeContext Node_Context)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            return this;
        }
        
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public GetThreshold __CreateDefault__()
        {
            return this;
        }
        
        /// <summary>
        /// Nothing to release, because this node holds no fields.
        /// </summary>
        public void Dispose()
        {
        }
        
        void System.IDisposable.Dispose()
        {
            using (__GetAppHost__().MakeCurrentIfNone()) { Dispose(); }
        }
        
        public GetThreshold() { }
        public GetThreshold(VL.Core.NodeContext context, uint identity) : base(context, identity) { }
        public GetThreshold(GetThreshold other) : base(other)
        {
        }
        
        protected override VL.Core.IVLObject __With__(global::System.Collections.Generic.IReadOnlyDictionary<string, object> values)
        {
            // The dictionary is ignored because there are no properties to replace.
            return __WITH__();
        }
        
        internal GetThreshold __WITH__()
        {
            return this;
        }
        protected override object __ReadProperty__(string key)
        {
            // With no properties, every key reads as null.
            return null;
        }
    }
}
