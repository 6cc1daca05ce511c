/*
 * These tests draw known shapes, checks each detection node's output against the geometry of the
 * drawing, and also checks that disabled or unsuitable input gives an empty result. The shapes are
 * a filled rectangle, ArUco markers, a ChArUco diamond, a square, straight lines, dots, a QR code
 * and a simple drawn face, drawn with OpenCV or with QRCoder. The expected values come from the
 * drawing coordinates, for example the pixel edges of a rectangle or the centres of circles. The
 * face test loads a Haar cascade file by name.
 */
using System.Linq;
using OpenCvSharp;
using OpenCvSharp.Aruco;
using VL.Lib.Collections;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Detection;

namespace VL.OpenCV.Tests
{
    public class DetectionTests
    {

        /// <summary>White image with the ArUco markers of the ids side by side, each with a white margin.</summary>
        static CvImage Markers(params int[] ids)
        {
            // Each marker is 100 pixels wide and sits at x = 20 + 120 i, y = 20, so markers are 20
            // pixels apart. Two ids give a width of 260, with 20 pixels left after the last
            // marker.
            var mat = new Mat(140, 20 + 120 * ids.Length, OpenCvSharp.MatType.CV_8UC3, Scalar.White);
            using (var dictionary = CvAruco.GetPredefinedDictionary(PredefinedDictionaryType.Dict4X4_50))
                for (int i = 0; i < ids.Length; i++)
                    using (var marker = new Mat())
                    {
                        // Generates a 100 × 100 gray marker with a border one bit wide.
                        dictionary.GenerateImageMarker(ids[i], 100, marker, 1);
                        // Converts the gray marker to three channels straight into its region of
                        // the colour image.
                        Cv2.CvtColor(marker, mat[new Rect(20 + 120 * i, 20, 100, 100)], ColorConversionCodes.GRAY2BGR);
                    }
            return new CvImage(mat);
        }

        [Fact]
        public void ContoursFindsTheDrawnRectangle()
        {
            var image = Host.Gray(100, 80, 0);
            // The filled rectangle covers x 20 to 69 and y 10 to 49 inclusive.
            image.Mat.Rectangle(new Rect(20, 10, 50, 40), Scalar.White, -1);
            var node = Contours_QybpyRWwg12Niuxg4omMSN.Create(Host.Context());
            // ApproxSimple reduces the straight sides of the contour to the four corners.
            node.Update(image, ContourApproximationModes.ApproxSimple, RetrievalModes.List, true, out var contours, out var hierarchy);
            var contour = Assert.Single(contours);
            Assert.Single(hierarchy);
            Assert.Equal(4, contour.Count);
            Assert.Equal(20, contour.Min(p => p.X));
            // 20 + 50 − 1 = 69, the last white column.
            Assert.Equal(69, contour.Max(p => p.X));
            Assert.Equal(49, contour.Max(p => p.Y));

            // With the last argument false, the node returns no contours.
            node.Update(image, ContourApproximationModes.ApproxSimple, RetrievalModes.List, false, out var none, out _);
            Assert.Empty(none);
            node.Dispose();
        }

        [Fact]
        public void MarkerDetectorFindsTheIdsOfGeneratedMarkers()
        {
            var node = _VL_OpenCV_.OpenCV.Detection.MarkerDetector_CGSPHFkA1npLopxQVZcSBJ.Create(Host.Context());
            // Marker ids 7 and 23 are drawn left to right.
            node.Update(Markers(7, 23), PredefinedDictionaryType.Dict4X4_50, true, out var markers, out var ids, out _);
            Assert.Equal(new[] { 7, 23 }, ids.OrderBy(i => i));
            Assert.Equal(2, markers.Count);
            // Detection order is not fixed, so marker 7 is looked up by its position in ids. It
            // was drawn first, over x 20 to 120.
            var first = markers[ids.ToList().IndexOf(7)];
            Assert.Equal(4, first.Count);
            Assert.InRange(first.Min(p => p.X), 19, 21);
            Assert.InRange(first.Max(p => p.X), 119, 121);
            node.Dispose();
        }

        [Fact]
        public void MarkerDiamondDetectorFindsTheDiamondsIds()
        {
            var mat = new Mat();
            using (var dictionary = CvAruco.GetPredefinedDictionary(PredefinedDictionaryType.Dict4X4_50))
            using (var board = new CharucoBoard(3, 3, 100, 60, dictionary))
                board.GenerateImage(new Size(340, 340), mat, 20, 1);
            var image = new CvImage(mat.CvtColor(ColorConversionCodes.GRAY2BGR));
            var node = MarkerDiamondDetector_B3NEWmdN8l9PGPnn6U0yqg.Create(Host.Context());
            // 100 / 60 is the ratio of square length to marker length on the board drawn above.
            node.Update(image, PredefinedDictionaryType.Dict4X4_50, true, 100f / 60f, null, null, out var diamonds, out var ids);
            Assert.Equal(4, Assert.Single(diamonds).Count);
            Assert.Equal(new[] { 0, 1, 2, 3 }, Assert.Single(ids).OrderBy(i => i));
            node.Dispose();
        }

        [Fact]
        public void GoodFeaturesDetectorFindsTheCornersOfASquareOnGrayImagesOnly()
        {
            var image = Host.Gray(100, 100, 0);
            // The square covers x and y from 30 to 69, so its corners are far from the centre at
            // 50.
            image.Mat.Rectangle(new Rect(30, 30, 40, 40), Scalar.White, -1);
            var node = GoodFeaturesDetector.Create(Host.Context());
            node.Update(image, 0.01f, 10, 10, 3, false, 0.04f, true, out var corners);
            Assert.Equal(4, corners.Count);
            // Every corner must be more than 15 pixels from the centre on both axes, so no point
            // on an edge is accepted.
            Assert.All(corners, c => Assert.True(System.Math.Abs(c.X - 50) > 15 && System.Math.Abs(c.Y - 50) > 15));

            // A three-channel image yields no corners.
            node.Update(Host.Image(100, 100, 0, 0, 0), 0.01f, 10, 10, 3, false, 0.04f, true, out var none);
            Assert.Empty(none);
            node.Dispose();
        }

        [Fact]
        public void HoughLinesFindsTheDrawnLine()
        {
            var image = Host.Gray(200, 200, 0);
            // A one-pixel horizontal line at y = 120 across the whole width.
            image.Mat.Line(new Point(0, 120), new Point(199, 120), Scalar.White, 1);
            var node = HoughLines_Sokdgb04oU1PzwnwLIOKYW.Create(Host.Context());
            node.Update(image, 1, 150, 0, 0, 1000, true, out var from, out var to);
            Assert.Single(from);
            Assert.InRange(from[0].Y, 119, 121);
            Assert.InRange(to[0].Y, 119, 121);
            // The line's end points must be more than 1900 apart in x; the image is only 200 wide,
            // so the ends lie far outside it.
            Assert.True(System.Math.Abs(to[0].X - from[0].X) > 1900);
            node.Dispose();
        }

        [Fact]
        public void HoughLinesPFindsTheDrawnSegment()
        {
            var image = Host.Gray(200, 200, 0);
            // A vertical segment from (50, 40) to (50, 160).
            image.Mat.Line(new Point(50, 40), new Point(50, 160), Scalar.White, 1);
            var node = HoughLinesP_ACFfyVDjWnLPDyIkz8fMYS.Create(Host.Context());
            node.Update(image, 1, 50, 30, 5, true, out var from, out var to);
            // The segment may be returned in either direction, so the two y values are sorted
            // before comparing.
            var ends = new[] { from[0].Y, to[0].Y }.OrderBy(y => y).ToArray();
            Assert.Equal(50, from[0].X);
            Assert.Equal(new float[] { 40, 160 }, ends);
            node.Dispose();
        }

        [Fact]
        public void QRCodeDetectorDecodesARenderedCode()
        {
            var image = Host.Gray(260, 260, 255);
            // QRCoder gives a grid of dark and light modules.
            using (var data = new QRCoder.QRCodeGenerator().CreateQrCode("VL.OpenCV", QRCoder.QRCodeGenerator.ECCLevel.M))
                for (int y = 0; y < data.ModuleMatrix.Count; y++)
                    for (int x = 0; x < data.ModuleMatrix[y].Length; x++)
                        if (data.ModuleMatrix[y][x])
                            image.Mat.Rectangle(new Rect(30 + 6 * x, 30 + 6 * y, 6, 6), Scalar.Black, -1);
            var node = _VL_OpenCV_.OpenCV.Detection.QRCodeDetector.Create(Host.Context());
            // The gray drawing is converted to three channels before detection.
            node.Update(new CvImage(image.Mat.CvtColor(ColorConversionCodes.GRAY2BGR)), 0.1f, 0.1f, true, out var points, out var results);
            Assert.Equal("VL.OpenCV", Assert.Single(results));
            Assert.Equal(4, points.Count);
            node.Dispose();
        }

        [Fact]
        public void BlobDetectorFindsTheDrawnDots()
        {
            var image = Host.Gray(200, 100, 255);
            foreach (var x in new[] { 40, 100, 160 })
                image.Mat.Circle(new Point(x, 50), 10, Scalar.Black, -1);
            var node = BlobDetector_JJATytkVQx3NMb66MnTuxL.Create(Host.Context());
            node.Update(image, new SimpleBlobDetector.Params(), 10, 200, 10, 10, 2, true, out var keyPoints, out var centers, out var sizes);
            Assert.Equal(3, keyPoints.Count);
            Assert.Equal(new float[] { 40, 100, 160 }, centers.Select(c => c.X).OrderBy(x => x), (a, b) => System.Math.Abs(a - b) <= 0.5);
            Assert.All(centers, c => Assert.InRange(c.Y, 49.5, 50.5));
            // A radius of 10 means a diameter of about 20, which is checked as 18 to 22.
            Assert.All(sizes, d => Assert.InRange(d, 18, 22));
            node.Dispose();
        }

        /// <summary>A drawn gray face: oval, brows, eyes, nose and mouth.</summary>
        static CvImage Face()
        {
            // Background gray 60 with a face oval of 200, centred at (100, 105), 110 wide and 140
            // high.
            var m = new Mat(200, 200, OpenCvSharp.MatType.CV_8UC1, Scalar.All(60));
            m.Ellipse(new Point(100, 105), new Size(55, 70), 0, 0, 360, Scalar.All(200), -1);
            foreach (var x in new[] { 78, 122 })
            {
                // Eyes at x = 78 and 122 with darker brows above them.
                m.Ellipse(new Point(x, 88), new Size(12, 6), 0, 0, 360, Scalar.All(40), -1);
                m.Rectangle(new Rect(x - 16, 72, 32, 5), Scalar.All(70), -1);
            }
            m.Ellipse(new Point(100, 112), new Size(6, 14), 0, 0, 360, Scalar.All(170), -1);
            m.Ellipse(new Point(100, 140), new Size(20, 5), 0, 0, 360, Scalar.All(80), -1);
            // Blurred with a 5 × 5 Gaussian and converted to three channels.
            return new CvImage(m.GaussianBlur(new Size(5, 5), 0).CvtColor(ColorConversionCodes.GRAY2BGR));
        }

        [Fact]
        public void ObjectDetectorFindsTheDrawnFaceWithARealCascade()
        {
            var node = ObjectDetector_I6pyZ6KNonAQARk0woQ4xs.Create(Host.Context());
            // A scale factor of 1 would make OpenCV fail; it is raised to about 1.05.
            node.Update(Face(), new HAARCascadeFile("haarcascade_frontalface_default.xml"), 1, 3, HaarDetectionTypes.DoCannyPruning, true, out var rectangles);
            // The drawn face is centred at x = 100, so the rectangle's centre must fall between 90
            // and 110.
            var face = Assert.Single(rectangles);
            Assert.InRange(face.X + face.Width / 2, 90, 110);
            Assert.InRange(face.Width, 100, 180);

            // A uniform gray image contains no face.
            node.Update(Host.Image(160, 120, 128, 128, 128), new HAARCascadeFile("haarcascade_frontalface_default.xml"), 1, 3, HaarDetectionTypes.DoCannyPruning, true, out var none);
            Assert.Empty(none);
            node.Dispose_();
        }

        [Fact]
        public void ObjectDetectorPlacedDisabledLoadsItsCascadeOnceEnabled()
        {
            var node = ObjectDetector_I6pyZ6KNonAQARk0woQ4xs.Create(Host.Context());
            var face = Face();
            var file = new HAARCascadeFile("haarcascade_frontalface_default.xml");
            // Created disabled, the node returns no rectangles. The next, enabled update must then
            // load the cascade and find the face.
            node.Update(face, file, 1, 3, HaarDetectionTypes.DoCannyPruning, false, out var disabled);
            Assert.Empty(disabled);
            node.Update(face, file, 1, 3, HaarDetectionTypes.DoCannyPruning, true, out var enabled);
            Assert.Single(enabled);
            node.Dispose_();
        }

        [Fact]
        public void ObjectDetectorWithoutACascadeFileDetectsNothing()
        {
            var node = ObjectDetector_I6pyZ6KNonAQARk0woQ4xs.Create(Host.Context());
            // A file that does not exist leaves Classifier null, and the detection returns no
            // rectangles.
            node.Update(Face(), new HAARCascadeFile("no_such_cascade.xml"), 2, 3, HaarDetectionTypes.DoCannyPruning, true, out var none);
            Assert.Null(node.Classifier);
            Assert.Empty(none);
        }

        [Fact]
        public void EstimatePoseFindsThePoseOfAProjectedMarker()
        {
            // The same camera as in the calibration tests, with five zero distortion coefficients.
            var camera = Mat.FromPixelData(3, 3, OpenCvSharp.MatType.CV_64FC1, new double[,] { { 500, 0, 320 }, { 0, 500, 240 }, { 0, 0, 1 } });
            var intrinsics = _VL_OpenCV_.OpenCV.Calibration.Intrinsics_C.Create(Host.Context(), camera, new Mat(1, 5, OpenCvSharp.MatType.CV_64FC1, Scalar.All(0)));
            // A square with side 0.05 centred on the origin, listed from (−, +) clockwise; the
            // side matches the marker length of 0.05 passed below.
            var square = new[] { new Point3f(-0.025f, 0.025f, 0), new Point3f(0.025f, 0.025f, 0), new Point3f(0.025f, -0.025f, 0), new Point3f(-0.025f, -0.025f, 0) };
            // Projects the square with rotation vector (0.1, 0.2, 0) and translation (0.02, −0.01,
            // 0.5), which the pose must recover.
            Cv2.ProjectPoints(square, new[] { 0.1, 0.2, 0.0 }, new[] { 0.02, -0.01, 0.5 }, new double[,] { { 500, 0, 320 }, { 0, 500, 240 }, { 0, 0, 1 } }, new double[5], out var corners, out _);
            var marker = corners.Select(c => new Stride.Core.Mathematics.Vector2(c.X, c.Y)).ToSpread();
            var node = EstimatePose_M1sqpsXR343PvjNwPmVHWL.Create(Host.Context());
            node.Update(new[] { marker }.ToSpread(), intrinsics, 0.05f, true, out var extrinsics, out var objectPoints);
            Assert.Single(extrinsics).Split(out var rotation, out var translation);
            // The translation must match within 1e-4 and the rotation within 1e-3.
            Assert.Equal(new[] { 0.02, -0.01, 0.5 }, Enumerable.Range(0, 3).Select(i => translation.At<double>(i)), (a, b) => System.Math.Abs(a - b) < 1e-4);
            Assert.Equal(new[] { 0.1, 0.2, 0.0 }, Enumerable.Range(0, 3).Select(i => rotation.At<double>(i)), (a, b) => System.Math.Abs(a - b) < 1e-3);
            // The object points hold the four corners of the marker.
            Assert.Equal(4, objectPoints.Mat.Total());

            // Disabled, the output is one placeholder without a pose.
            node.Update(new[] { marker }.ToSpread(), intrinsics, 0.05f, false, out var none, out _);
            Assert.Null(Assert.Single(none).Rotation_Vector);
            node.Dispose();
        }
    }
}
