/*
 * Converts an OpenCV image to a chosen element type, and redoes the work only when the input image
 * or the requested type changes. Update packs both inputs into a tuple and asks a CacheManager
 * whether they differ from the last call. On a change it restores or creates a CacheState that
 * holds an Image helper, takes a Mat from that helper, wraps the Mat in a new CvImage and lets
 * Mat.ConvertTo write into it. Otherwise it hands back the cached output tuple. The cache is the
 * node's only field, and in an immutable context a changed cache yields a copy of the node rather
 * than a mutation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VL.Lib.Animation;
using VL.Lib.Basics.Resources;
using VL.Lib.Collections;
using VL.Lib.IO;
using VL.Core;
using VL.Core.CompilerServices;
using VL.Core.Diagnostics;
using VL.Core.Reactive;
using VL.AppServices;
using VL.AppServices.CompilerServices;
using VL.AppServices.CompilerServices.Intrinsics;

#pragma warning disable 219, 162

namespace _VL_OpenCV_.OpenCV.Filter
{
    [System.Serializable]
    [ElementAttribute(TracingId = 40687u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "NyOHnT3k637RKCKaeX6Sa3", Name = "ConvertTo")]
    [Name("ConvertTo")]
    [Smell(SymbolSmell.Hidden)]
    public sealed class ConvertTo_NyAMjX7u466OJFAraD7Uk7 : PatchedObject<ConvertTo_NyAMjX7u466OJFAraD7Uk7>, System.IDisposable  //ConvertTo
    {
        #region public interface for the compiled stuff
        //called once when the node is created, this is where you create objects with initial state
        [CreateNew]
        [ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "ESYP276dJshN8oGaLjrz3G", Name = "Create")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public static ConvertTo_NyAMjX7u466OJFAraD7Uk7 Create(NodeContext Node_Context)
        {
            // Tags the context with this definition's ids before the node is built, so the
            // sub-context for the cached image is later derived from it.
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "NyOHnT3k637RKCKaeX6Sa3");
            // __Create__ only clears the cache, so the CacheManager and its state are built lazily
            // by the first Update.
            return new ConvertTo_NyAMjX7u466OJFAraD7Uk7(Node_Context, PatchedObject.NewIdentity()).__Create__(Node_Context);
        }
        
        [CreateDefault]
        [ElementAttribute(Name = "CreateDefault")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public static ConvertTo_NyAMjX7u466OJFAraD7Uk7 CreateDefault()
        {
            // __instanceBeingConstructed__ is thread-static, so a non-null value means
            // CreateDefault was re-entered on this thread while a default was still being built;
            // that recursion is reported rather than followed.
            if (__instanceBeingConstructed__ is object)
                return CompilationHelper.ReportRecursive(__instanceBeingConstructed__);

            try
            {
                var context = NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "NyOHnT3k637RKCKaeX6Sa3");
                return (__instanceBeingConstructed__ = new ConvertTo_NyAMjX7u466OJFAraD7Uk7(context, PatchedObject.NewIdentity())).__CreateDefault__();
            }
            finally
            {
                // Cleared in finally so that an exception during construction does not leave the
                // guard set and make every later CreateDefault on this thread look recursive.
                __instanceBeingConstructed__ = null;
            }
        }
        
        //called every frame
        [ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "I7yB20hrEc7PEgqCzJWuV7", Name = "Update")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public ConvertTo_NyAMjX7u466OJFAraD7Uk7 Update(global::VL.OpenCV.CvImage Input_In, global::VL.OpenCV.MatType MatType_In, out global::VL.OpenCV.CvImage Output_Out)
        {
            var context = __GetContext__();
            // force stays 0 and disposeOutputs stays false, so recomputation hinges only on
            // InputsChanged and the DisposeOutputs call below is skipped.
            int force = 0;
            bool disposeOutputs = false;
            var cache = __cache_PMOKP5aaeaNLA08kYCZXso;
            if(cache is null) 
            {
                // A new manager is seeded with a default CvImage as its initial output tuple.
                cache = new CacheManager<ValueTuple<global::VL.OpenCV.CvImage, global::VL.OpenCV.MatType>, ValueTuple<global::VL.OpenCV.CvImage>>(ValueTuple.Create(_VL_OpenCV_.OpenCV.Utils.CvImage._Operations_.CreateDefault()));
            }
            var inputs = new ValueTuple<global::VL.OpenCV.CvImage, global::VL.OpenCV.MatType>(Input_In, MatType_In);
            var outputs = cache.Outputs;
            global::VL.OpenCV.CvImage output;
            // Example: a second call with the same image object and the same MatType takes the
            // else branch, and Output_Out is the result from the earlier call.
            if (force != 0 || cache.InputsChanged(inputs))
            {
                if (disposeOutputs)
                    cache.DisposeOutputs();
                
                // Restore returns whatever state the cache holds; null means none yet, so a fresh
                // Image helper is made under a sub-context keyed by the CachedImage element's id.
                CacheState state = CompilationHelper.Restore<CacheState>(cache.State, context);
                if(state is null)
                {
                    state = new CacheState { CachedImage = _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl.Create(context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "VlOgAIaE9EzVEhuxxLOhjf")) };
                }
                var inputMat = Input_In.Mat;
                var image = state.CachedImage;
                global::OpenCvSharp.Mat mat;
                // The Image helper supplies the Mat that receives the conversion; its possibly new
                // value is written back into the state below.
                image = image.Update(out mat);
                var result = new global::VL.OpenCV.CvImage(mat);
                var outputArray = result.GetOutputArray();
                // MatType_In is a VL enum, mapped here to an OpenCV integer type code and wrapped
                // in OpenCvSharp.MatType for ConvertTo.
                var matTypeValue = global::VL.OpenCV.Utils.GetMatTypeFromEnum(MatType_In);
                var matType = new OpenCvSharp.MatType(matTypeValue);
                // With alpha 1 and beta 0, each element becomes saturate(src·1 + 0) in the target
                // depth: 8-bit 200 turns into 200.0 as 32-bit float, while float 300.7 converted
                // to 8-bit saturates to 255.
                var alpha = 1d;
                var beta = 0d;
                inputMat.ConvertTo(outputArray, matType, alpha, beta);
                // In immutable mode the state is copied only when the helper changed, so state
                // objects from earlier frames are never mutated.
                if (__GetContext__().IsImmutable)
                    state = !EqualityComparer<_VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl>.Default.Equals(image, state.CachedImage) ? new CacheState(state) { CachedImage = image } : state;
                else
                    state.CachedImage = image;
                outputs = ValueTuple.Create(result);
                // cache.Update may return a different manager; it is stored into the field below.
                cache = cache.Update(inputs, context.IsImmutable, disposeOutputs, state, outputs);
            }
            else
            {
                // Inputs are unchanged, so no new state or outputs are passed and outputs keeps
                // the tuple read from the cache above.
                cache.Update(inputs, context.IsImmutable, disposeOutputs);
            }
            
            output = outputs.Item1;
            Output_Out = output;
            var t = this;
            // Callers must use the returned instance: in an immutable context a changed cache
            // lives only on the new copy.
            if (__GetContext__().IsImmutable)
                t = !EqualityComparer<CacheManager<ValueTuple<global::VL.OpenCV.CvImage, global::VL.OpenCV.MatType>, ValueTuple<global::VL.OpenCV.CvImage>>>.Default.Equals(cache, __cache_PMOKP5aaeaNLA08kYCZXso) ? new ConvertTo_NyAMjX7u466OJFAraD7Uk7(this) { __cache_PMOKP5aaeaNLA08kYCZXso = cache } : t;
            else
                __cache_PMOKP5aaeaNLA08kYCZXso = cache;

            return t;
        }
        #endregion
        
        #region infrastructure used by the generated constructors
        
        /// <summary>
        /// Re-entrancy guard for CreateDefault, one slot per thread.
        /// </summary>
        [ElementAttribute(IsAutoGenerated = true)]
        [System.ThreadStaticAttribute]
        public static ConvertTo_NyAMjX7u466OJFAraD7Uk7 __instanceBeingConstructed__;
        
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public ConvertTo_NyAMjX7u466OJFAraD7Uk7 __Create__(NodeContext Node_Context)
        {
            // Throws InsufficientExecutionStackException when the stack is nearly exhausted, which
            // stops deeply nested node creation before a hard stack overflow.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            var result = this;
            __cache_PMOKP5aaeaNLA08kYCZXso = null;
            return result;
        }
        
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public ConvertTo_NyAMjX7u466OJFAraD7Uk7 __CreateDefault__()
        {
            var result = this;
            __cache_PMOKP5aaeaNLA08kYCZXso = null;
            return result;
        }
        #endregion
        
        #region construction
        public ConvertTo_NyAMjX7u466OJFAraD7Uk7()
        {
            
        }
        
        public ConvertTo_NyAMjX7u466OJFAraD7Uk7(global::VL.Core.NodeContext context, uint identity)
            : base(context, identity)
        {
            
        }
        
        /// <summary>
        /// The copy shares the same CacheManager reference; the cache is not duplicated.
        /// </summary>
        public ConvertTo_NyAMjX7u466OJFAraD7Uk7(ConvertTo_NyAMjX7u466OJFAraD7Uk7 other)
            : base(other)
        {
            __cache_PMOKP5aaeaNLA08kYCZXso = other.__cache_PMOKP5aaeaNLA08kYCZXso;
        }
        
        #endregion
        
        #region object implementation
        /// <summary>
        /// Reads the cache from values under the field's name, and keeps the current cache when
        /// that key is absent.
        /// </summary>
        protected override VL.Core.IVLObject __With__(IReadOnlyDictionary<string, object> values)
        {
            return __WITH__(CompilationHelper.GetValueOrExisting(values, "__cache_PMOKP5aaeaNLA08kYCZXso", ref __cache_PMOKP5aaeaNLA08kYCZXso));
        }
        
        internal ConvertTo_NyAMjX7u466OJFAraD7Uk7 __WITH__(CacheManager<ValueTuple<global::VL.OpenCV.CvImage, global::VL.OpenCV.MatType>, ValueTuple<global::VL.OpenCV.CvImage>> cache)
        {
            var t = this;
            if (__GetContext__().IsImmutable)
                t = !EqualityComparer<CacheManager<ValueTuple<global::VL.OpenCV.CvImage, global::VL.OpenCV.MatType>, ValueTuple<global::VL.OpenCV.CvImage>>>.Default.Equals(cache, this.__cache_PMOKP5aaeaNLA08kYCZXso) ? new ConvertTo_NyAMjX7u466OJFAraD7Uk7(this) { __cache_PMOKP5aaeaNLA08kYCZXso = cache } : t;
            else
                this.__cache_PMOKP5aaeaNLA08kYCZXso = cache;
            return t;
        }
        
        /// <summary>
        /// Only the cache field is readable by key; every other key returns null.
        /// </summary>
        protected override object __ReadProperty__(string key)
        {
            if (key == "__cache_PMOKP5aaeaNLA08kYCZXso") return this.__cache_PMOKP5aaeaNLA08kYCZXso;
            return null;
        }
        #endregion
        
        #region fields & properties
        /// <summary>
        /// Holds the last inputs, the outputs and the CacheState; it is null until the first
        /// Update.
        /// </summary>
        [ElementAttribute(TracingId = 40693u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "PMOKP5aaeaNLA08kYCZXso", Name = "Cache", IsManaged = true, IsAutoGenerated = true)]
        public CacheManager<ValueTuple<global::VL.OpenCV.CvImage, global::VL.OpenCV.MatType>, ValueTuple<global::VL.OpenCV.CvImage>> __cache_PMOKP5aaeaNLA08kYCZXso;
        #endregion
        
        #region ports
        
        public void Dispose()
        {
            try
            {
            }
            finally
            {
                // Placed in finally so the cache is released even if the try block is later given
                // code that throws.
                CompilationHelper.ShieldedDisposeForManagedFields(__cache_PMOKP5aaeaNLA08kYCZXso);
            }
        }
        
        //explicit implementation, using the AppHost so that a dispose will work if the object is from a different AppHost
        void System.IDisposable.Dispose()
        {
            // Makes the node's own app host current if no host is current, so Dispose runs under
            // the host the node belongs to; disposing the frame ends that.
            using(var frame = __GetAppHost__().MakeCurrentIfNone())
            {
                 Dispose();
            }
        }
        
        /// <summary>
        /// Carries the Image helper between recomputations; the copy constructor serves immutable
        /// mode, where a changed helper goes into a new state object.
        /// </summary>
        [System.Serializable]
        private sealed class CacheState : System.IDisposable
        {
            /// <summary>
            /// The helper whose Mat receives ConvertTo's output.
            /// </summary>
            [ElementAttribute(TracingId = 40717u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "VlOgAIaE9EzVEhuxxLOhjf", Name = "Image", IsManaged = true, IsAutoGenerated = true)]
            public _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl CachedImage;
        
            public CacheState()
            {
            }
            public CacheState(CacheState other)
            {
                CachedImage = other.CachedImage;
            }
        
            void System.IDisposable.Dispose()
            {
                // Releases the helper when the state is disposed.
                CompilationHelper.ShieldedDisposeForManagedFields(CachedImage);
            }
        }
        #endregion
        
    }
}
