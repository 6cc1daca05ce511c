/*
 * These tests check the conversion nodes and the static helpers in _Operations_, which map between
 * CvImage or Mat and VL's image, vector, rectangle, colour and line types. Image tests build small
 * images with the Host helpers, convert them one way and back, and compare single pixels or
 * channel counts. The helpers return their results through out parameters, and the tests compare
 * those results with values worked out by hand.
 */
using System.Drawing.Imaging;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.Lib.Basics.Imaging;
using VL.Lib.Collections;
using Xunit;
using _VL_OpenCV_.OpenCV.Conversion;
using Ops = _VL_OpenCV_.OpenCV.Conversion._Operations_;
using PixelFormat = VL.Lib.Basics.Imaging.PixelFormat;
using SinkToImage = _VL_OpenCV_.OpenCV.Sink.ToImage_RdPs2Qgute8L1OPjNg5ItG;

namespace VL.OpenCV.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void ToImageThenFromImageRoundTripsTheImageWithAnAlphaChannel()
        {
            var toImage = SinkToImage.Create(Host.Context());
            // Asking for B8G8R8A8 gives a VL image of the same size, 5 × 3, in that format.
            toImage.Update(Host.Image(5, 3, 10, 20, 30), PixelFormat.B8G8R8A8, out var image);
            Assert.Equal(new ImageInfo(5, 3, PixelFormat.B8G8R8A8), image.Info);

            var fromImage = FromImage_PkAcmTAm33lNoCHir3ioSH.Create(Host.Context());
            fromImage.Update(image, out var back);
            Assert.Equal(4, back.Mat.Channels());
            // Reads the last pixel (row 2, column 4). The three values given to Host.Image come
            // back in the same order, with a fourth channel of 255 added.
            Assert.Equal(new Vec4b(10, 20, 30, 255), back.Mat.At<Vec4b>(2, 4));
            toImage.Dispose();
            fromImage.Dispose();
        }

        [Fact]
        public void OlderToImageAddsTheAlphaChannelToo()
        {
            var toImage = ToImage_AwUGhDWpwS2MznOnC4KGMk.Create(Host.Context());
            toImage.Update(Host.Image(2, 2, 1, 2, 3), PixelFormat.B8G8R8A8, out var image);
            var fromImage = FromImage_PkAcmTAm33lNoCHir3ioSH.Create(Host.Context());
            fromImage.Update(image, out var back);
            // The older ToImage node produces the same four-channel layout, with alpha 255.
            Assert.Equal(new Vec4b(1, 2, 3, 255), back.Mat.At<Vec4b>(1, 1));
        }

        [Fact]
        public void ToImageOfTheDefaultImageFitsItsFormatAndOfNoImageIsNone()
        {
            var toImage = SinkToImage.Create(Host.Context());
            // Converting CvImage.Damon must still produce a B8G8R8A8 image with four bytes per
            // pixel in every row.
            toImage.Update(CvImage.Damon, PixelFormat.B8G8R8A8, out var image);
            Assert.Equal(PixelFormat.B8G8R8A8, image.Info.Format);
            using (var data = image.GetData())
                Assert.Equal(image.Info.Width * 4, data.ScanSize);
            // A null image converts to null rather than to an empty image.
            toImage.Update(null, PixelFormat.B8G8R8A8, out var none);
            Assert.Null(none);
        }

        [Fact]
        public void ToImagePassesAGrayImageThroughUnconverted()
        {
            var toImage = SinkToImage.Create(Host.Context());
            // A one-channel image asked for as R8 comes back with one channel. The value 77 at row
            // 1, column 3 shows that the data was not changed.
            toImage.Update(Host.Gray(4, 2, 77), PixelFormat.R8, out var image);
            var fromImage = FromImage_PkAcmTAm33lNoCHir3ioSH.Create(Host.Context());
            fromImage.Update(image, out var back);
            Assert.Equal(1, back.Mat.Channels());
            Assert.Equal(77, back.Mat.At<byte>(1, 3));
        }

        [Fact]
        public void ToValuesCustomConvertsEveryValueAndRecomputesOnForce()
        {
            var image = Host.Gray(3, 2, 5);
            // A 3 × 2 image of 5s with a 7 at row 1, column 2.
            image.Mat.Set<byte>(1, 2, 7);
            var node = ToValues_Custom_DTQAcjdAFgLNbU5pnefUuG<int>.Create(Host.Context());
            node.Update<byte>(false, image, value => value * 10, out var values);
            // values[0][1] holds row 1 converted by the given function: 5 × 10, 5 × 10, 7 × 10.
            Assert.Equal(new[] { 50, 50, 70 }, values[0][1]);

            // The cache keys on the image alone: a new converter counts once Force is set.
            node.Update<byte>(false, image, value => value, out var cached);
            Assert.Same(values, cached);
            // Force recomputes with the new function, so the values are the raw bytes again.
            node.Update<byte>(true, image, value => value, out var forced);
            Assert.Equal(new[] { 5, 5, 7 }, forced[0][1]);
            node.Dispose();
        }

        [Fact]
        public void RectanglesAndPointsConvertWithTruncation()
        {
            // Each value is truncated toward zero: 3.9 becomes 3 and −0.5 becomes 0.
            Ops.ToPoint(new Vector2(3.9f, -0.5f), out var point);
            Assert.Equal(new OpenCvSharp.Point(3, 0), point);
            // Position and size are truncated separately: 1.7, 2.2, 10.9 and 5.5 become 1, 2, 10
            // and 5.
            Ops.ToRect(new RectangleF(1.7f, 2.2f, 10.9f, 5.5f), out var rect);
            Assert.Equal(new Rect(1, 2, 10, 5), rect);
            Ops.ToRect2(new RectangleF(1.7f, 2.2f, 10.9f, 5.5f), out var rect2);
            Assert.Equal(rect, rect2);
            Ops.ToRectangle2(rect, out var back);
            Assert.Equal(new RectangleF(1, 2, 10, 5), back);
            Ops.ToRectangle(new Rect(4, 6, 8, 2), out var fromEdges);
            Assert.Equal(new RectangleF(4, 6, 8, 2), fromEdges);
            // A rectangle of doubles is truncated in the same way.
            Ops.ToRect(new Rect2d(1.5, 2.5, 3.5, 4.5), out var fromDouble);
            Assert.Equal(new Rect(1, 2, 3, 4), fromDouble);
        }

        [Fact]
        public void ColoursGoToBgrScalarsAndBackWithoutAlpha()
        {
            // The channels are reordered to blue, green, red, alpha and scaled by 255 with
            // rounding: 0.5 × 255 = 127.5 becomes 128, and 0.25 × 255 = 63.75 becomes 64.
            Ops.ToScalar(new Color4(1, 0.5f, 0, 0.25f), out var scalar);
            Assert.Equal(new Scalar(0, 128, 255, 64), scalar);
            // Back in RGBA, alpha becomes 1, not 64 / 255, so the scalar's fourth value is
            // dropped.
            Ops.ToRGBA(scalar, out var color);
            Assert.Equal(1f, color.R);
            Assert.Equal(128 / 255f, color.G, 5);
            Assert.Equal(0f, color.B);
            Assert.Equal(1f, color.A);
            // The array is read in the order B, G, R, A, so 0.3 becomes red and 0.1 becomes blue.
            Ops.ToRGBA_BGRA(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, out var bgra);
            Assert.Equal(new Color4(0.3f, 0.2f, 0.1f, 0.4f), bgra);
        }

        [Fact]
        public void VectorsAreNormalizedAndLinesGetTheirEndPoints()
        {
            // Each component is divided by the size: 320 / 640 = 0.5 and 120 / 480 = 0.25.
            Ops.NormalizeVector(new Vector2(320, 120), new Vector2(640, 480), out var divided);
            Assert.Equal(new Vector2(0.5f, 0.25f), divided);
            // Centred, y up: (320, 120) of 640 x 480 lies above the centre.
            Ops.NormalizeVector_Spread(new[] { new Vector2(320, 120), new Vector2(0, 480) }, new Vector2(640, 480), out var normalized);
            Assert.Equal(new[] { new Vector2(0, 0.5f), new Vector2(-1, -1) }, normalized);
            // A polar line at distance 10 with angle 0 is the vertical line x = 10.
            Ops.ToLineSegmentVector(new LineSegmentPolar(10, 0), 1000, out var p1, out var p2);
            Assert.Equal(new Vector2(10, 1000), p1);
            Assert.Equal(new Vector2(10, -1000), p2);
        }

        [Fact]
        public void MatsBecomeTextBitmapsAndImages()
        {
            var mat = new Mat(2, 2, OpenCvSharp.MatType.CV_64FC1);
            mat.SetArray(new[] { 1, 2.5, -3, 4 });
            // Writes each value in row order, with a space after each one, including the last.
            Ops.Mat2StringLine(new CvImage(mat), out var text);
            Assert.Equal("1 2.5 -3 4 ", text);

            // The first of Host.Image's three values appears as the bitmap's blue, which matches
            // BGR order.
            Ops.ToBitmap(Host.Image(3, 2, 255, 0, 0).Mat, System.Drawing.Imaging.PixelFormat.Format24bppRgb, out var bitmap);
            Assert.Equal(System.Drawing.Color.FromArgb(0, 0, 255), bitmap.GetPixel(2, 1));

            // BGR to gray weights red by 0.299, so a pure red of 255 gives 76.245, stored as 76.
            // The earlier double Mat is reused as the destination.
            Ops.ConvertColor(Host.Image(2, 2, 0, 0, 255).Mat, mat, ColorConversionSourceCodes.BGR, ColorConversionTargetCodes.GRAY, 0);
            Assert.Equal(76, mat.At<byte>(1, 1));
            // Converts a gray image to an R8 image and copies it back into a fresh Mat; value 9
            // must survive the round trip.
            Ops.ToImage(Host.Gray(3, 3, 9), PixelFormat.R8, false, out var image);
            var copy = new Mat();
            Ops.ToMat(image, copy);
            Assert.Equal(9, copy.At<byte>(2, 2));
        }

        [Fact]
        public void FromChannelsToColumnsMakesAColumnOfEachRowsChannels()
        {
            // Two rows of one three-channel pixel each.
            var mat = new Mat(2, 1, OpenCvSharp.MatType.CV_64FC3);
            mat.Set(0, 0, new Vec3d(1, 2, 3));
            mat.Set(1, 0, new Vec3d(4, 5, 6));
            var node = FromChannelsToColumns_MPA1Aqd61AvO6xw6FiRJX0.Create(Host.Context());
            node.Update(new CvImage(mat), out var columns);
            Assert.Equal(2, columns.Count);
            // Each row becomes its own image of one column with the row's three channels as three
            // rows; OpenCV's Size(1, 3) means width 1 and height 3.
            Assert.Equal(new OpenCvSharp.Size(1, 3), columns[1].Mat.Size());
            Assert.Equal(new[] { 4.0, 5, 6 }, new[] { columns[1].Mat.At<double>(0, 0), columns[1].Mat.At<double>(1, 0), columns[1].Mat.At<double>(2, 0) });
            node.Dispose();
        }
    }
}
