/*
 * Drives each utility node through Update and checks its outputs against pixels or points planted
 * in small test images. Most nodes take an enabled flag; when it is off, they give empty lists or
 * zero, or keep their last values. GrayWith builds one-channel images with chosen pixels set.
 * Corners is shared by both Delaunay tests.
 */
using System.IO;
using System.Linq;
using OpenCvSharp;
using OpenCvSharp.Aruco;
using Stride.Core.Mathematics;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Utils;

namespace VL.OpenCV.Tests
{
    public class UtilsTests
    {
        /// <summary>
        /// Pixels are given as (x, y, value), and Mat.Set takes the row first, hence p.y before
        /// p.x. Each value is cast to a byte.
        /// </summary>
        static CvImage GrayWith(int width, int height, double value, params (int x, int y, double v)[] pixels)
        {
            var image = Host.Gray(width, height, value);
            foreach (var p in pixels)
                image.Mat.Set(p.y, p.x, (byte)p.v);
            return image;
        }

        [Fact]
        public void CountNonZeroCountsThePlantedPixels()
        {
            // Seven distinct positions are set to 255 on a zero background, so exactly seven
            // pixels are non-zero.
            var image = GrayWith(10, 10, 0, (0, 0, 255), (1, 2, 255), (3, 3, 255), (9, 9, 255), (5, 1, 255), (7, 4, 255), (2, 8, 255));
            var node = CountNonZeroNode.Create(Host.Context());
            node.Update(image, true, out var count);
            Assert.Equal(7, count);

            // Only the default image is swapped for a gray one: other colour images are refused.
            Assert.Throws<OpenCVException>(() => node.Update(Host.Image(4, 3, 0, 0, 200), true, out _));
            // When disabled, the count is 0, not the last count.
            node.Update(image, false, out var disabled);
            Assert.Equal(0, disabled);
            node.Dispose();
        }

        [Fact]
        public void FindNonZeroGivesThePositionsRowByRow()
        {
            var node = FindNonZero.Create(Host.Context());
            // Row-by-row order puts (7, 1) on row 1 before (3, 5) on row 5, though its x is
            // larger.
            node.Update(GrayWith(8, 6, 0, (3, 5, 9), (7, 1, 9)), true, out var points);
            Assert.Equal(new[] { new Vector2(7, 1), new Vector2(3, 5) }, points.ToArray());
            node.Update(Host.Gray(2, 2, 1), false, out var disabled);
            Assert.Empty(disabled);
            node.Dispose();
        }

        [Fact]
        public void GetReadsTheElementAtRowAndColumn()
        {
            var image = Host.Image(8, 4, 0, 0, 0);
            image.Mat.Set(2, 5, new Vec3b(1, 2, 3));
            // The row and column are passed in the same order as Mat.Set above: row 2, column 5.
            Get_D0au9Xa7YTjO7spRBEySBC.Create(Host.Context()).Update<Vec3b>(image, 2, 5, out var pixel);
            Assert.Equal(new Vec3b(1, 2, 3), pixel);
        }

        [Fact]
        public void ImageInfoTellsSizeChannelsAndFormat()
        {
            var node = ImageInfo.Create(Host.Context());
            node.Update(Host.Image(8, 4, 0, 0, 0), true, out var size, out var channels, out var format);
            Assert.Equal((new Int2(8, 4), 3, "CV_8UC3"), (size, channels, format));
            // A null image yields a zero size, zero channels and an empty format string.
            node.Update(null, true, out size, out channels, out format);
            Assert.Equal((new Int2(0, 0), 0, ""), (size, channels, format));
        }

        [Fact]
        public void ImageRowsColsFormatReusesItsMatUntilDisposed()
        {
            var node = Image_Rows_Cols_Format_P4hmqHAqWS8Me3FE7EhkpD.Create(Host.Context());
            node.Update(4, 6, OpenCvSharp.MatType.CV_32FC1, out var mat);
            Assert.Equal((4, 6, OpenCvSharp.MatType.CV_32FC1), (mat.Rows, mat.Cols, mat.Type()));
            // The same rows, columns and type return the same Mat instance. Dispose_ then releases
            // that shared Mat.
            node.Update(4, 6, OpenCvSharp.MatType.CV_32FC1, out var again);
            Assert.Same(mat, again);
            node.Dispose_();
            Assert.True(mat.IsDisposed);
        }

        [Fact]
        public void MarkerWriterWritesAFileThatDecodesToTheMarker()
        {
            var file = Host.TempFile(".png");
            var node = MarkerWriter_VUzF5ILKWcOMqVwuhVi7oW.Create(Host.Context());
            // This writes marker id 7 of the 4x4_50 dictionary at a size of 100 pixels, so the
            // file read back has 100 rows.
            node.Update(file, PredefinedDictionaryType.Dict4X4_50, 7, 100, 1, true, out var written);
            Assert.True(written);

            using (var read = Cv2.ImRead(file, ImreadModes.Grayscale))
            using (var framed = new Mat())
            using (var detector = new ArucoDetector(CvAruco.GetPredefinedDictionary(PredefinedDictionaryType.Dict4X4_50), new DetectorParameters(), new RefineParameters()))
            {
                Assert.Equal(100, read.Rows);
                // The 20-pixel white margin gives the detector light space around the marker's
                // black border, so it can find the square's contour.
                Cv2.CopyMakeBorder(read, framed, 20, 20, 20, 20, BorderTypes.Constant, Scalar.White);
                detector.DetectMarkers(framed, out _, out var ids, out _);
                Assert.Equal(new[] { 7 }, ids);
            }

            // No size, no file.
            var none = Host.TempFile(".png");
            // With a size of 0, nothing is written and the node reports false.
            node.Update(none, PredefinedDictionaryType.Dict4X4_50, 7, 0, 1, true, out written);
            Assert.False(written || File.Exists(none));
            node.Dispose();
        }

        [Fact]
        public void MeanGivesMeanAndStandardDeviationPerChannel()
        {
            var image = Host.Image(4, 2, 10, 20, 30);
            // Row 0 keeps (10, 20, 30) and row 1 becomes (30, 20, 10). Per channel, that gives a
            // mean of 20 and deviations of 10, 0 and 10, since channel 1 is 20 everywhere.
            image.Mat.Row(1).SetTo(new Scalar(30, 20, 10));
            var node = Mean_JOndh4KT3r1MOevSE9RRnl.Create(Host.Context());
            node.Update(image, true, out var mean, out var deviation);
            Assert.Equal(new[] { 20f, 20f, 20f }, mean.ToArray());
            Assert.Equal(new[] { 10f, 0f, 10f }, deviation.ToArray());
            node.Update(image, false, out mean, out deviation);
            Assert.Empty(mean.Concat(deviation));
            node.Dispose();
        }

        [Fact]
        public void MinMaxLocFindsThePlantedExtremesOfOneChannelImages()
        {
            var node = MinMaxLoc.Create(Host.Context());
            // On a background of 100, the planted 5 at (2, 3) is the minimum and the 200 at (6, 1)
            // is the maximum. Locations come back as x, y.
            node.Update(GrayWith(8, 6, 100, (2, 3, 5), (6, 1, 200)), true, out var minLoc, out var maxLoc, out var min, out var max);
            Assert.Equal((new Vector2(2, 3), new Vector2(6, 1), 5f, 200f), (minLoc, maxLoc, min, max));

            // A colour image is not measured: the last values stay.
            node.Update(Host.Image(4, 4, 1, 1, 1), true, out minLoc, out maxLoc, out min, out max);
            Assert.Equal((new Vector2(2, 3), new Vector2(6, 1), 5f, 200f), (minLoc, maxLoc, min, max));
            node.Dispose();
        }

        [Fact]
        public void PipetSpreadGivesTheChannelValuesAtEachPosition()
        {
            var image = Host.Image(4, 4, 1, 2, 3);
            image.Mat.Set(2, 1, new Vec3b(7, 8, 9));
            var node = PipetSpreadNode.Create(Host.Context());
            // (1.5, 2.5) reads the pixel at x 1, y 2, the one set with Set(2, 1), so fractions
            // fall to the pixel below. (4, 0) lies outside the 4-wide image and gives an empty
            // list.
            node.Update(image, new[] { new Vector2(1.5f, 2.5f), new Vector2(0, 0), new Vector2(4, 0) }, true, out var values);
            Assert.Equal(new[] { 7f, 8f, 9f }, values[0].ToArray());
            Assert.Equal(new[] { 1f, 2f, 3f }, values[1].ToArray());
            Assert.Empty(values[2]);

            node.Update(image, new[] { new Vector2(0, 0) }, false, out var disabled);
            Assert.Empty(disabled);
            node.Dispose();
        }

        [Fact]
        public void SplitAndGetChannelSeparateTheChannels()
        {
            var image = Host.Image(4, 4, 10, 20, 30);
            SplitChannels.Create(Host.Context()).Update(image, out var channels);
            // The channels come out in stored order, so the three fill values 10, 20 and 30 appear
            // as given. Index 2 gives a one-channel image of 30s.
            Assert.Equal(new byte[] { 10, 20, 30 }, channels.Select(c => c.Mat.At<byte>(1, 1)).ToArray());

            GetChannelNode.Create(Host.Context()).Update(image, 2, out var red);
            Assert.Equal((1, (byte)30), (red.Mat.Channels(), red.Mat.At<byte>(3, 3)));
        }

        /// <summary>
        /// The three points lie inside the 0..100 rectangle passed to both Delaunay tests, forming
        /// one triangle.
        /// </summary>
        static readonly Vector2[] Corners = { new Vector2(10, 10), new Vector2(90, 10), new Vector2(50, 80) };

        [Fact]
        public void DelaunayGivesTheTriangleOfThreePoints()
        {
            var node = Delaunay_MjbBaKHcNoOLpWGnYnI2LF.Create(Host.Context());
            node.Update(Corners, new RectangleF(0, 0, 100, 100), true, out var triangles);
            // The single triangle holds the three corners in the same order as given.
            Assert.Equal(Corners, Assert.Single(triangles).ToArray());

            // Points outside the rectangle are refused; disabled gives nothing.
            Assert.Throws<OpenCVException>(() => node.Update(new[] { new Vector2(150, 10) }, new RectangleF(0, 0, 100, 100), true, out _));
            node.Update(Corners, new RectangleF(0, 0, 100, 100), false, out triangles);
            Assert.Empty(triangles);
        }

        [Fact]
        public void DelaunayEdgesHoldTheSidesOfTheTriangle()
        {
            DelaunayEdges.Create(Host.Context()).Update(Corners, new RectangleF(0, 0, 100, 100), true, out var start, out var end);
            // Edges to the subdivision's outer vertices come too: 3 sides and 6 of those.
            var sides = start.Zip(end, (a, b) => (a, b)).Where(e => Corners.Contains(e.a) && Corners.Contains(e.b));
            // The 9 edges are the 3 sides of the triangle plus 6 edges to the outer vertices; the
            // filter keeps only edges whose both ends are corners.
            Assert.Equal(9, start.Count);
            Assert.Equal(3, sides.Count());
        }

        [Fact]
        public void MeanRgbaGivesTheMeanColour()
        {
            MeanRgba.Create(Host.Context()).Update(Host.Image(4, 4, 51, 102, 255), out var colour);
            // The fill values are stored first to last as 51, 102 and 255. The colour maps them to
            // blue 51/255 = 0.2, green 102/255 = 0.4 and red 255/255 = 1, with alpha 1.
            Assert.Equal(new Color4(1, 0.4f, 0.2f, 1), colour);
        }

        [Fact]
        public void SupportedVideoFormatsIndexIsEmptyWithoutThatCamera()
        {
            // With no camera at index 99, the format list is an empty string.
            SupportedVideoFormats_Index_K7rAIhPOhF0OidrucZjBYU.Create(Host.Context()).Update(99, out var formats);
            Assert.Equal("", formats);
        }
    }
}
