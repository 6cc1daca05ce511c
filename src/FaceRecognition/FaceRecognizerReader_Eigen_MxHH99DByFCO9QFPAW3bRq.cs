/*
 * Wraps one FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 instance as a node whose default
 * recognizer is an EigenFaceRecognizer built with zero components and a threshold of
 * double.MaxValue. Create or CreateDefault builds the node and fills its single field. Each Update
 * call then forwards the file name and read flag to that template's Update, passes the template's
 * FaceRecognizer output straight through, and keeps the template it returns. In an immutable
 * context a changed template yields a new node copy and leaves this one untouched; a mutable
 * context overwrites the field in place. Dispose releases the field.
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
    /// All of this node's state lives in __p_ARGkGRDxxnGL9TqlrYKUhx, so the copy constructor,
    /// __WITH__, __With__, __ReadProperty__ and Dispose each deal only with that one field.
    /// </summary>
    [Serializable]
    [VL.AppServices.CompilerServices.ElementAttribute(TracingId = 24799u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "MxMO89NLmREQ4DTXPW9fAt", Name = "FaceRecognizerReader (Eigen)")]
    [VL.Core.CompilerServices.NameAttribute("FaceRecognizerReader (Eigen)")]
    [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
    public sealed class FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq: PatchedObject<FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq>, IDisposable
    {
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "QNMY8YuMJfeOKTGX8pJx6G", Name = "Update")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq Update(
            string File_Name_In,
            bool Read_In,
            out global::OpenCvSharp.Face.FaceRecognizer Output_Out)
        {
            var __p_ARGkGRDxxnGL9TqlrYKUhx_out_ = __p_ARGkGRDxxnGL9TqlrYKUhx;
            // The template's Update alone sets Output_Out; this method never touches the output
            // and only decides what to do with the template value that comes back.
            var __p_ARGkGRDxxnGL9TqlrYKUhx_out__out_ = __p_ARGkGRDxxnGL9TqlrYKUhx_out_.Update(File_Name_In, Read_In, out Output_Out);
            // In an immutable context the node behaves as a value. If the returned template equals
            // the stored one under default equality for its type, this same node is returned.
            // Otherwise a copy made by the copy constructor receives the new template, and the
            // caller's node stays unchanged.
            if (__GetContext__().IsImmutable)
                return System.Collections.Generic.EqualityComparer<FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6>.Default.Equals(__p_ARGkGRDxxnGL9TqlrYKUhx_out__out_, __p_ARGkGRDxxnGL9TqlrYKUhx) ? this : new FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq(this) { __p_ARGkGRDxxnGL9TqlrYKUhx = __p_ARGkGRDxxnGL9TqlrYKUhx_out__out_ };
            else
            {
                // In a mutable context the returned template replaces the field and the same node
                // is returned, so callers can keep their reference.
                __p_ARGkGRDxxnGL9TqlrYKUhx = __p_ARGkGRDxxnGL9TqlrYKUhx_out__out_;
                return this;
            }
        }

        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq __Create__(VL.Core.NodeContext Node_Context)
        {
            var __VL_Node_Context = Node_Context;
            // Throws InsufficientExecutionStackException before any state is built if the stack is
            // close to exhaustion, for example under deeply nested node creation.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            // State variables
            var __p_ARGkGRDxxnGL9TqlrYKUhx_2_ = __p_ARGkGRDxxnGL9TqlrYKUhx;
            {
                // The sub-context id equals the PersistentId on the field's attribute, which ties
                // the inner template to this field's place in the document.
                var __VL_Node_Context_5_ = __VL_Node_Context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "ARPmKYQmphLG2ZwceLHNur");
                // The host that is current now is captured, so the factory below can make that
                // host current whenever it runs on a thread that has none.
                var _context = VL.Core.AppHost.Current;
                var createDefault = new System.Func<global::OpenCvSharp.Face.EigenFaceRecognizer>(() =>
                {
                    using (var c = _context.MakeCurrentIfNone())
                    {
                        // These two literals are the only configuration of the default recognizer,
                        // so changing them changes what every node built through Create starts
                        // with.
                        var components_in = 0;
                        var threshold_in = double.MaxValue;
                        return global::OpenCvSharp.Face.EigenFaceRecognizer.Create(components_in, threshold_in);
                    }
                });
                // The factory is only handed to the template here; nothing in this method invokes
                // it.
                __p_ARGkGRDxxnGL9TqlrYKUhx_2_ = FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6.Create(__VL_Node_Context_5_, createDefault);
            }
            var __VL_Node_Instance_2_ = this;
            // Create's result is this very object, filled in place and returned.
            __VL_Node_Instance_2_.__p_ARGkGRDxxnGL9TqlrYKUhx = __p_ARGkGRDxxnGL9TqlrYKUhx_2_;
            return __VL_Node_Instance_2_;
        }
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq __CreateDefault__()
        {
            var __VL_Node_Instance_0_ = this;
            // Unlike __Create__, no node context or factory is passed; the template comes from its
            // own CreateDefault.
            __VL_Node_Instance_0_.__p_ARGkGRDxxnGL9TqlrYKUhx = FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6.CreateDefault();
            return this;
        }
        public void Dispose()
        {
            try
            {
                
            }
            finally
            {
                // Because the field is disposed in finally, it is released even if code in the try
                // block throws.
                VL.AppServices.CompilationHelper.ShieldedDisposeForManagedFields(__p_ARGkGRDxxnGL9TqlrYKUhx);
            }
        }
        /// <summary>
        /// Disposal through IDisposable first makes this node's app host current when the thread
        /// has none, then runs the public Dispose.
        /// </summary>
        void IDisposable.Dispose() { using (__GetAppHost__().MakeCurrentIfNone()) Dispose(); }

        [VL.AppServices.CompilerServices.ElementAttribute(IsAutoGenerated = true)]
        [ThreadStatic] public static FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq __instanceBeingConstructed__;
        [VL.Core.CompilerServices.CreateNewAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "TDrnchXguPdMRgCNlWzlp5", Name = "Create")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq Create(VL.Core.NodeContext Node_Context)
        {
            // The definition id is attached to the context before the instance exists, so the
            // instance and every sub-context made in __Create__ carry it.
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "MxMO89NLmREQ4DTXPW9fAt");
            var Node_Instance = new FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq(Node_Context, NewIdentity());
            return Node_Instance.__Create__(Node_Context);
        }

        [VL.Core.CompilerServices.CreateDefaultAttribute]
        [VL.AppServices.CompilerServices.ElementAttribute(Name = "CreateDefault")]
        [VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [VL.Core.CompilerServices.SmellAttribute((VL.Core.SymbolSmell)8)]
        public static FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq CreateDefault()
        {
            // A non-null marker means CreateDefault was re-entered on this thread while an
            // instance was still being built, and the recursion is reported instead of building
            // again.
            if (__instanceBeingConstructed__ is not null)
                return VL.AppServices.CompilationHelper.ReportRecursive(__instanceBeingConstructed__);
            try
            {
                var instance = new FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq(VL.Core.NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "MxMO89NLmREQ4DTXPW9fAt"), NewIdentity());
                return (__instanceBeingConstructed__ = instance).__CreateDefault__();
            }
            finally
            {
                // Cleared in finally so that a throw inside __CreateDefault__ cannot leave the
                // marker set and make the next call on this thread look recursive.
                __instanceBeingConstructed__ = null;
            }
        }

        public FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq() : base() { }
        public FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq(VL.Core.NodeContext context, uint identity) : base(context, identity) { }
        /// <summary>
        /// Copies the field from other; Update and __WITH__ use this to produce the changed node in
        /// immutable contexts.
        /// </summary>
        public FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq(FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq other) : base(other) {
            __p_ARGkGRDxxnGL9TqlrYKUhx = other.__p_ARGkGRDxxnGL9TqlrYKUhx;
        }
        protected override VL.Core.IVLObject __With__(System.Collections.Generic.IReadOnlyDictionary<string, object> values)
        {
            // The dictionary key is the field's PersistentId with a __p_ prefix, not the C# field
            // name. GetValueOrExisting receives the current field by ref as the value to keep when
            // the key is absent.
            return __WITH__(
                VL.AppServices.CompilationHelper.GetValueOrExisting(values, "__p_ARPmKYQmphLG2ZwceLHNur", ref __p_ARGkGRDxxnGL9TqlrYKUhx)
            );
        }
        internal FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq __WITH__(FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 __p_ARGkGRDxxnGL9TqlrYKUhx)
        {
            // Same rule as Update: an equal value returns this node, a different one returns a
            // copy, and only a mutable context writes the field in place.
            if (__GetContext__().IsImmutable)
                return System.Collections.Generic.EqualityComparer<FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6>.Default.Equals(__p_ARGkGRDxxnGL9TqlrYKUhx, this.__p_ARGkGRDxxnGL9TqlrYKUhx) ? this : new FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq(this)
                    {
                        __p_ARGkGRDxxnGL9TqlrYKUhx = __p_ARGkGRDxxnGL9TqlrYKUhx,
                    };
            this.__p_ARGkGRDxxnGL9TqlrYKUhx = __p_ARGkGRDxxnGL9TqlrYKUhx;
            return this;
        }
        
        protected override object __ReadProperty__(string key)
        {
            switch (key)
            {
                case "__p_ARPmKYQmphLG2ZwceLHNur" : return __p_ARGkGRDxxnGL9TqlrYKUhx;
            }
            // Any key other than the PersistentId-based one, including the field's own C# name,
            // reads as null.
            return null;
        }

        
        [VL.AppServices.CompilerServices.ElementAttribute(TracingId = 24802u, DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "ARPmKYQmphLG2ZwceLHNur", Name = "FaceRecognizerTemplate", IsManaged = true, IsAutoGenerated = true)]
        public FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 __p_ARGkGRDxxnGL9TqlrYKUhx;
    }
}
