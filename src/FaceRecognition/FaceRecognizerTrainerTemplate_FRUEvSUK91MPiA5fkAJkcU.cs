/*
 * Trains a face recognizer on request and keeps the last one trained. A factory delegate given to
 * Create makes each new recognizer. When Train is set, Update disposes the previous recognizer,
 * makes a fresh one and trains it on the images' Mats with the labels; otherwise it outputs
 * whatever it holds. Is Trained reports only that a recognizer exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenCvSharp.Face;
using VL.AppServices;
using VL.AppServices.CompilerServices;
using VL.Core;
using VL.Core.CompilerServices;

namespace _VL_OpenCV_.OpenCV.FaceRecognition
{
    /// <summary>
    /// What the trainers share: makes a recognizer with the trainer's factory, and trains it on the images and their labels
    /// whenever Train is set. Until then its output is no recognizer.
    /// </summary>
    [Serializable]
    [Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "FRZQsIGA59VSdP7zmOPliX", Name = "FaceRecognizerTrainerTemplate")]
    [Name("FaceRecognizerTrainerTemplate")]
    [Smell((SymbolSmell)8)]
    public sealed class FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU : PatchedObject<FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU>, IDisposable
    {
        /// <summary>
        /// Null when the instance is made with CreateDefault, in which case Train has no effect and
        /// the output stays null.
        /// </summary>
        Func<FaceRecognizer> Factory;
        FaceRecognizer Recognizer;

        public static FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU Create(NodeContext Node_Context, Func<FaceRecognizer> Create_Recognizer_In)
        {
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "FRZQsIGA59VSdP7zmOPliX");
            return new FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU(Node_Context, NewIdentity()) { Factory = Create_Recognizer_In };
        }

        public static FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU CreateDefault()
            => new FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU(NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "FRZQsIGA59VSdP7zmOPliX"), NewIdentity());

        public FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU Update(IEnumerable<global::VL.OpenCV.CvImage> Training_Images_In, IEnumerable<int> Training_Labels_In, bool Train_In, out FaceRecognizer FaceRecognizer_Out, out bool Is_Trained_Out)
        {
            // Train is checked on every call, so holding it true retrains from scratch each frame.
            if (Train_In && Factory != null)
            {
                Recognizer?.Dispose();
                Recognizer = Factory();
                // Images and labels pair by position, so the first label belongs to the first
                // image. The image sequence is enumerated only here, when training runs.
                Recognizer.Train(Training_Images_In.Select(image => image.Mat), Training_Labels_In);
            }
            FaceRecognizer_Out = Recognizer;
            Is_Trained_Out = Recognizer != null;
            return this;
        }

        public void Dispose() => Recognizer?.Dispose();

        public FaceRecognizerTrainerTemplate_FRUEvSUK91MPiA5fkAJkcU(NodeContext context, uint identity) : base(context, identity)
        {
        }
    }
}
