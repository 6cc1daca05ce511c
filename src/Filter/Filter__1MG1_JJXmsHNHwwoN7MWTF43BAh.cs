/*
 * Turns an operation that writes an OpenCV output array from an input array into an image filter
 * node with its own output buffer. Update checks the input's validity. When Apply is on and the
 * input is valid, it runs the operation from the input into the Mat of the node's image holder and
 * wraps that Mat in a new CvImage; otherwise the input object itself is the output. The holder is
 * made by Create in a sub-context, or by CreateDefault, and is freed by Dispose_. In an immutable
 * context, Update and __WITH__ return a copy when the holder changes instead of writing the field.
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

#pragma warning disable 219, 162

namespace _VL_OpenCV_.OpenCV.Filter
{
    [System.Serializable]
    [ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "JJBcmSZOavbC4ZLKN76IRb", Name = "Filter (1->1)")]
    [Name("Filter (1->1)")]
    [Smell(SymbolSmell.Hidden)]
    public sealed class Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh : PatchedObject<Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh>, System.IDisposable  //Filter (1->1)
    {
        #region public interface for the compiled stuff
        //called once when the node is created, this is where you create objects with initial state
        [CreateNew]
        [ElementAttribute(Name = "Create")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public static Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh Create(NodeContext Node_Context)
        {
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "JJBcmSZOavbC4ZLKN76IRb");
            return new Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh(Node_Context, PatchedObject.NewIdentity()).__Create__(Node_Context);
        }
        
        [CreateDefault]
        [ElementAttribute(Name = "CreateDefault")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public static Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh CreateDefault()
        {
            // Thread-static guard: if building the default instance leads back into CreateDefault
            // on the same thread, the instance still being built goes to
            // CompilationHelper.ReportRecursive instead of starting another construction that
            // would never end.
            if (__instanceBeingConstructed__ is object)
                return CompilationHelper.ReportRecursive(__instanceBeingConstructed__);

            try
            {
                var context = NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "JJBcmSZOavbC4ZLKN76IRb");
                return (__instanceBeingConstructed__ = new Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh(context, PatchedObject.NewIdentity())).__CreateDefault__();
            }
            finally
            {
                // Cleared even when construction throws, so the next CreateDefault on this thread
                // starts fresh.
                __instanceBeingConstructed__ = null;
            }
        }
        
        //called every frame
        [ElementAttribute(Name = "Update")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh Update([SerializedDefaultValue("True", false)] bool Apply_In, Action<global::OpenCvSharp.InputArray, global::OpenCvSharp.OutputArray> Operation_In, global::VL.OpenCV.CvImage Input_In, out global::VL.OpenCV.CvImage Output_Out)
        {
            bool inputIsDamon;
            bool inputIsValid;
            // Only the validity output decides whether the operation runs.
            _VL_OpenCV_.OpenCV.Utils._Operations_.IsDamon(Input_In, out inputIsDamon, out inputIsValid);
            bool apply;
            _CoreLibBasics_.Primitive.Boolean._Operations_.AND(Apply_In, inputIsValid, out apply);
            // Apply is true only when the Apply pin is set and the input reports valid. Otherwise
            // the operation is skipped and the input passes through unchanged.
            var image = CurrentImage;
            global::OpenCvSharp.Mat mat;
            // The holder supplies the Mat the operation will write into; the returned holder is
            // what the end of Update compares or stores.
            image = image.Update(out mat);
            global::VL.OpenCV.CvImage output;
            if (apply)
            {
                var outputArray = (global::OpenCvSharp.OutputArray)mat;
                var inputArray = Input_In.GetInputArray();
                // The operation receives the input as InputArray and the node's Mat as its
                // OutputArray. Whatever it writes to that OutputArray is what the output image
                // wraps.
                Operation_In(inputArray, outputArray);
                // Each applied frame gets a new CvImage around the holder's Mat.
                output = new global::VL.OpenCV.CvImage(mat);
            }
            else
            {
                // In pass-through the output is the very same input object, not a copy.
                output = Input_In;
            }
            
            Output_Out = output;
            var t = this;
            // In an immutable context, when the comparer finds the holder changed, a copy carrying
            // the new holder is returned and this instance is left untouched; otherwise this is
            // returned. In a mutable context the field is overwritten and this is returned.
            if (__GetContext__().IsImmutable)
                t = !EqualityComparer<_VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl>.Default.Equals(image, CurrentImage) ? new Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh(this) { CurrentImage = image } : t;
            else
                CurrentImage = image;

            return t;
        }
        #endregion
        
        #region infrastructure used by the generated constructors
        
        /// <summary>
        /// Thread-static, so constructions on different threads do not see each other's instance.
        /// </summary>
        [ElementAttribute(IsAutoGenerated = true)]
        [System.ThreadStaticAttribute]
        public static Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh __instanceBeingConstructed__;
        
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh __Create__(NodeContext Node_Context)
        {
            NodeContext context = Node_Context;
            // Throws InsufficientExecutionStackException when the stack is nearly used up, so a
            // deeply nested construction stops with an exception instead of overflowing the stack.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            var image = CurrentImage;
            image = _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl.Create(context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "Image"));
            var result = this;
            CurrentImage = image;
            return result;
        }
        
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh __CreateDefault__()
        {
            var result = this;
            CurrentImage = _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl.CreateDefault();
            return result;
        }
        #endregion
        
        #region construction
        /// <summary>
        /// Leaves CurrentImage null; only Create or CreateDefault fill it.
        /// </summary>
        public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh()
        {
            
        }
        
        public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh(global::VL.Core.NodeContext context, uint identity)
            : base(context, identity)
        {
            
        }
        
        /// <summary>
        /// Copies the holder reference, so the copy and the original share one image holder.
        /// </summary>
        public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh(Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh other)
            : base(other)
        {
            CurrentImage = other.CurrentImage;
        }
        
        #endregion
        
        #region object implementation
        protected override VL.Core.IVLObject __With__(IReadOnlyDictionary<string, object> values)
        {
            // The holder's key is the only one this type reads; the chosen value goes through
            // __WITH__, so an immutable instance is copied rather than changed.
            return __WITH__(CompilationHelper.GetValueOrExisting(values, "__p_IK25RhSCyz9Ox1L2C3JnMF", ref CurrentImage));
        }
        
        internal Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh __WITH__(_VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl currentImage)
        {
            var t = this;
            if (__GetContext__().IsImmutable)
                t = !EqualityComparer<_VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl>.Default.Equals(currentImage, this.CurrentImage) ? new Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh(this) { CurrentImage = currentImage } : t;
            else
                this.CurrentImage = currentImage;
            return t;
        }
        
        protected override object __ReadProperty__(string key)
        {
            // Any other key yields null.
            if (key == "__p_IK25RhSCyz9Ox1L2C3JnMF") return this.CurrentImage;
            return null;
        }
        #endregion
        
        #region fields & properties
        [ElementAttribute(Name = "Image", IsManaged = true, IsAutoGenerated = true)]
        public _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl CurrentImage;
        #endregion
        
        #region ports
        
        [ElementAttribute(Name = "Dispose")]
        [ShowCategory(true)]
        [Name("Dispose")]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh Dispose_()
        {
            try
            {
                return this;
            }
            finally
            {
                // In the finally block, the holder is handed to
                // CompilationHelper.ShieldedDisposeForManagedFields as the method returns this for
                // chaining.
                CompilationHelper.ShieldedDisposeForManagedFields(CurrentImage);
            }
        }
        
        //explicit implementation, using the AppHost so that a dispose will work if the object is from a different AppHost
        void System.IDisposable.Dispose()
        {
            using(var frame = __GetAppHost__().MakeCurrentIfNone())
            {
                 Dispose_();
            }
        }
        
        #endregion
        
    }
}
