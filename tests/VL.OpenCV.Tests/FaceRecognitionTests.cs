/*
 * Trains LBPH, Eigen and Fisher recognizers through their trainer nodes on six synthetic 32 by 32
 * images. It then checks predictions, a write and read round trip, the threshold and label-info
 * nodes, and an update that finishes asynchronously. Every node runs through Create with a context
 * and Update with an enable flag; with the flag false the tests expect null, false, -1 or 0 back
 * instead of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenCvSharp;
using OpenCvSharp.Face;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.FaceRecognition;

namespace VL.OpenCV.Tests
{
    public class FaceRecognitionTests
    {
        // Two classes of "faces": label 0 is bright in its upper half, label 1 in its left half; each sample is shifted,
        // and new samples lie between the trained shifts.
        static CvImage Face(int label, int shift)
        {
            var mat = new Mat(32, 32, OpenCvSharp.MatType.CV_8UC1, Scalar.Black);
            // Label 0 gets a 28 by 14 band starting at row shift, and label 1 a 14 by 28 band
            // starting at column shift.
            mat.Rectangle(label == 0 ? new Rect(2, shift, 28, 14) : new Rect(shift, 2, 14, 28), Scalar.White, -1);
            return new CvImage(mat);
        }

        /// <summary>
        /// i = 0..5 gives labels 0, 1, 0, 1, 0, 1 with shifts 0, 0, 2, 2, 4, 4, so each class is
        /// trained at shifts 0, 2 and 4 and tested at 1 and 3.
        /// </summary>
        static readonly CvImage[] Images = Enumerable.Range(0, 6).Select(i => Face(i % 2, i / 2 * 2)).ToArray();
        static readonly int[] Labels = Enumerable.Range(0, 6).Select(i => i % 2).ToArray();

        static FaceRecognizer Train(string kind)
        {
            FaceRecognizer recognizer; bool trained;
            // Each trainer works at once because the enable flag is true; the recognizer and the
            // trained flag come back through the out parameters.
            switch (kind)
            {
                case "LBPH": FaceRecognizerTrainer_LBPH_AOA5HMU0uuPNXcukHh5eFc.Create(Host.Context(), 1, 8, 8, 8, float.MaxValue).Update(Images, Labels, true, out recognizer, out trained); break;
                case "Eigen": FaceRecognizerTrainer_Eigen_UlSzbeE9H7DNLJzVlUcGo9.Create(Host.Context(), 80, float.MaxValue).Update(Images, Labels, true, out recognizer, out trained); break;
                default: FaceRecognizerTrainer_Fisher_QhXXuNrw5onPJhKygBdZ0Z.Create(Host.Context(), 0, float.MaxValue).Update(Images, Labels, true, out recognizer, out trained); break;
            }
            Assert.True(trained);
            return recognizer;
        }

        static int Predict(FaceRecognizer recognizer, CvImage image)
        {
            // A new predictor node per call; the second output is dropped.
            FaceRecognizerPredictor_AnIUAJg4iGzOfXNvKkSDpn.Create(Host.Context()).Update(recognizer, image, true, out var label, out _);
            return label;
        }

        static FaceRecognizer Read(string kind, string file, bool read = true)
        {
            FaceRecognizer recognizer;
            switch (kind)
            {
                case "LBPH": FaceRecognizerReader_LBPH_TEa5AH7PPVfNYJc5krHrQx.Create(Host.Context()).Update(file, read, out recognizer); break;
                case "Eigen": FaceRecognizerReader_Eigen_MxHH99DByFCO9QFPAW3bRq.Create(Host.Context()).Update(file, read, out recognizer); break;
                default: FaceRecognizerReader_Fisher_FKD1WCyr3UIPJuNagqmyLN.Create(Host.Context()).Update(file, read, out recognizer); break;
            }
            return recognizer;
        }

        [Theory]
        [InlineData("LBPH")]
        [InlineData("Eigen")]
        [InlineData("Fisher")]
        public void TrainedRecognizerPredictsNewSamplesAndSurvivesWriteAndRead(string kind)
        {
            var recognizer = Train(kind);
            Assert.Equal(0, Predict(recognizer, Face(0, 1)));
            Assert.Equal(1, Predict(recognizer, Face(1, 1)));

            var file = Host.TempFile(".yml");
            // Writes the model to a fresh .yml file and reads it back with the reader of the same
            // kind; the result is a new object that must still classify the shift 3 samples.
            FaceRecognizerWriter_Ubis9HOg2ZeLoHXYJQNLj7.Create(Host.Context()).Update(recognizer, file, true);
            var read = Read(kind, file);
            Assert.NotSame(recognizer, read);
            Assert.Equal(1, Predict(read, Face(1, 3)));
            Assert.Equal(0, Predict(read, Face(0, 3)));
        }

        [Fact]
        public void NothingIsTrainedOrReadUntilAskedFor()
        {
            // With enable false nothing is trained: no recognizer, and trained is false.
            FaceRecognizerTrainer_LBPH_AOA5HMU0uuPNXcukHh5eFc.Create(Host.Context(), 1, 8, 8, 8, float.MaxValue).Update(Images, Labels, false, out var recognizer, out var trained);
            Assert.Null(recognizer);
            Assert.False(trained);
            // Reading a temp file that nothing was written to returns null.
            Assert.Null(Read("LBPH", Host.TempFile(".yml")));

            // A disabled predictor returns label -1 and confidence 0.
            FaceRecognizerPredictor_AnIUAJg4iGzOfXNvKkSDpn.Create(Host.Context()).Update(Train("LBPH"), Face(1, 1), false, out var label, out var confidence);
            Assert.Equal(-1, label);
            Assert.Equal(0f, confidence);
        }

        [Fact]
        public void ThresholdAndLabelInfoAreSetAndReadThroughTheRecognizer()
        {
            var recognizer = Train("LBPH");
            SetThreshold_CsEGghy0rNaQROoVrRzozU.Create(Host.Context()).Update(recognizer, 42.5f);
            GetThreshold_I575bcLfWjFNW2EsoHzVne.Create(Host.Context()).Update(recognizer, out var threshold);
            Assert.Equal(42.5f, threshold);
            // 42.5 is exact in both float and double, so the node's float and the recognizer's own
            // double compare equal.
            Assert.Equal(42.5, recognizer.GetThreshold());

            SetLabelInfo_DCrSZrKldvgLHd7rQdp2kX.Create(Host.Context()).Update(recognizer, 1, "vertical");
            GetLabelInfo_OQbnRTfJaP0OJH7Z68CNmb.Create(Host.Context()).Update(recognizer, 1, out var info);
            Assert.Equal("vertical", info);

            // A null recognizer yields a threshold of 0.
            GetThreshold_I575bcLfWjFNW2EsoHzVne.Create(Host.Context()).Update(null, out var none);
            Assert.Equal(0f, none);
        }

        [Fact]
        public void UpdateTeachesATrainedRecognizerANewClassOnAWorkerTask()
        {
            var recognizer = Train("LBPH");
            var update = FaceRecognizerUpdate_VIRdyJ8oaziOo4i0BB7r8H.Create(Host.Context());
            // FlipMode.X flips the rows, turning label 0's upper-half bands into lower-half bands
            // for the new label 2.
            var newClass = new[] { Face(0, 0), Face(0, 2) }.Select(f => new CvImage(f.Mat.Flip(FlipMode.X))).ToArray(); // bright in the lower half
            // Enable false starts nothing: output null, updated false.
            update.Update(recognizer, newClass, new[] { 2, 2 }, false, out var output, out var updated);
            Assert.Null(output);
            Assert.False(updated);

            // The enabled call only starts the work; the loop polls with the flag false every 10
            // ms for up to 10 seconds until updated turns true.
            update.Update(recognizer, newClass, new[] { 2, 2 }, true, out output, out updated);
            var deadline = DateTime.Now.AddSeconds(10);
            while (!updated && DateTime.Now < deadline)
            {
                System.Threading.Thread.Sleep(10);
                update.Update(recognizer, newClass, new[] { 2, 2 }, false, out output, out updated);
            }
            Assert.True(updated);
            // The update changes the trained recognizer in place and returns that same object.
            Assert.Same(recognizer, output);
            // The new class is recognized, and the old label 1 still is.
            Assert.Equal(2, Predict(output, new CvImage(Face(0, 1).Mat.Flip(FlipMode.X))));
            Assert.Equal(1, Predict(output, Face(1, 1)));
            update.Dispose();
        }
    }
}
