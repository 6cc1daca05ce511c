/*
 * Applies a caller-supplied OpenCV operation that reads two input arrays and writes one output
 * array, or passes the first input through unchanged. Update checks both images with IsDamon, ANDs
 * their validity flags with Apply, and only when all three hold lets the delegate write into the
 * Mat of a persistent Image helper, which it then wraps as the output CvImage. That helper is the
 * node's only field: __Create__ or __CreateDefault__ make it, every Update advances it, and
 * Dispose_ releases it. In an immutable context a changed helper yields a copy of the node instead
 * of a mutation.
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
    [ElementAttribute(TracingId = 40598u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "LaNcfFsW77sJrGZGf3ptiP", Name = "Filter (2->1)")]
    [Name("Filter (2->1)")]
    [Smell(SymbolSmell.Hidden)]
    public sealed class Filter__2MG1_LaTloByC49xNwFOKk4etzY : PatchedObject<Filter__2MG1_LaTloByC49xNwFOKk4etzY>, System.IDisposable  //Filter (2->1)
    {
        #region public interface for the compiled stuff
        //called once when the node is created, this is where you create objects with initial state
        [CreateNew]
        [ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "S2V7MbftDvrQMfVZox0mXe", Name = "Create")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public static Filter__2MG1_LaTloByC49xNwFOKk4etzY Create(NodeContext Node_Context)
        {
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "LaNcfFsW77sJrGZGf3ptiP");
            return new Filter__2MG1_LaTloByC49xNwFOKk4etzY(Node_Context, PatchedObject.NewIdentity()).__Create__(Node_Context);
        }
        
        [CreateDefault]
        [ElementAttribute(Name = "CreateDefault")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public static Filter__2MG1_LaTloByC49xNwFOKk4etzY CreateDefault()
        {
            if (__instanceBeingConstructed__ is object)
                return CompilationHelper.ReportRecursive(__instanceBeingConstructed__);

            try
            {
                var context = NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "LaNcfFsW77sJrGZGf3ptiP");
                return (__instanceBeingConstructed__ = new Filter__2MG1_LaTloByC49xNwFOKk4etzY(context, PatchedObject.NewIdentity())).__CreateDefault__();
            }
            finally
            {
                __instanceBeingConstructed__ = null;
            }
        }
        
        //called every frame
        [ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "RzdM0JHJDVfPVhc3rdxZWK", Name = "Update")]
        [ShowCategory(true)]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__2MG1_LaTloByC49xNwFOKk4etzY Update([SerializedDefaultValue("True", false)] bool Apply_In, Action<global::OpenCvSharp.InputArray, global::OpenCvSharp.InputArray, global::OpenCvSharp.OutputArray> Operation_In, global::VL.OpenCV.CvImage Input_In, global::VL.OpenCV.CvImage Input_2_In, out global::VL.OpenCV.CvImage Output_Out)
        {
            bool inputIsDamon;
            bool inputIsValid;
            // IsDamon yields two flags, and only the validity flag is used below.
            _VL_OpenCV_.OpenCV.Utils._Operations_.IsDamon(Input_In, out inputIsDamon, out inputIsValid);
            bool input2IsDamon;
            bool input2IsValid;
            _VL_OpenCV_.OpenCV.Utils._Operations_.IsDamon(Input_2_In, out input2IsDamon, out input2IsValid);
            bool apply;
            // Example: Apply true, first input valid, second invalid gives apply false after the
            // second AND, and the first input is returned unchanged.
            _CoreLibBasics_.Primitive.Boolean._Operations_.AND(Apply_In, inputIsValid, out apply);
            _CoreLibBasics_.Primitive.Boolean._Operations_.AND(apply, input2IsValid, out apply);
            var image = CurrentImage;
            global::OpenCvSharp.Mat mat;
            // Runs before the branch, so the helper is advanced on every call, even when the
            // operation is bypassed.
            image = image.Update(out mat);
            global::VL.OpenCV.CvImage output;
            if (apply)
            {
                // Converts the helper's Mat to an OutputArray so the operation writes straight
                // into it.
                var outputArray = (global::OpenCvSharp.OutputArray)mat;
                var inputArray = Input_In.GetInputArray();
                var inputArray2 = Input_2_In.GetInputArray();
                // The arguments go in the order first input, second input, output, which matters
                // for operations whose result depends on operand order.
                _CoreLibBasics_.Primitive.Delegates.Delegate__3_MG_0._Operations_.Invoke<global::OpenCvSharp.InputArray, global::OpenCvSharp.InputArray, global::OpenCvSharp.OutputArray>(Operation_In, inputArray, inputArray2, outputArray);
                // Wraps the Mat that the helper returned for this call.
                output = new global::VL.OpenCV.CvImage(mat);
            }
            else
            {
                // The bypass returns the first input as it is, even when that input is the invalid
                // one, and ignores the second.
                output = Input_In;
            }
            
            Output_Out = output;
            var t = this;
            // Callers must use the returned node, because in immutable mode a changed helper
            // exists only on the copy.
            if (__GetContext__().IsImmutable)
                t = !EqualityComparer<_VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl>.Default.Equals(image, CurrentImage) ? new Filter__2MG1_LaTloByC49xNwFOKk4etzY(this) { CurrentImage = image } : t;
            else
                CurrentImage = image;

            return t;
        }
        #endregion
        
        #region infrastructure used by the generated constructors
        
        /// <summary>
        /// Thread-static re-entrancy guard for CreateDefault.
        /// </summary>
        [ElementAttribute(IsAutoGenerated = true)]
        [System.ThreadStaticAttribute]
        public static Filter__2MG1_LaTloByC49xNwFOKk4etzY __instanceBeingConstructed__;
        
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__2MG1_LaTloByC49xNwFOKk4etzY __Create__(NodeContext Node_Context)
        {
            NodeContext context = Node_Context;
            // Throws before the stack runs out, guarding against deeply nested node creation.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            var image = CurrentImage;
            // Creates the helper under a sub-context keyed by the CurrentImage element's id,
            // replacing the value just read.
            image = _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl.Create(context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "IK64TzMDht5Xy6U4A7JhGM"));
            var result = this;
            CurrentImage = image;
            return result;
        }
        
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__2MG1_LaTloByC49xNwFOKk4etzY __CreateDefault__()
        {
            var result = this;
            // The default path builds the helper with its own CreateDefault, without a node
            // context.
            CurrentImage = _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl.CreateDefault();
            return result;
        }
        #endregion
        
        #region construction
        public Filter__2MG1_LaTloByC49xNwFOKk4etzY()
        {
            
        }
        
        public Filter__2MG1_LaTloByC49xNwFOKk4etzY(global::VL.Core.NodeContext context, uint identity)
            : base(context, identity)
        {
            
        }
        
        /// <summary>
        /// The copy shares the same Image helper reference.
        /// </summary>
        public Filter__2MG1_LaTloByC49xNwFOKk4etzY(Filter__2MG1_LaTloByC49xNwFOKk4etzY other)
            : base(other)
        {
            CurrentImage = other.CurrentImage;
        }
        
        #endregion
        
        #region object implementation
        protected override VL.Core.IVLObject __With__(IReadOnlyDictionary<string, object> values)
        {
            // Takes CurrentImage from values under its persistent key, and keeps the current
            // helper when the key is absent.
            return __WITH__(CompilationHelper.GetValueOrExisting(values, "__p_IK64TzMDht5Xy6U4A7JhGM", ref CurrentImage));
        }
        
        internal Filter__2MG1_LaTloByC49xNwFOKk4etzY __WITH__(_VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl currentImage)
        {
            var t = this;
            if (__GetContext__().IsImmutable)
                t = !EqualityComparer<_VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl>.Default.Equals(currentImage, this.CurrentImage) ? new Filter__2MG1_LaTloByC49xNwFOKk4etzY(this) { CurrentImage = currentImage } : t;
            else
                this.CurrentImage = currentImage;
            return t;
        }
        
        protected override object __ReadProperty__(string key)
        {
            // Only the helper is readable by key; every other key returns null.
            if (key == "__p_IK64TzMDht5Xy6U4A7JhGM") return this.CurrentImage;
            return null;
        }
        #endregion
        
        #region fields & properties
        [ElementAttribute(TracingId = 40632u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "IK64TzMDht5Xy6U4A7JhGM", Name = "Image", IsManaged = true, IsAutoGenerated = true)]
        public _VL_OpenCV_.OpenCV.Utils.Image_AK3NNsyYrtRMtVZGgcceBl CurrentImage;
        #endregion
        
        #region ports
        
        /// <summary>
        /// Returns this node; the finally block releases the helper after the return value is
        /// taken.
        /// </summary>
        [ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "J1tbdqyhqUqMdKu2q5RcGi", Name = "Dispose")]
        [ShowCategory(true)]
        [Name("Dispose")]
        [Smell(SymbolSmell.Internal | SymbolSmell.Hidden)]
        public Filter__2MG1_LaTloByC49xNwFOKk4etzY Dispose_()
        {
            try
            {
                return this;
            }
            finally
            {
                CompilationHelper.ShieldedDisposeForManagedFields(CurrentImage);
            }
        }
        
        //explicit implementation, using the AppHost so that a dispose will work if the object is from a different AppHost
        void System.IDisposable.Dispose()
        {
            // Makes the node's app host current if none is, so the release runs under the host the
            // node was created in.
            using(var frame = __GetAppHost__().MakeCurrentIfNone())
            {
                 Dispose_();
            }
        }
        
        #endregion
        
    }
}
