using System;
using System.IO;
using System.Linq;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.Lib.Collections;
using Xunit;
using _VL_OpenCV_.OpenCV.Detection;

namespace VL.OpenCV.Tests
{
    /// <summary>
    /// The published YOLO weights cannot be had here, so each test writes a tiny Darknet model of its own: a 32x32 input,
    /// a 16x16 max pool (a 2x2 grid), then per head a 1x1 convolution and a yolo layer with two classes ("cat", "dog").
    /// The objectness of a cell is sigmoid(4 (r + g + b) - 2) of its pixels (0..1); the class scores come from biases.
    /// </summary>
    public class YoloTests
    {
        const string Head = "[convolutional]\nfilters=7\nsize=1\nstride=1\npad=0\nactivation=linear\n\n[yolo]\nmask={0}\nanchors=32,32, 16,16\nclasses=2\nnum=2\n\n";

        /// <summary>Writes the model (one head per entry: its winning class) and the labels; returns cfg, weights and labels paths.</summary>
        static (string cfg, string weights, string labels) Model(params int[] headClasses)
        {
            var dir = Host.TempFile("");
            Directory.CreateDirectory(dir);
            var cfg = "[net]\nwidth=32\nheight=32\nchannels=3\n\n[maxpool]\nsize=16\nstride=16\npadding=0\n\n"
                + string.Join("[route]\nlayers=-3\n\n", headClasses.Select((_, i) => string.Format(Head, i)));
            using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "m.weights"))))
            {
                w.Write(0); w.Write(2); w.Write(0); w.Write(0L);
                foreach (var cls in headClasses)
                {
                    foreach (var b in new float[] { 0, 0, 0, 0, -2, cls == 0 ? 10 : -10, cls == 1 ? 10 : -10 }) w.Write(b);
                    for (int f = 0; f < 7; f++)
                        for (int c = 0; c < 3; c++) w.Write(f == 4 ? 4f : 0f);
                }
            }
            File.WriteAllText(Path.Combine(dir, "m.cfg"), cfg);
            File.WriteAllText(Path.Combine(dir, "labels.txt"), "cat\ndog\n");
            return (Path.Combine(dir, "m.cfg"), Path.Combine(dir, "m.weights"), Path.Combine(dir, "labels.txt"));
        }

        /// <summary>A 64x64 gray image whose quadrants have the levels top left, top right, bottom left, bottom right.</summary>
        static CvImage Quadrants(double tl, double tr, double bl, double br)
        {
            var mat = new Mat(64, 64, OpenCvSharp.MatType.CV_8UC3);
            mat[new Rect(0, 0, 32, 32)].SetTo(Scalar.All(tl));
            mat[new Rect(32, 0, 32, 32)].SetTo(Scalar.All(tr));
            mat[new Rect(0, 32, 32, 32)].SetTo(Scalar.All(bl));
            mat[new Rect(32, 32, 32, 32)].SetTo(Scalar.All(br));
            return new CvImage(mat);
        }

        static float Objectness(double level) => (float)(1 / (1 + Math.Exp(-(4 * 3 * level / 255 - 2))));

        [Fact]
        public void YOLODetectorFindsOneObjectPerCellWithBoxLabelAndConfidenceFromTheNetwork()
        {
            var (cfg, weights, labels) = Model(0);
            var node = YOLODetector_OdfWQHnwVowNclIuOHRlPk.Create(Host.Context());
            // The bottom right cell is dark: objectness sigmoid(-2) = 0.12, under the threshold.
            node.Update(Quadrants(255, 128, 128, 0), cfg, weights, labels, false, false, 0.5f, true,
                out var descriptors, out var rectangles, out var classLabels, out var confidences);

            Assert.Single(descriptors);
            Assert.Equal(new[] { "cat", "cat", "cat" }, classLabels[0]);
            // Anchor 32x32 of the 32x32 input: each box is as large as the image, centred on its cell.
            Assert.Equal(new[] { new RectangleF(-16, -16, 64, 64), new RectangleF(16, -16, 64, 64), new RectangleF(-16, 16, 64, 64) }, rectangles[0]);
            Assert.Equal(Objectness(255), confidences[0][0], 3);
            Assert.Equal(Objectness(128), confidences[0][1], 3);

            // The next frame's outputs replace the last ones, which are released; disposing the detector releases the rest.
            var firstOutputs = node.Yolo.Result;
            node.Update(Quadrants(255, 128, 128, 0), cfg, weights, labels, false, false, 0.5f, true, out _, out _, out _, out _);
            Assert.All(firstOutputs, output => Assert.True(output.IsDisposed));
            node.Yolo.Dispose();
            Assert.All(node.Yolo.Result, output => Assert.True(output.IsDisposed));
            node.Dispose();
        }

        [Fact]
        public void YOLODetectorWithoutModelFilesDetectsNothing()
        {
            var node = YOLODetector_OdfWQHnwVowNclIuOHRlPk.Create(Host.Context());
            node.Update(Quadrants(255, 255, 255, 255), "/no/such.cfg", "/no/such.weights", "/no/labels.txt", false, false, 0.5f, true,
                out var descriptors, out var rectangles, out _, out _);
            Assert.Empty(descriptors);
            Assert.Empty(rectangles);
            node.Dispose();
        }

        [Fact]
        public void EveryOutputLayerOfTheNetworkIsDecoded()
        {
            // Head 0 sees cats with 32x32 anchors, head 1 dogs with 16x16 anchors.
            var (cfg, weights, labels) = Model(0, 1);
            var node = YOLODetector_OdfWQHnwVowNclIuOHRlPk.Create(Host.Context());
            node.Update(Quadrants(255, 255, 255, 255), cfg, weights, labels, false, false, 0.5f, true,
                out var descriptors, out var rectangles, out var classLabels, out _);

            Assert.Equal(2, descriptors.Count);
            Assert.Equal(Enumerable.Repeat("cat", 4), classLabels[0]);
            Assert.Equal(Enumerable.Repeat("dog", 4), classLabels[1]);
            Assert.Equal(new RectangleF(0, 0, 32, 32), rectangles[1][0]);
            node.Dispose();
        }

        [Fact]
        public void YOLO3DetectorKeepsOnlyTheMostConfidentOfOverlappingBoxes()
        {
            var (cfg, weights, labels) = Model(0);
            var node = YOLO3Detector_M6SyyJcAUonO44UkR8CoVZ.Create(Host.Context());
            var image = Quadrants(255, 128, 128, 64);
            node.Update(image, cfg, weights, labels, false, false, 0.5f, false, 0.3f, true, out var all);
            Assert.Equal(4, all.Count);

            // Side by side boxes overlap by 1/3 (over the NMS threshold), diagonal ones by 1/7: the top right and
            // bottom left boxes go, the top left (the most confident) and the bottom right stay.
            node.Update(image, cfg, weights, labels, false, false, 0.5f, true, 0.3f, true, out var kept);
            Assert.Equal(new[] { new RectangleF(-16, -16, 64, 64), new RectangleF(16, 16, 64, 64) }, kept.Select(d => d.Rectangle));
            Assert.Equal(new[] { "cat", "cat" }, kept.Select(d => d.ClassLabel));
            Assert.Equal(Objectness(64), kept[1].Confidence, 3);
            node.Dispose();
        }
    }
}
