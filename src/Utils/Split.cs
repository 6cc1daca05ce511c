/*
 * Two VL nodes break an OpenCV image into one image per channel. SplitChannels calls Mat.Split,
 * wraps each resulting Mat in a CvImage and returns them as a Spread. GetChannelNode keeps its own
 * SplitChannels inside its cache state, passes the input to it and picks one image by index. Each
 * Update asks a CacheManager whether the inputs changed, recomputes only then, and otherwise hands
 * back the stored outputs. In an immutable context a changed cache yields a copied node; otherwise
 * the field is assigned in place.
 */
using System;
using System.Collections.Generic;
using VL.AppServices;
using VL.Core;
using VL.Lib.Collections;
using OpenCvSharp;
using SplitCache = VL.AppServices.CompilerServices.Intrinsics.CacheManager<System.ValueTuple<VL.OpenCV.CvImage>, System.ValueTuple<VL.Lib.Collections.Spread<VL.OpenCV.CvImage>>>;
using GetChannelCache = VL.AppServices.CompilerServices.Intrinsics.CacheManager<System.ValueTuple<VL.OpenCV.CvImage, int>, System.ValueTuple<VL.OpenCV.CvImage>>;

namespace _VL_OpenCV_.OpenCV.Utils
{
    [Serializable]
    [VL.AppServices.CompilerServices.Element(TracingId = 33682u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "KHmsqMxRRaPG5bQShdQ7HC", Name = "Split")]
    [VL.Core.CompilerServices.Name("Split")]
    public sealed class SplitChannels : PatchedObject<SplitChannels>, IDisposable
    {
        /// <summary>
        /// Per-thread marker of the instance CreateDefault is building, so a nested CreateDefault
        /// on the same thread reports recursion instead of constructing again.
        /// </summary>
        [ThreadStatic]
        public static SplitChannels __instanceBeingConstructed__;

        /// <summary>
        /// Null until the first Update creates the cache; Update writes it back through __WITH__.
        /// </summary>
        public SplitCache __cache_Hm2veGTGh74MtQYg9Ce7n1;

        [VL.Core.CompilerServices.CreateNew]
        [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "QyvVNdQa2lkMrS9O4O4ce5", Name = "Create")]
        public static SplitChannels Create(NodeContext Node_Context)
        {
            // The context is tagged with this node's definition ids before the instance is built
            // from it.
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "KHmsqMxRRaPG5bQShdQ7HC");
            var instance = new SplitChannels(Node_Context, PatchedObject.NewIdentity());
            return instance.__Create__(Node_Context);
        }

        [VL.Core.CompilerServices.CreateDefault]
        [VL.AppServices.CompilerServices.Element(Name = "CreateDefault")]
        public static SplitChannels CreateDefault()
        {
            // A non-null marker means CreateDefault has re-entered itself on this thread during
            // construction.
            if (__instanceBeingConstructed__ != null)
            {
                return CompilationHelper.ReportRecursive(__instanceBeingConstructed__);
            }
            try
            {
                return (__instanceBeingConstructed__ = new SplitChannels(NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "KHmsqMxRRaPG5bQShdQ7HC"), PatchedObject.NewIdentity())).__CreateDefault__();
            }
            finally
            {
                // Cleared in finally, so a construction that throws does not make the next call on
                // this thread look recursive.
                __instanceBeingConstructed__ = null;
            }
        }

        [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "CfUfUaOVFoHN0nX2hseB6y", Name = "Update")]
        public SplitChannels Update(VL.OpenCV.CvImage Input_In, out Spread<VL.OpenCV.CvImage> Result_Out)
        {
            var context = __GetContext__();
            var cacheManager = __cache_Hm2veGTGh74MtQYg9Ce7n1;
            // The cache is created lazily, with an empty default spread as its initial outputs.
            if (cacheManager == null)
            {
                cacheManager = new SplitCache(ValueTuple.Create(_VL_Collections_.Collections.Spread._Operations_.CreateDefault<VL.OpenCV.CvImage>()));
            }

            var inputs = ValueTuple.Create(Input_In);
            // Stored outputs are read first and are replaced only when the inputs changed.
            var _Cache_Outputs_0 = cacheManager.Outputs;
            // Only a different input image triggers a new split; the same image again returns the
            // earlier spread.
            if (cacheManager.InputsChanged(inputs))
            {
                // Restore returns null on the first run, and the state is then created with an
                // empty Items spread.
                var _Cache_State_0 = CompilationHelper.Restore<SplitChannelsState>(cacheManager.State, context);

                if (_Cache_State_0 == null)
                {
                    _Cache_State_0 = new SplitChannelsState
                    {
                        Items = _VL_Collections_.Collections.Spread._Operations_.CreateDefault<VL.OpenCV.CvImage>(),
                    };
                }

                // Split
                _VL_Collections_.Collections.Spread._Operations_.FromSequence<Mat>(Input_In.Mat.Split(), out var _Cache_Result_1);

                // Result
                var builder = VL.Core.Utils.CollectionBuilders.GetBuilder(_Cache_State_0.Items, 16);
                // The builder is seeded from the previous Items spread.
                Spread<VL.OpenCV.CvImage> _Cache_Result_0;
                // Commit sits in finally, so the builder is committed even if wrapping a Mat
                // throws; the exception still propagates.
                try
                {
                    // One CvImage per Mat from Split, so the spread length equals the channel
                    // count: a three-channel image yields three single-channel images.
                    foreach (var mat in VL.Core.CompilerServices.CollectionExtensions.AsSpan(_Cache_Result_1))
                    {
                        builder.Add(new VL.OpenCV.CvImage(mat));
                    }
                }
                finally
                {
                    _Cache_Result_0 = builder.Commit();
                }

                // In an immutable context the state is copied only when the new spread differs
                // from the stored one, so an unchanged state keeps its identity.
                if (context.IsImmutable)
                {
                    if (!EqualityComparer<Spread<VL.OpenCV.CvImage>>.Default.Equals(_Cache_Result_0, _Cache_State_0.Items))
                    {
                        _Cache_State_0 = new SplitChannelsState(_Cache_State_0) { Items = _Cache_Result_0 };
                    }
                }
                else
                {
                    _Cache_State_0.Items = _Cache_Result_0;
                }

                _Cache_Outputs_0 = ValueTuple.Create(_Cache_Result_0);
                // New inputs, state and outputs are stored together; the returned manager is kept
                // because Update can return a different one.
                cacheManager = cacheManager.Update(inputs, context.IsImmutable, false, _Cache_State_0, _Cache_Outputs_0);
            }
            else
            {
                // Unchanged inputs still go through Update, but here its return value is not kept.
                cacheManager.Update(inputs, context.IsImmutable, false);
            }

            // Comes from the fresh tuple when recomputed, otherwise from the stored one.
            Result_Out = _Cache_Outputs_0.Item1;

            // __WITH__ returns this node or, in an immutable context, a copy that holds the new
            // cache.
            return __WITH__(cacheManager);
        }

        public SplitChannels __Create__(NodeContext Node_Context)
        {
            // Throws InsufficientExecutionStackException when the stack is nearly exhausted,
            // before any other work.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            // A null cache makes the next Update start from scratch.
            __cache_Hm2veGTGh74MtQYg9Ce7n1 = null;
            return this;
        }

        public SplitChannels __CreateDefault__()
        {
            __cache_Hm2veGTGh74MtQYg9Ce7n1 = null;
            return this;
        }

        public void Dispose()
        {
            // Releases the cache through the shielded helper.
            CompilationHelper.ShieldedDisposeForManagedFields(__cache_Hm2veGTGh74MtQYg9Ce7n1);
        }

        void IDisposable.Dispose()
        {
            // Makes an app host current, if none is, for the duration of Dispose.
            using (__GetAppHost__().MakeCurrentIfNone())
            {
                Dispose();
            }
        }

        public SplitChannels()
        {
        }

        public SplitChannels(NodeContext context, uint identity) : base(context, identity)
        {
        }

        /// <summary>
        /// The copy shares the cache reference; __WITH__ uses this constructor to build the
        /// immutable copy.
        /// </summary>
        public SplitChannels(SplitChannels other) : base(other)
        {
            __cache_Hm2veGTGh74MtQYg9Ce7n1 = other.__cache_Hm2veGTGh74MtQYg9Ce7n1;
        }

        /// <summary>
        /// Takes the cache from the dictionary when that key is present, otherwise keeps the
        /// current field.
        /// </summary>
        protected override IVLObject __With__(IReadOnlyDictionary<string, object> values)
        {
            return __WITH__(CompilationHelper.GetValueOrExisting(values, "__cache_Hm2veGTGh74MtQYg9Ce7n1", ref __cache_Hm2veGTGh74MtQYg9Ce7n1));
        }

        /// <summary>
        /// Immutable contexts return this when the cache is equal, or else a copy with the new
        /// cache; mutable contexts assign the field and return this.
        /// </summary>
        internal SplitChannels __WITH__(SplitCache cache)
        {
            if (__GetContext__().IsImmutable)
            {
                if (EqualityComparer<SplitCache>.Default.Equals(cache, __cache_Hm2veGTGh74MtQYg9Ce7n1))
                {
                    return this;
                }
                return new SplitChannels(this)
                {
                    __cache_Hm2veGTGh74MtQYg9Ce7n1 = cache,
                };
            }
            __cache_Hm2veGTGh74MtQYg9Ce7n1 = cache;
            return this;
        }

        protected override object __ReadProperty__(string key)
        {
            // Only the cache field is exposed by key; any other key yields null.
            if (key == "__cache_Hm2veGTGh74MtQYg9Ce7n1")
            {
                return __cache_Hm2veGTGh74MtQYg9Ce7n1;
            }
            return null;
        }

        [Serializable]
        private sealed class SplitChannelsState : IDisposable
        {
            /// <summary>
            /// Last committed spread, reused as the seed for the next builder.
            /// </summary>
            public Spread<VL.OpenCV.CvImage> Items;

            public SplitChannelsState()
            {
            }

            /// <summary>
            /// Shallow copy: the new state refers to the same spread.
            /// </summary>
            public SplitChannelsState(SplitChannelsState other)
            {
                Items = other.Items;
            }

            void IDisposable.Dispose()
            {
            }
        }
    }

    [Serializable]
    [VL.AppServices.CompilerServices.Element(TracingId = 33736u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "FxEt8xpy82mCQvKRIiyYC7", Name = "GetChannel")]
    [VL.Core.CompilerServices.Name("GetChannel")]
    public sealed class GetChannelNode : PatchedObject<GetChannelNode>, IDisposable
    {
        [ThreadStatic]
        public static GetChannelNode __instanceBeingConstructed__;

        /// <summary>
        /// Cache keyed on image and index, so changing either one reruns the split and selection.
        /// </summary>
        public GetChannelCache __cache_HqEt8jYmgu5PG7SwCat3pZ;

        [VL.Core.CompilerServices.CreateNew]
        [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "MXAP3leDpVtLb4XrCbaWkX", Name = "Create")]
        public static GetChannelNode Create(NodeContext Node_Context)
        {
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "FxEt8xpy82mCQvKRIiyYC7");
            var instance = new GetChannelNode(Node_Context, PatchedObject.NewIdentity());
            return instance.__Create__(Node_Context);
        }

        [VL.Core.CompilerServices.CreateDefault]
        [VL.AppServices.CompilerServices.Element(Name = "CreateDefault")]
        public static GetChannelNode CreateDefault()
        {
            if (__instanceBeingConstructed__ != null)
            {
                return CompilationHelper.ReportRecursive(__instanceBeingConstructed__);
            }
            try
            {
                return (__instanceBeingConstructed__ = new GetChannelNode(NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "FxEt8xpy82mCQvKRIiyYC7"), PatchedObject.NewIdentity())).__CreateDefault__();
            }
            finally
            {
                __instanceBeingConstructed__ = null;
            }
        }

        [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "AM6mEIjFfoXPmNL6kTejYV", Name = "Update")]
        public GetChannelNode Update(VL.OpenCV.CvImage Input_In, int Index_In, out VL.OpenCV.CvImage Output_Out)
        {
            var context = __GetContext__();
            var __Cache = __cache_HqEt8jYmgu5PG7SwCat3pZ;
            if (__Cache == null)
            {
                // The initial output is a default CvImage.
                __Cache = new GetChannelCache(ValueTuple.Create(CvImage._Operations_.CreateDefault()));
            }

            var inputs = new ValueTuple<VL.OpenCV.CvImage, int>(Input_In, Index_In);
            var _Cache_Outputs_0 = __Cache.Outputs;
            // Unchanged image and index skip both the split and the lookup.
            if (__Cache.InputsChanged(inputs))
            {
                var _Cache_State_0 = CompilationHelper.Restore<GetChannelState>(__Cache.State, context);

                if (_Cache_State_0 == null)
                {
                    // The inner SplitChannels is created once per state in a sub-context of this
                    // node; after that it is reused.
                    _Cache_State_0 = new GetChannelState
                    {
                        Splitter = SplitChannels.Create(context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "ItlFrVn4p1hFdZBTMlVSti")),
                    };
                }

                // Split
                var splitter = _Cache_State_0.Splitter.Update(Input_In, out var _Cache_Result_1);

                // IReadOnlyList.GetSlice
                var _Cache_Result_2 = CvImage._Operations_.CreateDefault();
                // The split spread, a default CvImage and the index are passed to GetSlice; index
                // 1 on a three-channel image selects the second image.
                _VL_Collections_.Collections.Interfaces.IReadOnlyList._Operations_.GetSlice<VL.OpenCV.CvImage>(_Cache_Result_1, _Cache_Result_2, Index_In, out var _Cache_Result_3);

                if (context.IsImmutable)
                {
                    // Under immutability the state is copied only when the splitter's Update
                    // returned a different instance.
                    if (!EqualityComparer<SplitChannels>.Default.Equals(splitter, _Cache_State_0.Splitter))
                    {
                        _Cache_State_0 = new GetChannelState(_Cache_State_0) { Splitter = splitter };
                    }
                }
                else
                {
                    _Cache_State_0.Splitter = splitter;
                }

                _Cache_Outputs_0 = ValueTuple.Create(_Cache_Result_3);
                // Updates the cache in the same way as SplitChannels, storing the state that holds
                // the inner splitter.
                __Cache = __Cache.Update(inputs, context.IsImmutable, false, _Cache_State_0, _Cache_Outputs_0);
            }
            else
            {
                __Cache.Update(inputs, context.IsImmutable, false);
            }

            // Returns the freshly selected image or the stored one.
            Output_Out = _Cache_Outputs_0.Item1;

            return __WITH__(__Cache);
        }

        public GetChannelNode __Create__(NodeContext Node_Context)
        {
            // Guards against deep recursion before any field is touched.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            __cache_HqEt8jYmgu5PG7SwCat3pZ = null;
            return this;
        }

        public GetChannelNode __CreateDefault__()
        {
            __cache_HqEt8jYmgu5PG7SwCat3pZ = null;
            return this;
        }

        public void Dispose()
        {
            // Releases the cache, whose state owns the inner splitter.
            CompilationHelper.ShieldedDisposeForManagedFields(__cache_HqEt8jYmgu5PG7SwCat3pZ);
        }

        void IDisposable.Dispose()
        {
            using (__GetAppHost__().MakeCurrentIfNone())
            {
                Dispose();
            }
        }

        public GetChannelNode()
        {
        }

        public GetChannelNode(NodeContext context, uint identity) : base(context, identity)
        {
        }

        public GetChannelNode(GetChannelNode other) : base(other)
        {
            // The copy shares the cache and, through its state, the same inner splitter.
            __cache_HqEt8jYmgu5PG7SwCat3pZ = other.__cache_HqEt8jYmgu5PG7SwCat3pZ;
        }

        protected override IVLObject __With__(IReadOnlyDictionary<string, object> values)
        {
            return __WITH__(CompilationHelper.GetValueOrExisting(values, "__cache_HqEt8jYmgu5PG7SwCat3pZ", ref __cache_HqEt8jYmgu5PG7SwCat3pZ));
        }

        internal GetChannelNode __WITH__(GetChannelCache cache)
        {
            // Same copy-or-assign rule as in SplitChannels.
            if (__GetContext__().IsImmutable)
            {
                if (EqualityComparer<GetChannelCache>.Default.Equals(cache, __cache_HqEt8jYmgu5PG7SwCat3pZ))
                {
                    return this;
                }
                return new GetChannelNode(this)
                {
                    __cache_HqEt8jYmgu5PG7SwCat3pZ = cache,
                };
            }
            __cache_HqEt8jYmgu5PG7SwCat3pZ = cache;
            return this;
        }

        protected override object __ReadProperty__(string key)
        {
            // Only the cache field is exposed by key; any other key yields null.
            if (key == "__cache_HqEt8jYmgu5PG7SwCat3pZ")
            {
                return __cache_HqEt8jYmgu5PG7SwCat3pZ;
            }
            return null;
        }

        [Serializable]
        private sealed class GetChannelState : IDisposable
        {
            /// <summary>
            /// Inner node that produces the spread this node indexes into.
            /// </summary>
            public SplitChannels Splitter;

            public GetChannelState()
            {
            }

            public GetChannelState(GetChannelState other)
            {
                Splitter = other.Splitter;
            }

            void IDisposable.Dispose()
            {
                // Disposing the state also disposes the inner splitter and, through it, that
                // splitter's cache.
                CompilationHelper.ShieldedDisposeForManagedFields(Splitter);
            }
        }
    }
}
