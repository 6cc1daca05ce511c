/*
 * Runs each drawing node as the host does: Create with a context, Update ending in an output
 * image, then Dispose. Most tests draw on a fresh black 40 by 40 image and read single pixels
 * back. Through Drawn they also require the input to stay all zero, so those nodes must draw on a
 * copy. Expected pixels are blue, green, red triples, OpenCV's channel order, so the RGBA red
 * passed in reads back as (0, 0, 255). The text and ArUco tests build the whole expected image
 * with OpenCvSharp's own calls and require a zero norm of the difference.
 */
using OpenCvSharp;
using OpenCvSharp.Aruco;
using Stride.Core.Mathematics;
using VL.Lib.Collections;
using Xunit;
using _VL_OpenCV_.OpenCV.Drawing;

namespace VL.OpenCV.Tests
{
    /// <summary>Every drawing node draws on a black image the test makes; the input must stay black.</summary>
    public class DrawingTests
    {
        /// <summary>
        /// RGBA colours in the 0 to 1 range, as the nodes take them.
        /// </summary>
        static readonly Color4 Red = new Color4(1, 0, 0, 1), Green = new Color4(0, 1, 0, 1);
        /// <summary>
        /// The same colours as stored bytes, in blue, green, red order.
        /// </summary>
        static readonly Vec3b R = new Vec3b(0, 0, 255), G = new Vec3b(0, 255, 0), Black = default;

        /// <summary>
        /// Builds a spread inline; one-item spreads such as S(3) test how nodes pair them with
        /// longer ones.
        /// </summary>
        static Spread<T> S<T>(params T[] items) => Spread.Create(items);
        static Vector2 V(float x, float y) => new Vector2(x, y);
        static CvImage Input() => Host.Image(40, 40, 0, 0, 0);

        static Vec3b Drawn(CvImage input, CvImage output, int x, int y)
        {
            // Reshape(1) views the channels as one so CountNonZero, which needs a single channel,
            // counts every nonzero byte; zero proves the input is still black.
            Assert.Equal(0, Cv2.CountNonZero(input.Mat.Reshape(1)));
            return Host.Pixel(output, x, y);
        }

        [Fact]
        public void DrawArucoMarkerRendersTheDictionarysMarker()
        {
            var node = DrawArucoMarker_VAYy8TuR7BjPFjdTdUpxO1.Create(Host.Context());
            // The same dictionary and the values 3, 60 and 1 go to GenerateImageMarker below as
            // id, side in pixels and border bits.
            node.Update(PredefinedDictionaryType.Dict4X4_50, 3, 60, 1, out var output);
            using var expected = new Mat();
            CvAruco.GetPredefinedDictionary(PredefinedDictionaryType.Dict4X4_50).GenerateImageMarker(3, 60, expected, 1);
            Assert.Equal(new Size(60, 60), output.Mat.Size());
            Assert.Equal(0, Cv2.Norm(output.Mat, expected));
            node.Dispose();
        }

        [Fact]
        public void DrawCircleDrawsOnACopyOnceAndPassesTheInputThroughWhenDisabled()
        {
            var input = Input();
            var node = DrawCircle.Create(Host.Context());
            // Thickness -1 fills the disc of radius 5, so the centre is red, while (30, 30), about
            // 14 pixels away, stays black.
            node.Update(input, V(20, 20), 5, Red, -1, LineTypes.Link8, true, out var output);
            Assert.Equal(R, Drawn(input, output, 20, 20));
            Assert.Equal(Black, Host.Pixel(output, 30, 30));

            // Same inputs: the cached image comes back, not a redraw.
            node.Update(input, V(20, 20), 5, Red, -1, LineTypes.Link8, true, out var again);
            Assert.Same(output, again);

            // Disabled, the node hands back the input object itself.
            node.Update(input, V(20, 20), 5, Red, -1, LineTypes.Link8, false, out var passed);
            Assert.Same(input, passed);
            node.Dispose();
        }

        [Fact]
        public void DrawCirclesWrapsTheShorterSpreads()
        {
            var input = Input();
            var node = DrawCircles_N0GnNqs1fycP988OSjFV4Q.Create(Host.Context());
            // Two centres but one radius: 3 wraps onto both circles, and the colours pair by
            // index, red at (10, 10) and green at (32, 30) inside the second disc.
            node.Update(input, S(V(10, 10), V(30, 30)), S(3), S(Red, Green), -1, LineTypes.Link8, true, out var output);
            Assert.Equal(R, Drawn(input, output, 10, 10));
            Assert.Equal(G, Host.Pixel(output, 32, 30));
            node.Dispose();
        }

        [Fact]
        public void DrawLineDrawsFromOnePointToTheOther()
        {
            var input = Input();
            var node = DrawLine_S4OO18alW4gMbZIzWauaBh.Create(Host.Context());
            node.Update(input, V(0, 5), V(39, 5), Green, 1, LineTypes.Link8, true, out var output);
            Assert.Equal(G, Drawn(input, output, 20, 5));
            Assert.Equal(Black, Host.Pixel(output, 20, 10));
            node.Dispose();
        }

        [Fact]
        public void DrawLinesDrawsOneLinePerPairWithWrappingColours()
        {
            var input = Input();
            var node = DrawLines.Create(Host.Context());
            // Starts and ends pair by index into lines along rows 5 and 30, and the single red
            // wraps onto both.
            node.Update(input, S(V(0, 5), V(0, 30)), S(V(39, 5), V(39, 30)), S(Red), 1, LineTypes.Link8, true, out var output);
            Assert.Equal(R, Drawn(input, output, 20, 5));
            Assert.Equal(R, Host.Pixel(output, 20, 30));
            node.Dispose();
        }

        [Fact]
        public void DrawRectangleDrawsTheOutlineFromTheTopLeftCorner()
        {
            var input = Input();
            var node = DrawRectangle_Gcdps9XmAdmM701AdxqV8k.Create(Host.Context());
            // (x, y, width, height) = (10, 10, 20, 10): the top edge is row 10 and the right edge
            // column 29, one short of 10 + 20; the inside point (20, 15) stays black.
            node.Update(input, new RectangleF(10, 10, 20, 10), Red, 1, LineTypes.Link8, true, out var output);
            Assert.Equal(R, Drawn(input, output, 20, 10));
            Assert.Equal(R, Host.Pixel(output, 29, 15));
            Assert.Equal(Black, Host.Pixel(output, 20, 15));
            node.Dispose();
        }

        [Fact]
        public void DrawPolygonsClosesEachOutline()
        {
            var input = Input();
            var node = DrawPolygons_AyxVtgaqV9bLRvR2K4ioDE.Create(Host.Context());
            // (15, 5) is on the top edge, (30, 20) on the right one, and (15, 15) on the edge from
            // (30, 30) back to (5, 5), which is drawn only if the outline closes; (25, 10) inside
            // stays black.
            node.Update(input, S(S(V(5, 5), V(30, 5), V(30, 30))), S(Green), 1, LineTypes.Link8, true, out var output);
            Assert.Equal(G, Drawn(input, output, 15, 5));
            Assert.Equal(G, Host.Pixel(output, 30, 20));
            Assert.Equal(G, Host.Pixel(output, 15, 15));
            Assert.Equal(Black, Host.Pixel(output, 25, 10));
            node.Dispose();
        }

        [Fact]
        public void FillPolygonFillsTheInside()
        {
            var input = Input();
            var node = FillPolygon_TP4Hilsntj0MfDvYEHFAU0.Create(Host.Context());
            node.Update(input, S(V(5, 5), V(30, 5), V(30, 30), V(5, 30)), Red, LineTypes.Link8, true, out var output);
            Assert.Equal(R, Drawn(input, output, 15, 15));
            Assert.Equal(Black, Host.Pixel(output, 35, 35));
            node.Dispose();
        }

        [Fact]
        public void FloodFillStopsAtABorder()
        {
            var input = Input();
            var node = FloodFill_CmjPOLbDQ9HL2C0SW3DUSs.Create(Host.Context());
            using var walled = input.Mat.Clone();
            // A white column at x = 20 walls off the right half: the fill from (5, 5) reaches (10,
            // 30) but not (30, 10), and the wall image itself stays black at (10, 30).
            walled.Line(new Point(20, 0), new Point(20, 39), Scalar.White);
            var wall = new CvImage(walled);
            node.Update(wall, V(5, 5), Red, true, out var output);
            Assert.Equal(R, Host.Pixel(output, 10, 30));
            Assert.Equal(Black, Host.Pixel(output, 30, 10));
            Assert.Equal(Black, Host.Pixel(wall, 10, 30));
            node.Dispose();
        }

        [Fact]
        public void DrawContoursFillsTheContourWithNegativeThickness()
        {
            var input = Input();
            var node = DrawContours_MHEwSvJC2BYLSHfgiiUNCT.Create(Host.Context());
            // Per the test name, the negative thickness fills the square, so (15, 15) inside turns
            // green.
            node.Update(input, S(S(V(5, 5), V(30, 5), V(30, 30), V(5, 30))), -1, Green, -1, LineTypes.Link8, true, out var output);
            Assert.Equal(G, Drawn(input, output, 15, 15));
            Assert.Equal(Black, Host.Pixel(output, 35, 35));
            node.Dispose();
        }

        [Fact]
        public void DrawChessboardCornersMarksTheCorners()
        {
            var input = Input();
            var node = DrawChessboardCorners_PaEjUw7qdlELefVRjEbqVC.Create(Host.Context());
            // A 2 by 2 pattern passed with the found flag false: the first corner comes out red
            // and the pattern centre (20, 20) black.
            node.Update(input, new[] { V(10, 10), V(30, 10), V(10, 30), V(30, 30) }, new Int2(2, 2), false, true, out var output);
            Assert.Equal(R, Drawn(input, output, 10, 10));
            Assert.Equal(Black, Host.Pixel(output, 20, 20));
            node.Dispose();
        }

        [Fact]
        public void DrawKeypointsDrawsACircleRoundEachKeypoint()
        {
            var input = Input();
            var node = DrawKeypoints_VskE8JBaPYdOHlr8NsKL2u.Create(Host.Context());
            // The ring is checked three pixels below the centre, allowing a red value under 255 as
            // long as blue and green are 0; the centre itself stays black.
            node.Update(input, S(new KeyPoint(20, 20, 10)), Red, DrawMatchesFlags.Default, true, out var output);
            var ring = Drawn(input, output, 20, 23);
            Assert.True(ring.Item2 > 200 && ring.Item0 == 0 && ring.Item1 == 0);
            Assert.Equal(Black, Host.Pixel(output, 20, 20));
            node.Dispose();
        }

        [Fact]
        public void DrawMarkersDrawsEveryMarkerInTheOneColour()
        {
            var input = Input();
            var node = DrawMarkers.Create(Host.Context());
            // A size 6 cross reaches three pixels from its centre: (10, 12) lies on the first
            // vertical arm and (32, 30) on the second horizontal arm, both red, while (12, 12) is
            // off the arms.
            node.Update(input, S(V(10, 10), V(30, 30)), S(Red), MarkerTypes.Cross, 6, LineTypes.Link8, 1, true, out var output);
            Assert.Equal(R, Drawn(input, output, 10, 12));
            Assert.Equal(R, Host.Pixel(output, 32, 30));
            Assert.Equal(Black, Host.Pixel(output, 12, 12));
            node.Dispose();
        }

        [Fact]
        public void DrawMarkerDrawsOneMarker()
        {
            var input = Input();
            var node = DrawMarker_UMtUER6lZGSPwtyOUeNCIj.Create(Host.Context());
            // (22, 20) is on the horizontal arm, and (22, 22) is diagonally off it.
            node.Update(input, V(20, 20), Green, MarkerTypes.Cross, 6, LineTypes.Link8, 1, true, out var output);
            Assert.Equal(G, Drawn(input, output, 22, 20));
            Assert.Equal(Black, Host.Pixel(output, 22, 22));
            node.Dispose();
        }

        [Fact]
        public void DrawTextWritesTheTextAndPassesEmptyTextThrough()
        {
            var input = Input();
            var node = DrawText.Create(Host.Context());
            node.Update(input, V(5, 30), "T", HersheyFonts.HersheySimplex, 1, Red, 2, LineTypes.Link8, true, out var output);
            using var expected = input.Mat.Clone();
            expected.PutText("T", new Point(5, 30), HersheyFonts.HersheySimplex, 1, Scalar.Red, 2, LineTypes.Link8);
            Assert.Equal(Black, Drawn(input, output, 0, 0));
            Assert.Equal(0, Cv2.Norm(output.Mat, expected));

            // Empty text draws nothing and returns the input object.
            node.Update(input, V(5, 30), "", HersheyFonts.HersheySimplex, 1, Red, 2, LineTypes.Link8, true, out var passed);
            Assert.Same(input, passed);
            node.Dispose();
        }

        [Fact]
        public void DrawTextsDrawsEveryTextEvenWithOnePosition()
        {
            var input = Input();
            var node = DrawTexts_Jz9ckPuftOlQama02HIPSK.Create(Host.Context());
            // The one position wraps, so both strings are drawn over each other at (5, 30), as the
            // loop below does by hand.
            node.Update(input, S(V(5, 30)), S("-", "|"), HersheyFonts.HersheySimplex, 1, S(Red), 2, LineTypes.Link8, true, out var output);
            using var expected = input.Mat.Clone();
            foreach (var text in new[] { "-", "|" })
                expected.PutText(text, new Point(5, 30), HersheyFonts.HersheySimplex, 1, Scalar.Red, 2, LineTypes.Link8);
            Assert.Equal(Black, Drawn(input, output, 0, 0));
            Assert.Equal(0, Cv2.Norm(output.Mat, expected));
            node.Dispose();
        }

        [Fact]
        public void DrawOpticalFlowScalesSubPixelFlow()
        {
            var input = Input();
            // Every flow vector is (0.4, 0): 0.4 pixels along x, none along y.
            var flow = new CvImage(new Mat(40, 40, OpenCvSharp.MatType.CV_32FC2, new Scalar(0.4, 0)));
            var node = DrawOpticalFlow_LHblgecOszxLftrHKwWFSI.Create(Host.Context());
            node.Update(input, flow, new Color4(0, 1, 0, 1), 10, 20, true, out var output);
            // A green stroke at (23, 20) but black five rows lower: a horizontal line several
            // pixels long from flow of 0.4 pixels, which the test name ties to scaling.
            Assert.True(Drawn(input, output, 23, 20).Item1 > 200);
            Assert.Equal(Black, Host.Pixel(output, 23, 25));
            node.Dispose();
        }
    }
}
