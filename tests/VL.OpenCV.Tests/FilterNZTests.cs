/*
 * Tests the filter nodes N to Z, plus a few others such as GrayScale, the compare operators and
 * Canny. Each test makes a node with Create and a fresh host context, then calls Update with the
 * node's pin values and an apply flag, and reads the result from the out parameter. Most inputs
 * are tiny hand-made images, so every expected value can be traced by hand. Where a node is
 * expected to hand its input back untouched, Assert.Same checks that the very same CvImage
 * instance comes out, not just equal pixels.
 */
using System.Linq;
using OpenCvSharp;
using OpenCvSharp.XImgProc;
using Stride.Core.Mathematics;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Filter;

namespace VL.OpenCV.Tests
{
    /// <summary>The filters N..Z, each run through Create and Update as the host does.</summary>
    public class FilterNZTests
    {
        /// <summary>A one channel image, row by row.</summary>
        static CvImage Gray(params byte[][] rows)
        {
            // The height is the number of rows and the width is taken from the first row, so every
            // later row must be at least that long or the indexing fails.
            var mat = new Mat(rows.Length, rows[0].Length, OpenCvSharp.MatType.CV_8UC1);
            for (var y = 0; y < rows.Length; y++)
                for (var x = 0; x < rows[0].Length; x++)
                    mat.Set(y, x, rows[y][x]);
            // The Mat is wrapped as it is; Set writes one byte per pixel because the type is
            // single channel 8-bit.
            return new CvImage(mat);
        }

        /// <summary>
        /// Reads the image back as rows of bytes with At&lt;byte&gt;, so it is only meaningful for
        /// single channel 8-bit results. Tests compare whole rows or whole images with it.
        /// </summary>
        static byte[][] Values(CvImage image) => Enumerable.Range(0, image.Height)
            .Select(y => Enumerable.Range(0, image.Width).Select(x => image.Mat.At<byte>(y, x)).ToArray()).ToArray();

        /// <summary>
        /// Only shortens array literals, so that expected images read row by row in the test code.
        /// </summary>
        static byte[] Row(params byte[] values) => values;

        /// <summary>
        /// The image is shared static state across tests, so no test may write into it. RotateStep
        /// and Flip hand this instance back unchanged in some cases, which the Assert.Same checks
        /// rely on.
        /// </summary>
        static readonly CvImage Corners = Gray(Row(1, 2, 3), Row(4, 5, 6));

        [Fact]
        public void NormalizeStretchesTheValuesToAlphaBeta()
        {
            var node = Normalize_Neqzf9oYlR4L664Guhha4K.Create(Host.Context());
            // With alpha 0, beta 255 and MinMax, the minimum 50 maps to 0 and the maximum 150 maps
            // to 255. The middle value 90 gives (90 - 50) / 100 * 255 = 102.
            node.Update(Gray(Row(50, 90, 150)), 0, 255, NormTypes.MinMax, VL.OpenCV.MatType.CV_8UC1, true, out var output);
            Assert.Equal(new byte[] { 0, 102, 255 }, Values(output)[0]);

            // At the pin's default Destination Type (Unknown), a float image stays float.
            var pin = typeof(Normalize_Neqzf9oYlR4L664Guhha4K).GetMethod("Update").GetParameters().Single(p => p.Name == "Destination_Type_In");
            // The default is read from the SerializedDefaultValueAttribute on the Update parameter
            // and deserialized the way the host would. The test therefore follows whatever default
            // the node declares, not a literal copied into the test.
            var byDefault = VL.AppServices.CompilationHelper.Deserialize<VL.OpenCV.MatType>(
                ((VL.AppServices.CompilerServices.SerializedDefaultValueAttribute)pin.GetCustomAttributes(false).Single()).Value, false);
            // The row becomes 2, 4, 6 once the two Set calls below have run. Normalised to 0..1
            // that gives 0, 0.5, 1, so the middle value shows whether the float precision
            // survived.
            var floats = new Mat(1, 3, OpenCvSharp.MatType.CV_32FC1, new Scalar(2));
            floats.Set(0, 1, 4f);
            floats.Set(0, 2, 6f);
            node.Update(new CvImage(floats), 0, 1, NormTypes.MinMax, byDefault, true, out var normalized);
            Assert.Equal(OpenCvSharp.MatType.CV_32FC1, normalized.Mat.Type());
            Assert.Equal(0.5f, normalized.Mat.At<float>(0, 1));
            node.Dispose();
        }

        [Fact]
        public void ResizeBothVersionsScaleToTheGivenSize()
        {
            var resize = Resize_E4ChFH5oFACOIkmMd3b7IM.Create(Host.Context());
            // The input has one colour everywhere, so any pixel of the 4x3 result must keep (1, 2,
            // 3) whichever source pixel nearest-neighbour picks.
            resize.Update(Host.Image(8, 6, 1, 2, 3), new Int2(4, 3), InterpolationFlags.Nearest, true, out var output);
            Assert.Equal((4, 3), (output.Width, output.Height));
            Assert.Equal(new Vec3b(1, 2, 3), Host.Pixel(output, 3, 2));

            var widthHeight = Resize_Width_Height_E4ChFH5oFACOIkmMd3b7IM.Create(Host.Context());
            // This variant takes width and height as two separate numbers, here 16 and 2, instead
            // of one Int2.
            widthHeight.Update(Host.Image(8, 6, 1, 2, 3), 16, 2, InterpolationFlags.Linear, true, out var wide);
            Assert.Equal((16, 2), (wide.Width, wide.Height));
        }

        [Fact]
        public void GrayScaleWeighsTheColours()
        {
            var node = GrayScale_JcEeuSJYLpWNpDnveJsS1I.Create(Host.Context());
            node.Update(Host.Image(4, 4, 10, 20, 30), ColorConversionSourceCodes.BGR, true, out var output);
            Assert.Equal(1, output.Mat.Channels());
            // With B = 10, G = 20 and R = 30 the weighted sum is 1.14 + 11.74 + 8.97 = 21.85,
            // which rounds to 22.
            Assert.Equal(22, output.Mat.At<byte>(1, 1)); // 0.114 B + 0.587 G + 0.299 R
        }

        [Fact]
        public void CompareNodesGive255WhereTheRuleHolds()
        {
            var a = Gray(Row(1, 5, 9));
            var b = Gray(Row(5, 5, 5));
            // Comparing 1, 5, 9 with 5, 5, 5 element by element: only the middle pixels are equal,
            // 9 > 5 holds only at the end, and 1 < 5 holds only at the start. Each true result is
            // written as 255.
            OperatorEquals_DQ8PsY8x4HBQR1DTGP9x93.Create(Host.Context()).Update(a, b, true, out var equal);
            OperatorGreater_GsKGqDT5NrgL9cVqzrVeMu.Create(Host.Context()).Update(a, b, true, out var greater);
            OperatorLess_H2thMfghgmDOnYBOD0ngoX.Create(Host.Context()).Update(a, b, true, out var less);
            Assert.Equal(new byte[] { 0, 255, 0 }, Values(equal)[0]);
            Assert.Equal(new byte[] { 0, 0, 255 }, Values(greater)[0]);
            Assert.Equal(new byte[] { 255, 0, 0 }, Values(less)[0]);
        }

        [Fact]
        public void OpticalFlowFindsTheShiftOfABlob()
        {
            CvImage Frame(int x)
            {
                var mat = new Mat(48, 48, OpenCvSharp.MatType.CV_8UC3, Scalar.Black);
                // A filled circle of radius 8 with its edges softened by the blur, so that
                // Farneback has gradients to follow.
                Cv2.Circle(mat, new OpenCvSharp.Point(x, 24), 8, Scalar.White, -1);
                Cv2.GaussianBlur(mat, mat, new Size(9, 9), 3);
                return new CvImage(mat);
            }
            var node = OpticalFlow_Farneback_2_Images_TAzue2mkLMwMI19wLfENIB.Create(Host.Context());
            // The blob moves 3 pixels right between the two frames. At a pixel inside it the flow
            // should therefore be about +3 in x and close to 0 in y.
            node.Update(Frame(20), Frame(23), true, out var flow);
            Assert.Equal(OpenCvSharp.MatType.CV_32FC2, flow.Mat.Type());
            // At takes row then column, so this reads row 24 and column 21, which lies inside the
            // blob in both frames.
            var atBlob = flow.Mat.At<Vec2f>(24, 21);
            Assert.InRange(atBlob.Item0, 2f, 4f);
            Assert.InRange(atBlob.Item1, -0.5f, 0.5f);
        }

        [Fact]
        public void RotateStepTurnsCounterClockwiseInQuarterTurns()
        {
            var node = RotateStep_THg8H6uyWRDQdkiyUvJtLX.Create(Host.Context());
            // One quarter turn counter-clockwise sends the last column 3, 6 to the top row. The
            // 2x3 image becomes 3x2.
            node.Update(Corners, 1, true, out var once);
            Assert.Equal(new[] { Row(3, 6), Row(2, 5), Row(1, 4) }, Values(once));
            node.Update(Corners, 2, true, out var twice);
            Assert.Equal(new[] { Row(6, 5, 4), Row(3, 2, 1) }, Values(twice));
            // Three quarter turns equal one clockwise turn, so the first column 1, 4 becomes the
            // top row read bottom to top.
            node.Update(Corners, 3, true, out var back);
            Assert.Equal(new[] { Row(4, 1), Row(5, 2), Row(6, 3) }, Values(back));
            node.Update(Corners, 4, true, out var round);
            // Four quarter turns are a full turn, and the node returns its input instance instead
            // of a rotated copy.
            Assert.Same(Corners, round);
        }

        [Fact]
        public void SobelDerivesAlongX()
        {
            // A ramp rising 10 per column: the 3x3 kernel gives 2 * 10 * 4 = 80, times the default scale 2.
            var ramp = Gray(Enumerable.Range(0, 5).Select(_ => Row(0, 10, 20, 30, 40)).ToArray());
            var node = Sobel_HnoDgJ45p8IMzlCh68Ytg8.Create(Host.Context());
            // The result 160 still fits in a byte, so the 8-bit output holds the exact value
            // without saturating.
            node.Update(ramp, 1, 0, 2, SobelKSize.Three, 0, true, out var output);
            Assert.Equal(160, output.Mat.At<byte>(2, 2));
        }

        [Fact]
        public void StereoSGBMMatcherFindsTheDisparityOfAShiftedTexture()
        {
            var left = new Mat(64, 128, OpenCvSharp.MatType.CV_8UC1);
            Cv2.Randu(left, 0, 255);
            var right = new Mat(64, 128, OpenCvSharp.MatType.CV_8UC1, Scalar.Black);
            // The right image holds the left texture moved 8 pixels to the left, so a matched
            // pixel sits 8 columns further left in the right image and the true disparity is 8.
            left[new Rect(8, 0, 120, 64)].CopyTo(right[new Rect(0, 0, 120, 64)]);
            var node = StereoSGBMMatcher.Create(Host.Context());
            node.Update(new CvImage(left), new CvImage(right), 0, 16, 5, 0, 0, 0, 0, 0, 0, 0, StereoSGBMMode.SGBM, out var disparity);
            Assert.Equal(OpenCvSharp.MatType.CV_16SC1, disparity.Mat.Type());
            Assert.Equal(8 * 16, disparity.Mat.At<short>(32, 64)); // fixed point, 4 fractional bits
        }

        [Fact]
        public void TransformPerspectiveMovesByTheTranslationAndPassesIdentityThrough()
        {
            var input = Gray(Row(0, 0, 9, 0, 0, 0));
            var node = Transform_Perspective_LuildhT7H2cL6Y5zkyI25e.Create(Host.Context());
            // The constructor takes the Stride matrix row by row, so the 2 lands in M41, the x
            // translation. The 9 at column 2 should therefore land at column 4.
            var shift = new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 2, 0, 0, 1);
            node.Update(input, shift, InterpolationFlags.Nearest, BorderTypes.Constant, true, out var moved);
            Assert.Equal(Row(0, 0, 0, 0, 9, 0), Values(moved)[0]);

            node.Update(input, new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1), InterpolationFlags.Nearest, BorderTypes.Constant, true, out var same);
            // An identity matrix changes nothing, and the node hands back its input instance.
            Assert.Same(input, same);
        }

        [Fact]
        public void TransposeSwapsRowsAndColumns()
        {
            Transpose_Fu6sU27UQ83MeLM7W9jL63.Create(Host.Context()).Update(Corners, true, out var output);
            // Transposing the 2x3 Corners gives a 3x2 image whose rows are the former columns.
            Assert.Equal(new[] { Row(1, 4), Row(2, 5), Row(3, 6) }, Values(output));
        }

        [Fact]
        public void FlipSwapsTheFirstAndLastColumnAndPassesThroughWhenNotApplied()
        {
            var node = FlipNode.Create(Host.Context());
            // FlipMode.Y mirrors left to right here: each row is reversed and the row order is
            // kept.
            node.Update(Corners, FlipMode.Y, true, out var flipped);
            Assert.Equal(new[] { Row(3, 2, 1), Row(6, 5, 4) }, Values(flipped));

            node.Update(Corners, FlipMode.Y, false, out var passed);
            // With the apply flag false the node returns its input instance instead of a flipped
            // copy.
            Assert.Same(Corners, passed);
        }

        [Fact]
        public void XorAndMultiplyCombineTwoImages()
        {
            // 1100 XOR 1010 keeps only the bits set in exactly one operand, which gives 0110, that
            // is 6.
            XorFilter.Create(Host.Context()).Update(Gray(Row(0b1100)), Gray(Row(0b1010)), true, out var xor);
            Assert.Equal(0b0110, xor.Mat.At<byte>(0, 0));

            // The third argument scales the product: 100 * 200 = 20000, times 1/255 gives 78.4,
            // which is stored as 78.
            Multiply_TweR2uJQbS2QZIRk7jtbNU.Create(Host.Context()).Update(Gray(Row(100)), Gray(Row(200)), 1f / 255, true, out var product);
            Assert.Equal(78, product.Mat.At<byte>(0, 0)); // 100 * 200 / 255
        }

        [Fact]
        public void ThinningLeavesALineOnePixelThick()
        {
            var bar = new Mat(11, 20, OpenCvSharp.MatType.CV_8UC1, Scalar.Black);
            // The white bar covers columns 2 to 17 and rows 3 to 7, so it is 5 pixels thick and 16
            // long.
            bar[new Rect(2, 3, 16, 5)].SetTo(Scalar.White);
            var node = Thinning_KfG4XN0OTY4NCyorH6xL8J.Create(Host.Context());
            node.Update(new CvImage(bar), ThinningTypes.ZHANGSUEN, true, out var output);
            var values = Values(output);
            // Range(5, 10) checks columns 5 to 14, away from the bar's ends where the skeleton may
            // fork. Each of these columns must hold exactly one white pixel.
            Assert.All(Enumerable.Range(5, 10), x => Assert.Equal(1, values.Count(r => r[x] == 255)));
        }

        [Fact]
        public void ScalarCompareNodesMapTheThresholdFromUnitRangeTo255()
        {
            var input = Gray(Row(50, 128, 255));
            // The threshold is given in 0..1 and scaled by 255, so 0.5 becomes 127.5. The value
            // 128 is then greater and not less, which the expected rows below show.
            OperatorGreater_Scalar_L0K8mJzTqTUP4YRePfqLGP.Create(Host.Context()).Update(input, 0.5f, true, out var greater);
            OperatorLess_Scalar_Q0SivW7lZ7XPfgu61bsxar.Create(Host.Context()).Update(input, 0.5f, true, out var less);
            // A threshold of 1 scales to 255, so only the pixel with value 255 counts as equal.
            OperatorEquals_Scalar_CxdVqjRLHofPVwLgLvhnqn.Create(Host.Context()).Update(input, 1f, true, out var equal);
            Assert.Equal(new byte[] { 0, 255, 255 }, Values(greater)[0]);
            Assert.Equal(new byte[] { 255, 0, 0 }, Values(less)[0]);
            Assert.Equal(new byte[] { 0, 0, 255 }, Values(equal)[0]);
        }

        [Fact]
        public void InRangeScalarMarksValuesBetweenTheBoundsInEveryChannel()
        {
            var node = InRange_Scalar_KUAFWyTY2JXLvCkvyWOBHN.Create(Host.Context());
            // The bounds 0.25 and 0.75 scale to 63.75 and 191.25. Only 100 lies between them, so
            // 50 and 200 give 0.
            node.Update(Gray(Row(50, 100, 200)), 0.25f, 0.75f, true, out var gray);
            Assert.Equal(new byte[] { 0, 255, 0 }, Values(gray)[0]);
            // A pixel counts only when all three channels lie within the bounds; 100, 150 and 180
            // all do.
            node.Update(Host.Image(2, 2, 100, 150, 180), 0.25f, 0.75f, true, out var colour);
            Assert.Equal(255, colour.Mat.At<byte>(1, 1));
        }

        [Fact]
        public void ResizeScaleMultipliesTheSize()
        {
            var node = Resize_Scale_TEbfTgczAHyMJE0IqUfOVL.Create(Host.Context());
            // The size is multiplied per axis: 8 * 0.5 = 4 columns and 6 * 2 = 12 rows.
            node.Update(Host.Image(8, 6, 1, 2, 3), new Vector2(0.5f, 2), InterpolationFlags.Nearest, true, out var output);
            Assert.Equal((4, 12), (output.Width, output.Height));
            // Here 8 * 0.01 = 0.08 columns, yet the result still has one column, so a tiny scale
            // does not give an empty image.
            node.Update(Host.Image(8, 6, 1, 2, 3), new Vector2(0.01f, 1), InterpolationFlags.Nearest, true, out var thin);
            Assert.Equal((1, 6), (thin.Width, thin.Height));
        }

        [Fact]
        public void ThresholdAtHalfSplitsAt128()
        {
            var node = Threshold_QCE7TLmXaeMLhgQfVn7RrO.Create(Host.Context());
            // The threshold 0.5 scales to 127.5, so 100 falls below it and 200 above it.
            node.Update(Gray(Row(100, 200)), 0.5f, ThresholdTypes.Binary, true, out var output);
            Assert.Equal(new byte[] { 0, 255 }, Values(output)[0]);
        }

        [Fact]
        public void CannyFindsTheBorderOfASquareAndMakesAnEvenApertureOdd()
        {
            var square = new Mat(20, 20, OpenCvSharp.MatType.CV_8UC1, Scalar.Black);
            square[new Rect(5, 5, 10, 10)].SetTo(Scalar.White);
            var node = Canny_AsgLm6m85htLLuMUrxCZPD.Create(Host.Context());
            // The square spans rows and columns 5 to 14. Its centre (10, 10) is flat and gives no
            // edge, while row 10 crosses the left and right borders.
            node.Update(new CvImage(square), 100, 40, 3, true, out var three);
            var edges = Values(three);
            Assert.Equal(0, edges[10][10]);
            Assert.Contains(edges[10], v => v == 255);
            // An aperture of 4 must give exactly the same edges as 3, which shows that the node
            // turns the even value into a usable odd one instead of failing.
            node.Update(new CvImage(square), 100, 40, 4, true, out var four);
            Assert.Equal(edges, Values(four));
        }

        [Fact]
        public void RidgeMarksTheMiddleOfADarkLineAndTakesTheDefaultForAnUnknownKsize()
        {
            var line = new Mat(15, 15, OpenCvSharp.MatType.CV_8UC1, Scalar.White);
            line.Col(7).SetTo(Scalar.Black);
            var node = Ridge_CHclekIfPhIMNeqsqNONY1.Create(Host.Context());
            // The black column 7 in a white image is a dark line, so on row 7 only that column
            // should be marked 255.
            node.Update(new CvImage(line), 1, 1, 3, 1, 0, true, out var output);
            var expected = Enumerable.Range(0, 15).Select(x => x == 7 ? (byte)255 : (byte)0).ToArray();
            Assert.Equal(expected, Values(output)[7]);
            // A ksize of 4 must give the same output as 3, so the unknown value falls back to the
            // node's default here.
            node.Update(new CvImage(line), 1, 1, 4, 1, 0, true, out var unknownKsize);
            Assert.Equal(Values(output), Values(unknownKsize));
        }
    }
}
