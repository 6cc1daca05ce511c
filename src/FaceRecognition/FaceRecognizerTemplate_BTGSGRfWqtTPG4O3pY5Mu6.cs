/*
 * Loads a face recognizer from a model file on request and keeps the last one loaded. A factory
 * delegate given to Create makes each new recognizer. On a load, Update disposes the previous
 * recognizer, makes a fresh one and reads the file into it; otherwise it outputs whatever it
 * holds, which is null until the first load.
 */
using System;
using OpenCvSharp.Face;
using VL.AppServices;
using VL.AppServices.CompilerServices;
using VL.Core;
using VL.Core.CompilerServices;

namespace _VL_OpenCV_.OpenCV.FaceRecognition
{
    /// <summary>
    /// What the readers share: whenever Read is set, makes a recognizer with the reader's factory and loads the model file
    /// into it. Until then its output is no recognizer.
    /// </summary>
    [Serializable]
    [Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "BTBJUMrPrjREK2I1tI0Bz5", Name = "FaceRecognizerTemplate")]
    [Name("FaceRecognizerTemplate")]
    [Smell((SymbolSmell)8)]
    public sealed class FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 : PatchedObject<FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6>, IDisposable
    {
        /// <summary>
        /// Null when the instance is made with CreateDefault, in which case Update never loads
        /// anything.
        /// </summary>
        Func<FaceRecognizer> Factory;
        FaceRecognizer Recognizer;

        public static FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 Create(NodeContext Node_Context, Func<FaceRecognizer> Create_Recognizer_In)
        {
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "BTBJUMrPrjREK2I1tI0Bz5");
            return new FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6(Node_Context, NewIdentity()) { Factory = Create_Recognizer_In };
        }

        public static FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 CreateDefault()
            => new FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6(NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "BTBJUMrPrjREK2I1tI0Bz5"), NewIdentity());

        public FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6 Update(string File_Name_In, bool Read_In, out FaceRecognizer Output_Out)
        {
            // Read is checked on every call rather than on its change, so holding it true reloads
            // the file each frame; a missing file keeps the current recognizer.
            if (Read_In && Factory != null && System.IO.File.Exists(File_Name_In))
            {
                // A recognizer handed out earlier is disposed here, so consumers must not keep it
                // past the next load.
                Recognizer?.Dispose();
                Recognizer = Factory();
                Recognizer.Read(File_Name_In);
            }
            Output_Out = Recognizer;
            return this;
        }

        public void Dispose() => Recognizer?.Dispose();

        public FaceRecognizerTemplate_BTGSGRfWqtTPG4O3pY5Mu6(NodeContext context, uint identity) : base(context, identity)
        {
        }
    }
}
