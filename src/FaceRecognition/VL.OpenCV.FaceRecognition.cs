/*
 * Builds a node around one FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 instance whose default
 * recognizer is an LBPHFaceRecognizer with radius 1, 8 neighbors, an 8 by 8 grid and a threshold
 * of double.MaxValue. Create or CreateDefault sets up the node's only field. After that, every
 * Update hands the file name and read flag to the template's Update, returns the template's
 * FaceRecognizer output unchanged, and stores whatever template comes back. Immutable contexts get
 * a fresh node copy whenever that template differs, while mutable contexts overwrite the field.
 * Dispose frees the field.
 */
#pragma warning disable 0649
using System;
using System.Reactive.Linq;
using VL.Core;
using VL.Core.CompilerServices;
using VL.Lib.Basics.Resources;
using OpenCvSharp.Face;
using VL.Lib.Collections;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Collections.Immutable;

namespace _VL_OpenCV_.OpenCV.FaceRecognition
{
    /// <summary>
    /// The node holds exactly one field, __p_RuzxPsGgnSoPTr5wuMukYI, and every member below that
    /// copies, replaces, reads or disposes state acts on that field alone.
    /// </summary>
    [Serializable]
    [VL.AppServices.CompilerServices.ElementAttribute(TracingId = 24761u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "TEd0FK6UKWlKFQw5ndAlOk", Name = "FaceRecognizerReader (LBPH)")]
    [VL.Core.CompilerServices.NameAttribute("FaceRecognizerReader (LBPH)")]
    [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
    public sealed class FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx: PatchedObject<FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx>, IDisposable
    {
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "BByrKffcPgdLtMV1SDo50e", Name = "Update")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx Update(
            string File_Name_In,
            bool Read_In,
            out global::OpenCvSharp.Face.FaceRecognizer Output_Out)
        {
            var __p_RuzxPsGgnSoPTr5wuMukYI_out_ = __p_RuzxPsGgnSoPTr5wuMukYI;
            // Output_Out is set entirely by the template's Update; this method only chooses how to
            // keep the template value that call returns.
            var __p_RuzxPsGgnSoPTr5wuMukYI_out__out_ = __p_RuzxPsGgnSoPTr5wuMukYI_out_.Update(File_Name_In, Read_In, out Output_Out);
            // Immutable context: when the returned template equals the stored one by default
            // equality, the node returns itself; when it differs, a copy made by the copy
            // constructor takes the new template, and the original node is left as it was.
            if (__GetContext__().IsImmutable)
                return System.Collections.Generic.EqualityComparer<FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6>.Default.Equals(__p_RuzxPsGgnSoPTr5wuMukYI_out__out_, __p_RuzxPsGgnSoPTr5wuMukYI) ? this : new FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx(this) { __p_RuzxPsGgnSoPTr5wuMukYI = __p_RuzxPsGgnSoPTr5wuMukYI_out__out_ };
            else
            {
                // Mutable context: the field takes the returned template and the same node is
                // returned, so existing references see the change.
                __p_RuzxPsGgnSoPTr5wuMukYI = __p_RuzxPsGgnSoPTr5wuMukYI_out__out_;
                return this;
            }
        }

        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx __Create__(VL.Core.NodeContext Node_Context)
        {
            var __VL_Node_Context = Node_Context;
            // Throws InsufficientExecutionStackException here if too little stack remains, before
            // the template or any sub-context is created.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            // State variables
            var __p_RuzxPsGgnSoPTr5wuMukYI_2_ = __p_RuzxPsGgnSoPTr5wuMukYI;
            {
                // The sub-context id matches the field's PersistentId, which links the inner
                // template to this field.
                var __VL_Node_Context_5_ = __VL_Node_Context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "RukgIdEeeUjLAz9vbNfvIF");
                // Captured now so that the factory, run later from any thread, can make this host
                // current when that thread has none.
                var _context = VL.Core.AppHost.Current;
                var createDefault = new System.Func<global::OpenCvSharp.Face.LBPHFaceRecognizer>(() =>
                {
                    using (var c = _context.MakeCurrentIfNone())
                    {
                        // These five literals are the default recognizer's whole configuration;
                        // editing them changes the starting recognizer of every node made through
                        // Create.
                        var radius_in = 1;
                        var neighbors_in = 8;
                        var grid_x_in = 8;
                        var grid_y_in = 8;
                        var threshold_in = double.MaxValue;
                        return global::OpenCvSharp.Face.LBPHFaceRecognizer.Create(radius_in, neighbors_in, grid_x_in, grid_y_in, threshold_in);
                    }
                });
                // Only passes the factory to the template; nothing here calls it.
                __p_RuzxPsGgnSoPTr5wuMukYI_2_ = FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6.Create(__VL_Node_Context_5_, createDefault);
            }
            var __VL_Node_Instance_2_ = this;
            // The object Create made is filled here and returned as Create's result.
            __VL_Node_Instance_2_.__p_RuzxPsGgnSoPTr5wuMukYI = __p_RuzxPsGgnSoPTr5wuMukYI_2_;
            return __VL_Node_Instance_2_;
        }
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx __CreateDefault__()
        {
            var __VL_Node_Instance_0_ = this;
            // No context or factory is passed on this path; the template is produced by its own
            // CreateDefault.
            __VL_Node_Instance_0_.__p_RuzxPsGgnSoPTr5wuMukYI = FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6.CreateDefault();
            return this;
        }
        public void Dispose()
        {
            try
            {
                
            }
            finally
            {
                // Disposing in finally releases the field even if code in the try block throws.
                VL.AppServices.CompilationHelper.ShieldedDisposeForManagedFields(__p_RuzxPsGgnSoPTr5wuMukYI);
            }
        }
        /// <summary>
        /// When disposed through IDisposable, the node makes its app host current if the thread has
        /// none, then calls the public Dispose.
        /// </summary>
        void IDisposable.Dispose() { using (__GetAppHost__().MakeCurrentIfNone()) Dispose(); }

        [VL.AppServices.CompilerServices.ElementAttribute(IsAutoGenerated = true)]
        [ThreadStatic] public static FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx __instanceBeingConstructed__;
        [VL.Core.CompilerServices.CreateNewAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "EP1AGezpr9xPdrOQW6ZNhR", Name = "Create")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx Create(VL.Core.NodeContext Node_Context)
        {
            // Attaching the definition id first means the new instance and the sub-contexts made
            // in __Create__ all carry it.
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "TEd0FK6UKWlKFQw5ndAlOk");
            var Node_Instance = new FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx(Node_Context, NewIdentity());
            return Node_Instance.__Create__(Node_Context);
        }

        [VL.Core.CompilerServices.CreateDefaultAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(Name = "CreateDefault")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx CreateDefault()
        {
            // A marker that is still set means this thread re-entered CreateDefault before
            // finishing an instance, so the recursion is reported rather than starting a second
            // build.
            if (__instanceBeingConstructed__ is not null)
                return VL.AppServices.CompilationHelper.ReportRecursive(__instanceBeingConstructed__);
            try
            {
                var instance = new FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx(VL.Core.NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "TEd0FK6UKWlKFQw5ndAlOk"), NewIdentity());
                return (__instanceBeingConstructed__ = instance).__CreateDefault__();
            }
            finally
            {
                // Reset in finally so that an exception from __CreateDefault__ does not leave a
                // stale marker that would flag the next call as recursive.
                __instanceBeingConstructed__ = null;
            }
        }

        public FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx() : base() { }
        public FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx(VL.Core.NodeContext context, uint identity) : base(context, identity) { }
        /// <summary>
        /// Takes over other's field value; Update and __WITH__ rely on this to produce a changed
        /// copy in immutable contexts.
        /// </summary>
        public FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx(FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx other) : base(other) {
            __p_RuzxPsGgnSoPTr5wuMukYI = other.__p_RuzxPsGgnSoPTr5wuMukYI;
        }
        protected override VL.Core.IVLObject __With__(System.Collections.Generic.IReadOnlyDictionary<string, object> values)
        {
            // Looks the value up under the PersistentId-based key, not the field name, with the
            // current field passed by ref as the value to keep when the key is missing.
            return __WITH__(
                VL.AppServices.CompilationHelper.GetValueOrExisting(values, "__p_RukgIdEeeUjLAz9vbNfvIF", ref __p_RuzxPsGgnSoPTr5wuMukYI)
            );
        }
        internal FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx __WITH__(FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 __p_RuzxPsGgnSoPTr5wuMukYI)
        {
            // Mirrors Update: equal value returns this node, a different value returns a copy, and
            // in-place writing happens only in a mutable context.
            if (__GetContext__().IsImmutable)
                return System.Collections.Generic.EqualityComparer<FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6>.Default.Equals(__p_RuzxPsGgnSoPTr5wuMukYI, this.__p_RuzxPsGgnSoPTr5wuMukYI) ? this : new FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx(this)
                    {
                        __p_RuzxPsGgnSoPTr5wuMukYI = __p_RuzxPsGgnSoPTr5wuMukYI,
                    };
            this.__p_RuzxPsGgnSoPTr5wuMukYI = __p_RuzxPsGgnSoPTr5wuMukYI;
            return this;
        }
        
        protected override object __ReadProperty__(string key)
        {
            switch (key)
            {
                case "__p_RukgIdEeeUjLAz9vbNfvIF" : return __p_RuzxPsGgnSoPTr5wuMukYI;
            }
            // Every key except the PersistentId-based one, including the field's C# name, returns
            // null.
            return null;
        }

        
        [VL.AppServices.CompilerServices.ElementAttribute(TracingId = 24764u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "RukgIdEeeUjLAz9vbNfvIF", Name = "FaceRecognizerTemplate", IsManaged = true, IsAutoGenerated = true)]
        public FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 __p_RuzxPsGgnSoPTr5wuMukYI;
    }
}
