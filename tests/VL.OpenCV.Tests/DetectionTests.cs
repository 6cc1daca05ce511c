using System.Linq;
using OpenCvSharp;
using OpenCvSharp.Aruco;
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
            var mat = new Mat(140, 20 + 120 * ids.Length, OpenCvSharp.MatType.CV_8UC3, Scalar.White);
            using (var dictionary = CvAruco.GetPredefinedDictionary(PredefinedDictionaryType.Dict4X4_50))
                for (int i = 0; i < ids.Length; i++)
                    using (var marker = new Mat())
                    {
                        dictionary.GenerateImageMarker(ids[i], 100, marker, 1);
                        Cv2.CvtColor(marker, mat[new Rect(20 + 120 * i, 20, 100, 100)], ColorConversionCodes.GRAY2BGR);
                    }
            return new CvImage(mat);
        }

        [Fact]
        public void ContoursFindsTheDrawnRectangle()
        {
            var image = Host.Gray(100, 80, 0);
            image.Mat.Rectangle(new Rect(20, 10, 50, 40), Scalar.White, -1);
            var node = Contours_QybpyRWwg12Niuxg4omMSN.Create(Host.Context());
            node.Update(image, ContourApproximationModes.ApproxSimple, RetrievalModes.List, true, out var contours, out var hierarchy);
            var contour = Assert.Single(contours);
            Assert.Single(hierarchy);
            Assert.Equal(4, contour.Count);
            Assert.Equal(20, contour.Min(p => p.X));
            Assert.Equal(69, contour.Max(p => p.X));
            Assert.Equal(49, contour.Max(p => p.Y));

            node.Update(image, ContourApproximationModes.ApproxSimple, RetrievalModes.List, false, out var none, out _);
            Assert.Empty(none);
            node.Dispose();
        }

        [Fact]
        public void MarkerDetectorFindsTheIdsOfGeneratedMarkers()
        {
            var node = _VL_OpenCV_.OpenCV.Detection.MarkerDetector_CGSPHFkA1npLopxQVZcSBJ.Create(Host.Context());
            node.Update(Markers(7, 23), PredefinedDictionaryType.Dict4X4_50, true, out var markers, out var ids, out _);
            Assert.Equal(new[] { 7, 23 }, ids.OrderBy(i => i));
            Assert.Equal(2, markers.Count);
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
            node.Update(image, PredefinedDictionaryType.Dict4X4_50, true, 100f / 60f, null, null, out var diamonds, out var ids);
            Assert.Equal(4, Assert.Single(diamonds).Count);
            Assert.Equal(new[] { 0, 1, 2, 3 }, Assert.Single(ids).OrderBy(i => i));
            node.Dispose();
        }
    }
}
