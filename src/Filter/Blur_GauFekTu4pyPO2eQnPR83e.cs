/*
 * Blurs an OpenCV image with a box filter whose kernel size comes from a two-component integer
 * input, and recomputes only when the image, the size or the apply flag changes. Update checks
 * those three inputs against a cache manager. On a change it restores or creates a FilterState
 * holding an inner Filter node and passes it the local ApplyBlur delegate, which clamps the size
 * and calls Cv2.Blur. The resulting image is stored in the cache, so unchanged calls return the
 * cached image. In an immutable context each state change produces a copied node instead of a
 * mutation.
 */
namespace _VL_OpenCV_.OpenCV.Filter
{
    using System;
    using OpenCvSharp; 
    
    
    [System.SerializableAttribute()]
    [VL.Core.CompilerServices.NameAttribute("Blur")]
    [VL.AppServices.CompilerServices.ElementAttribute(TracingId=36715U, DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="GagRoxGf9utYP0aMvTE58s", Name="Blur")]
    [VL.Core.CompilerServices.SmellAttribute(((VL.Core.SymbolSmell)(8)))]
    public sealed class Blur_GauFekTu4pyPO2eQnPR83e : VL.Core.PatchedObject<Blur_GauFekTu4pyPO2eQnPR83e>, System.IDisposable
    {
        
        // ⚠ this node smells
        [VL.Core.CompilerServices.CreateNewAttribute()]
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="EMqDlDn3KhKOLPAMZHGzZo", Name="Create")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute(((VL.Core.SymbolSmell)(8)))]
        public static Blur_GauFekTu4pyPO2eQnPR83e Create(VL.Core.NodeContext Node_Context)
        {
            // Tags the context with this definition's document and persistent ids before the node
            // is built, so the node and the subcontext it creates for its filter carry them.
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "GagRoxGf9utYP0aMvTE58s");
            var node = new Blur_GauFekTu4pyPO2eQnPR83e(Node_Context, VL.Core.PatchedObject.NewIdentity());
            // __Create__ clears the cache, so the first Update builds a fresh cache manager.
            return node.__Create__(Node_Context);
        }
        
        // ⚠ this node smells
        [VL.Core.CompilerServices.CreateDefaultAttribute()]
        [VL.AppServices.CompilerServices.ElementAttribute(Name="CreateDefault")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute(((VL.Core.SymbolSmell)(8)))]
        public static Blur_GauFekTu4pyPO2eQnPR83e CreateDefault()
        {
            // The thread-static field is only non-null while a CreateDefault on this thread is
            // still building its instance, so a nested call lands here instead of recursing.
            if ((__instanceBeingConstructed__ != null))
            {
                return VL.AppServices.CompilationHelper.ReportRecursive<Blur_GauFekTu4pyPO2eQnPR83e>(__instanceBeingConstructed__);
            }
            try
            {
                // The field is assigned before __CreateDefault__ runs, which is what makes a
                // re-entrant call on the same thread visible to the check above.
                return (__instanceBeingConstructed__ = new Blur_GauFekTu4pyPO2eQnPR83e(VL.Core.NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "GagRoxGf9utYP0aMvTE58s"), VL.Core.PatchedObject.NewIdentity())).__CreateDefault__();
            }
            finally
            {
                // Cleared even when construction throws, so a later call on this thread is not
                // mistaken for recursion.
                __instanceBeingConstructed__ = null;
            }
        }
        
        // ⚠ this node smells
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="LXHksboE0jCLVzDZLubLEf", Name="Update")]
        [VL.Core.CompilerServices.SmellAttribute(((VL.Core.SymbolSmell)(8)))]
        public Blur_GauFekTu4pyPO2eQnPR83e Update(VL.OpenCV.CvImage Input_In, [VL.AppServices.CompilerServices.SerializedDefaultValueAttribute("20, 20", false)] Stride.Core.Mathematics.Int2 Size_In, [VL.AppServices.CompilerServices.SerializedDefaultValueAttribute("True", false)] bool Apply_In, out VL.OpenCV.CvImage Output_Out)
        {
            var ___context_0_context = this.__GetContext__();
            // A null cache, as after Create or CreateDefault, is replaced by a new manager whose
            // outputs start as a default CvImage.
            var ___cachemanager__0 = (__cache_DyNDWfNNnAkNftbqmFRpk8 ?? new VL.AppServices.CompilerServices.Intrinsics.CacheManager<(bool Apply_In, Stride.Core.Mathematics.Int2 Size_In, VL.OpenCV.CvImage Input_In), System.ValueTuple<VL.OpenCV.CvImage>>(System.ValueTuple.Create(_VL_OpenCV_.OpenCV.Utils.CvImage._Operations_.CreateDefault())));
            var ___inputs_0 = (Apply_In, Size_In, Input_In);
            // Only this flag decides whether the filter runs, so changes to the static BorderType,
            // MinWidth or MinHeight take effect only once one of the three inputs changes.
            var ___changed_0 = ___cachemanager__0.InputsChanged(___inputs_0);
            // Captured so that ApplyBlur can make this app host current when it runs where no host
            // is current.
            var fallback___11 = VL.Core.AppHost.Current;
            void ApplyBlur(OpenCvSharp.InputArray Arg_1_In_13, OpenCvSharp.OutputArray Arg_2_In_14)
            {
                using var ______frame = fallback___11.MakeCurrentIfNone();
                var Result_17 = MinHeight;
                var Result_18 = MinWidth;
                // Each component is floored at the static minimum: Size (20, 20) gives a 20x20
                // kernel, and (0, -3) gives Width max(0, 1) = 1 and Height max(-3, 1) = 1, so a
                // 1x1 kernel.
                _CoreLibBasics_.Primitive.Int2._Operations_.Int2_Split(Size_In, out var X, out var Y);
                _CoreLibBasics_.Math.Ranges.Generic._Operations_.Max<int, __AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(X, Result_18, out var Width);
                _CoreLibBasics_.Math.Ranges.Generic._Operations_.Max<int, __AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(Y, Result_17, out var Height);
                var size_51 = new OpenCvSharp.Size(Width, Height);
                // A null anchor leaves OpenCV's default, the kernel centre.
                System.Nullable<OpenCvSharp.Point> anchor_51 = default;
                var borderType_51 = BorderType;
                Cv2.Blur(Arg_1_In_13, Arg_2_In_14, size_51, anchor_51, borderType_51);
            }
            // Starts as the cached image and is replaced only when the inputs changed.
            var Result_15 = ___cachemanager__0.Outputs;
            if (___changed_0)
            {
                // Restored state is null on first use, so a FilterState with a newly created
                // Filter node under its own subcontext is made once and then reused.
                var ___state_3 = VL.AppServices.CompilationHelper.Restore<FilterState>(___cachemanager__0.State, ___context_0_context);
                if ((___state_3 == null))
                {
                    ___state_3 = new FilterState();
                    var ___node_0 = ___state_3.Filter;
                    ___node_0 = _VL_OpenCV_.OpenCV.Filter.Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh.Create(___context_0_context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "CgnHHKLNXIfXqC8qdmqixZ"));
                    ___state_3.Filter = ___node_0;
                }
                var ___node_0_5 = ___state_3.Filter;
                // The inner filter node gets the apply flag, the blur delegate and the input
                // image, and returns its possibly new self together with the output image.
                ___node_0_5 = ___node_0_5.Update(Apply_In, ApplyBlur, Input_In, out var Result_19);
                if (__GetContext__().IsImmutable)
                {
                    // A new FilterState is copied only when the filter node came back as a
                    // different instance; otherwise the existing state is kept.
                    var ___state_9 = (System.Collections.Generic.EqualityComparer<_VL_OpenCV_.OpenCV.Filter.Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh>.Default.Equals(___node_0_5, ___state_3.Filter) ? ___state_3 : new FilterState(___state_3) { Filter = ___node_0_5 });
                    ___state_3 = ___state_9;
                }
                else
                {
                    ___state_3.Filter = ___node_0_5;
                }
                Result_15 = System.ValueTuple.Create(Result_19);
                // Stores the inputs, the state and the new output. The manager is reassigned
                // because Update may return a different instance in an immutable context.
                ___cachemanager__0 = ___cachemanager__0.Update(___inputs_0, ___context_0_context.IsImmutable, false, ___state_3, Result_15);
            }
            else
            {
                // Records the current inputs and keeps the cached state and output.
                ___cachemanager__0.Update(___inputs_0, ___context_0_context.IsImmutable, false);
            }
            Output_Out = Result_15.Item1;
            var that = this;
            if (__GetContext__().IsImmutable)
            {
                // In an immutable context a copy of this node carrying the new cache manager is
                // returned, but only if the manager instance changed; otherwise this node is
                // returned as is.
                var ___state = (System.Collections.Generic.EqualityComparer<VL.AppServices.CompilerServices.Intrinsics.CacheManager<(bool, Stride.Core.Mathematics.Int2, VL.OpenCV.CvImage), System.ValueTuple<VL.OpenCV.CvImage>>>.Default.Equals(___cachemanager__0, __cache_DyNDWfNNnAkNftbqmFRpk8) ? that : new Blur_GauFekTu4pyPO2eQnPR83e(this) { __cache_DyNDWfNNnAkNftbqmFRpk8 = ___cachemanager__0 });
                that = ___state;
            }
            else
            {
                __cache_DyNDWfNNnAkNftbqmFRpk8 = ___cachemanager__0;
            }
            return that;
        }
        
        // ⚠ this node smells
        [VL.Core.CompilerServices.SmellAttribute(((VL.Core.SymbolSmell)(8)))]
        public Blur_GauFekTu4pyPO2eQnPR83e __Create__(VL.Core.NodeContext Node_Context)
        {
            // Throws InsufficientExecutionStackException when the stack is nearly exhausted,
            // rather than overflowing during deep node construction.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            var that_3 = this;
            // A null cache makes the next Update build a fresh manager.
            this.__cache_DyNDWfNNnAkNftbqmFRpk8 = default;
            return that_3;
        }
        
        // ⚠ this node smells
        [VL.Core.CompilerServices.SmellAttribute(((VL.Core.SymbolSmell)(8)))]
        public Blur_GauFekTu4pyPO2eQnPR83e __CreateDefault__()
        {
            var that_4 = this;
            // Same reset as __Create__, so a default instance also starts with no cached image.
            this.__cache_DyNDWfNNnAkNftbqmFRpk8 = default;
            return that_4;
        }
        
        public void Dispose()
        {
            try
            {
            }
            finally
            {
                // Disposes what the cache holds, inside finally, so disposal runs even if the
                // empty try body is later filled and throws.
                VL.AppServices.CompilationHelper.ShieldedDisposeForManagedFields(__cache_DyNDWfNNnAkNftbqmFRpk8!);
            }
        }
        
        void System.IDisposable.Dispose()
        {
            // Makes this node's app host current if none is, for the duration of the disposal.
            using (var frame = this.__GetAppHost__().MakeCurrentIfNone())
            {
                this.Dispose();
            }
        }
        
        /// <summary>
        /// Per-thread marker of the instance CreateDefault is building, read by the recursion
        /// check.
        /// </summary>
        [VL.AppServices.CompilerServices.ElementAttribute(IsAutoGenerated=true)]
        [System.ThreadStaticAttribute()]
        public static Blur_GauFekTu4pyPO2eQnPR83e __instanceBeingConstructed__;
        
        /// <summary>
        /// Holds the inner Filter node across Update calls, kept inside the cache manager rather
        /// than in a field of this node.
        /// </summary>
        [System.Serializable]
        private sealed class FilterState : System.IDisposable
        {
            [VL.AppServices.CompilerServices.ElementAttribute(TracingId=36731U, DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="CgnHHKLNXIfXqC8qdmqixZ", Name="Filter (1->1)", IsAutoGenerated=true, IsManaged=true)]
            public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh Filter;
            
            public FilterState()
            {
            }
            
            /// <summary>
            /// Shallow copy: both states refer to the same Filter node until the copy's Filter is
            /// reassigned.
            /// </summary>
            public FilterState(Blur_GauFekTu4pyPO2eQnPR83e.FilterState other)
            {
                this.Filter = other.Filter;
            }
            
            void System.IDisposable.Dispose()
            {
                VL.AppServices.CompilationHelper.ShieldedDisposeForManagedFields(Filter!);
            }
        }
        
        /// <summary>
        /// Keyed on (Apply, Size, Input). It holds the FilterState and the last output image, and
        /// is null until the first Update.
        /// </summary>
        [VL.AppServices.CompilerServices.ElementAttribute(TracingId=36721U, DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="DyNDWfNNnAkNftbqmFRpk8", Name="Cache", IsAutoGenerated=true, IsManaged=true)]
        public VL.AppServices.CompilerServices.Intrinsics.CacheManager<(bool Apply_In, Stride.Core.Mathematics.Int2 Size_In, VL.OpenCV.CvImage Input_In), System.ValueTuple<VL.OpenCV.CvImage>> __cache_DyNDWfNNnAkNftbqmFRpk8;
        
        public Blur_GauFekTu4pyPO2eQnPR83e()
        {
        }
        
        public Blur_GauFekTu4pyPO2eQnPR83e(VL.Core.NodeContext context, uint identity) : 
                base(context, identity)
        {
        }
        
        /// <summary>
        /// Shares the source's cache manager reference; the immutable paths use this constructor
        /// and then replace the cache when it differs.
        /// </summary>
        public Blur_GauFekTu4pyPO2eQnPR83e(Blur_GauFekTu4pyPO2eQnPR83e other) : 
                base(other)
        {
            this.__cache_DyNDWfNNnAkNftbqmFRpk8 = other.__cache_DyNDWfNNnAkNftbqmFRpk8;
        }
        
        protected override VL.Core.IVLObject __With__(System.Collections.Generic.IReadOnlyDictionary<string, object?>? values)
        {
            // Takes the cache from the dictionary when it holds that key, otherwise keeps the
            // current one.
            return __WITH__(VL.AppServices.CompilationHelper.GetValueOrExisting<VL.AppServices.CompilerServices.Intrinsics.CacheManager<(bool, Stride.Core.Mathematics.Int2, VL.OpenCV.CvImage), System.ValueTuple<VL.OpenCV.CvImage>>>(values!, nameof(__cache_DyNDWfNNnAkNftbqmFRpk8), ref __cache_DyNDWfNNnAkNftbqmFRpk8));
        }
        
        internal Blur_GauFekTu4pyPO2eQnPR83e __WITH__(VL.AppServices.CompilerServices.Intrinsics.CacheManager<(bool, Stride.Core.Mathematics.Int2, VL.OpenCV.CvImage), System.ValueTuple<VL.OpenCV.CvImage>> __cache_DyNDWfNNnAkNftbqmFRpk8)
        {
            Blur_GauFekTu4pyPO2eQnPR83e COPY(Blur_GauFekTu4pyPO2eQnPR83e __target__)
            {
                __target__.__cache_DyNDWfNNnAkNftbqmFRpk8 = __cache_DyNDWfNNnAkNftbqmFRpk8;
                return __target__;
            }
            var that = this;
            if (this.__GetContext__().IsImmutable)
            {
                // An equal cache keeps this instance; a different one yields a copy with the new
                // cache assigned by COPY.
                var ______state__1 = System.Collections.Generic.EqualityComparer<VL.AppServices.CompilerServices.Intrinsics.CacheManager<(bool, Stride.Core.Mathematics.Int2, VL.OpenCV.CvImage), System.ValueTuple<VL.OpenCV.CvImage>>>.Default.Equals(__cache_DyNDWfNNnAkNftbqmFRpk8, this.__cache_DyNDWfNNnAkNftbqmFRpk8) ? that : COPY(new Blur_GauFekTu4pyPO2eQnPR83e(this))!;
                that = ______state__1;
            }
            else
            {
                // In a mutable context the cache is overwritten in place and this instance is
                // returned.
                this.__cache_DyNDWfNNnAkNftbqmFRpk8 = __cache_DyNDWfNNnAkNftbqmFRpk8;
            }
            return that;
        }
        
        protected override object __ReadProperty__(string key)
        {
            // The cache is the only readable property; any other key returns null.
            if ((key == nameof(__cache_DyNDWfNNnAkNftbqmFRpk8)))
            {
                return __cache_DyNDWfNNnAkNftbqmFRpk8!;
            }
            return null;
        }

        /// <summary>
        /// Shared by every instance and read when ApplyBlur runs; it is parsed from the stored
        /// value "Reflect101".
        /// </summary>
        [VL.AppServices.CompilerServices.ElementAttribute(TracingId=36742U, DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="SZzKfffTffUNCiZm8pLGId", Name="Border Type", IsAutoGenerated=true)]
        public static OpenCvSharp.BorderTypes BorderType = VL.AppServices.CompilationHelper.Deserialize<OpenCvSharp.BorderTypes>("Reflect101", false, "AwLbD6sm3YSNSEVWaY0WST", "SZzKfffTffUNCiZm8pLGId");
        
        /// <summary>
        /// Floor for the kernel width, so a zero or negative X still gives a kernel at least one
        /// pixel wide.
        /// </summary>
        [VL.AppServices.CompilerServices.ElementAttribute(TracingId=36755U, DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="Q0VRPKBoKV5MPHT2OrMMXN", Name="__slot_Q0VRPKBoKV5MPHT2OrMMXN", IsAutoGenerated=true)]
        public static int MinWidth = 1;
        
        /// <summary>
        /// Floor for the kernel height, applied to Y the same way.
        /// </summary>
        [VL.AppServices.CompilerServices.ElementAttribute(TracingId=36756U, DocumentId="AwLbD6sm3YSNSEVWaY0WST", PersistentId="CJ8zMjxdIDfNNaAmE2yDoD", Name="__slot_CJ8zMjxdIDfNNaAmE2yDoD", IsAutoGenerated=true)]
        public static int MinHeight = 1;
    }
}
