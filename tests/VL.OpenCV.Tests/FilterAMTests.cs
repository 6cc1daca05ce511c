/*
 * Drives filter nodes through Create and Update on small synthetic images and checks single pixel
 * values that can be worked out by hand. Several tests also pass the enable flag false and expect
 * the very input object back. Stateful nodes (the averager, the background subtractors and the
 * frame differences) are fed frames in order on one instance, because each output depends on
 * earlier Update calls.
 */
using System;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Filter;

namespace VL.OpenCV.Tests
{
    /// <summary>The nodes of src/Filter from A to M, run through Create/Update as the host does.</summary>
    public class FilterAMTests
    {
        /// <summary>
        /// Mat.At takes row then column, so x and y swap here; it reads one byte, so it suits
        /// single-channel 8-bit images and masks.
        /// </summary>
        static byte Gray(CvImage image, int x, int y) => image.Mat.At<byte>(y, x);

        /// <summary>A black 3 channel image with a white square from (8, 8) to (15, 15) where square is set.</summary>
        static CvImage Scene(bool square)
        {
            var image = Host.Image(24, 24, 0, 0, 0);
            if (square)
                image.Mat[new Rect(8, 8, 8, 8)].SetTo(Scalar.All(255));
            return image;
        }

        /// <summary>Learns a black background over the frames, then shows the square: gives the foreground mask.</summary>
        static CvImage Foreground(int frames, Func<CvImage, CvImage> subtract)
        {
            // Results for the background frames are dropped; only the mask for the frame with the
            // square comes back.
            for (int i = 0; i < frames; i++)
                subtract(Scene(false));
            return subtract(Scene(true));
        }

        [Fact]
        public void ApplyColorMapColoursGrayValues()
        {
            var node = ApplyColorMap2.Create(Host.Context());
            node.Update(Host.Gray(4, 4, 0), ColormapTypes.Autumn, true, out var output);
            // The Autumn map sends gray 0 to pure red, (0, 0, 255) in blue, green, red order.
            Assert.Equal(new Vec3b(0, 0, 255), Host.Pixel(output, 1, 1));
        }

        [Fact]
        public void AverageWeighsTheLastFramesEqually()
        {
            var node = Average_RJ8O2K5BxXpOAMruaDRPSa.Create(Host.Context());
            // With a window of 2 the sum is divided by 2 even while only one frame is queued: 100
            // / 2 = 50, then (100 + 200) / 2 = 150, then (200 + 50) / 2 = 125.
            node.Update(Host.Image(4, 4, 100, 100, 100), 2, true, out var first);
            Assert.Equal(new Vec3b(50, 50, 50), Host.Pixel(first, 0, 0));
            node.Update(Host.Image(4, 4, 200, 200, 200), 2, true, out var second);
            Assert.Equal(new Vec3b(150, 150, 150), Host.Pixel(second, 0, 0));
            // The queue keeps two frames: the first one has dropped out.
            node.Update(Host.Image(4, 4, 50, 50, 50), 2, true, out var third);
            Assert.Equal(new Vec3b(125, 125, 125), Host.Pixel(third, 0, 0));

            var input = Host.Image(4, 4, 1, 1, 1);
            node.Update(input, 2, false, out var passed);
            Assert.Same(input, passed);

            var floats = Average_RJ8O2K5BxXpOAMruaDRPSa.Create(Host.Context());
            // The same rule on a float image: 0.5 / 2 = 0.25.
            floats.Update(new CvImage(new Mat(4, 4, OpenCvSharp.MatType.CV_32FC1, new Scalar(0.5))), 2, true, out var averaged);
            Assert.Equal(0.25f, averaged.Mat.At<float>(0, 0));
        }

        [Fact]
        public void BackgroundSubtractorsMarkTheNewSquare()
        {
            var gmg = BackgroundSubtractor_GMG_Dw2sY4uSBMEOzfvJrAbVnw.Create(Host.Context());
            var knn = BackgroundSubtractor_KNN_RAO6QEKUbBiMC4sldxieHb.Create(Host.Context());
            var mog = BackgroundSubtractor_MOG_AvWWcinRYuUMmrIv0eT0Ys.Create(Host.Context());
            // Each subtractor sees ten black frames, then the frame with the square; its mask must
            // be 255 inside the square at (12, 12) and 0 in the background at (2, 2).
            var masks = new[]
            {
                Foreground(10, i => { gmg.Update(i, 5, 0.8f, true, out var o); return o; }),
                Foreground(10, i => { knn.Update(i, 500, 400, true, true, out var o); return o; }),
                Foreground(10, i => { mog.Update(i, 200, 0.7f, 5, 0, true, out var o); return o; }),
            };
            foreach (var mask in masks)
            {
                Assert.Equal(255, Gray(mask, 12, 12));
                Assert.Equal(0, Gray(mask, 2, 2));
            }
        }

        [Fact]
        public void AndAndOrCombineTheBits()
        {
            BitwiseAndFilter.Create(Host.Context()).Update(Host.Gray(4, 4, 12), Host.Gray(4, 4, 10), true, out var and);
            BitwiseOrFilter.Create(Host.Context()).Update(Host.Gray(4, 4, 12), Host.Gray(4, 4, 10), true, out var or);
            // 12 is 1100 and 10 is 1010 in binary: AND gives 1000 = 8, and OR gives 1110 = 14.
            Assert.Equal(8, Gray(and, 1, 1));
            Assert.Equal(14, Gray(or, 1, 1));
        }

        [Fact]
        public void BrightnessScalesAndContrastOffsetsInUnitsOf255()
        {
            var node = BrightnessAndContrast_IwUmi3NQFNfLoWgZ9j8QS3.Create(Host.Context());
            node.Update(Host.Gray(4, 4, 10), 2, 0.2f, true, out var output);
            // 10 × 2 + 0.2 × 255 = 20 + 51 = 71, so the first value scales and the second is an
            // offset in units of 255.
            Assert.Equal(71, Gray(output, 0, 0));
        }

        [Fact]
        public void ConvertColorConvertsDirectlyOrThroughBgr()
        {
            var node = ConvertColor_JSn2cxdx92ZPCXLQXXtL13.Create(Host.Context());
            node.Update(Host.Image(4, 4, 0, 0, 255), ColorConversionSourceCodes.BGR, ColorConversionTargetCodes.GRAY, 0, true, false, out var gray);
            Assert.Equal(1, gray.Mat.Channels());
            // Pure red (0, 0, 255) to gray takes 0.299 × 255 ≈ 76.
            Assert.Equal(76, Gray(gray, 0, 0));

            // OpenCV has no GRAY2HSV: the conversion goes GRAY -> BGR -> HSV.
            node.Update(Host.Gray(4, 4, 100), ColorConversionSourceCodes.GRAY, ColorConversionTargetCodes.HSV, 0, true, false, out var hsv);
            // Gray 100 becomes BGR (100, 100, 100), which in HSV is hue 0, saturation 0, value
            // 100.
            Assert.Equal(new Vec3b(0, 0, 100), Host.Pixel(hsv, 0, 0));
        }

        [Fact]
        public void ConvertToChangesTheElementType()
        {
            var node = ConvertTo_NyAMjX7u466OJFAraD7Uk7.Create(Host.Context());
            // VL.OpenCV.MatType names the target type; 10, 20 and 30 carry over unscaled into
            // floats.
            node.Update(Host.Image(4, 4, 10, 20, 30), VL.OpenCV.MatType.CV_32FC3, out var output);
            Assert.Equal(OpenCvSharp.MatType.CV_32FC3, output.Mat.Type());
            Assert.Equal(new Vec3f(10, 20, 30), output.Mat.At<Vec3f>(2, 2));
        }

        [Fact]
        public void CropCutsTheRoiClippedToTheImage()
        {
            var input = Host.Image(8, 6, 0, 0, 0);
            // The image is 8 wide and 6 high, as the clipped size below shows; Set marks row 2,
            // column 3.
            input.Mat.Set(2, 3, new Vec3b(1, 2, 3));
            var node = Crop_CfpRtCWeyreMngIpt2M5oj.Create(Host.Context());
            node.Update(input, new RectangleF(2, 1, 3, 2), true, out var cropped, out var success);
            Assert.True(success);
            Assert.Equal(new Size(3, 2), cropped.Mat.Size());
            // The ROI starts at column 2, row 1, so the mark lands at column 3 - 2 = 1, row 2 - 1
            // = 1 of the crop.
            Assert.Equal(new Vec3b(1, 2, 3), Host.Pixel(cropped, 1, 1));

            node.Update(input, new RectangleF(6, 4, 10, 10), true, out var clipped, out _);
            // A 10 by 10 ROI at (6, 4) is clipped to 8 - 6 = 2 wide and 6 - 4 = 2 high.
            Assert.Equal(new Size(2, 2), clipped.Mat.Size());

            // An empty ROI, or one outside the image, crops nothing: the input passes through.
            node.Update(input, new RectangleF(20, 20, 4, 4), true, out var passed, out var outside);
            Assert.False(outside);
            Assert.Same(input, passed);
        }

        [Fact]
        public void DifferenceIsAbsolute()
        {
            var node = Difference_UrvGLneiedXOzaxiIrESQb.Create(Host.Context());
            node.Update(Host.Image(4, 4, 10, 50, 0), Host.Image(4, 4, 30, 20, 0), true, out var output);
            // Absolute difference per channel: |10 - 30| = 20, |50 - 20| = 30, |0 - 0| = 0.
            Assert.Equal(new Vec3b(20, 30, 0), Host.Pixel(output, 3, 3));
        }

        [Fact]
        public void BilateralSmoothsNoiseButKeepsEdges()
        {
            // Left half 0, right half 200 from column 8 on, and one noisy 240 at column 12, row 4.
            var input = Host.Gray(16, 8, 0);
            input.Mat[new Rect(8, 0, 8, 8)].SetTo(Scalar.All(200));
            input.Mat.Set<byte>(4, 12, 240);
            var node = Bilateral_HuBiXg7btxeO6il7HmJoxY.Create(Host.Context());
            node.Update(input, 5, 30, 30, BorderTypes.Reflect101, true, out var output);
            // The noise pixel is pulled toward its 200 neighbours, while both sides of the edge
            // keep their values: 0 at column 7 and about 200 at column 8.
            Assert.InRange(Gray(output, 12, 4), 200, 230);
            Assert.Equal(0, Gray(output, 7, 4));
            Assert.InRange(Gray(output, 8, 1), 199, 201);
        }

        [Fact]
        public void GammaMapsEveryValueThroughThePowerCurve()
        {
            var input = Host.Gray(256, 1, 0);
            // A ramp: column i holds value i, so each output column shows the curve at that input.
            for (int i = 0; i < 256; i++)
                input.Mat.Set(0, i, (byte)i);
            var node = Gamma_LIsDbAH6T2OO4MvOo1nwi8.Create(Host.Context());
            node.Update(input, 2, true, out var output);
            // Gamma 2: (128 / 255)² × 255 ≈ 64.25, stored as 64; 0 and 255 map to themselves.
            Assert.Equal(64, Gray(output, 128, 0));
            Assert.Equal(0, Gray(output, 0, 0));
            Assert.Equal(255, Gray(output, 255, 0));
        }

        [Fact]
        public void InRangeTestsEachPixelAgainstTheBoundImages()
        {
            var node = InRangeFilter.Create(Host.Context());
            node.Update(Host.Gray(4, 4, 50), Host.Gray(4, 4, 40), Host.Gray(4, 4, 60), true, out var inside);
            // 50 lies between the bounds 40 and 60, giving 255; 70 lies above 60, giving 0.
            Assert.Equal(255, Gray(inside, 0, 0));
            node.Update(Host.Gray(4, 4, 70), Host.Gray(4, 4, 40), Host.Gray(4, 4, 60), true, out var outside);
            Assert.Equal(0, Gray(outside, 0, 0));

            var input = Host.Gray(4, 4, 1);
            node.Update(input, input, input, false, out var passed);
            Assert.Same(input, passed);
        }

        [Fact]
        public void InRange3ComponentsNeedsAllThreeInRange()
        {
            var node = InRange__3Components_A21QqXBMM46LHyfwlTxwFT.Create(Host.Context());
            var input = Host.Image(4, 4, 10, 100, 200);
            // Input blue, green, red (10, 100, 200); read as lower bounds (0, 90, 190) and upper
            // bounds (20, 110, 210), every channel is inside. The second call lowers only the last
            // bound to 150, below the red value 200, so the mask turns 0.
            node.Update(input, 0, 90, 190, 20, 110, 210, true, out var inside);
            Assert.Equal(255, Gray(inside, 0, 0));
            node.Update(input, 0, 90, 190, 20, 110, 150, true, out var outside);
            Assert.Equal(0, Gray(outside, 0, 0));
        }

        [Fact]
        public void LutLooksUpEachChannelAndPadsTheTableWithBlack()
        {
            var colors = VL.Lib.Collections.Spread.Create(new[] { new Color4(1, 0, 0, 1), new Color4(0, 1, 0, 1) });
            var node = LutFilter.Create(Host.Context());
            // Each output channel takes its own component of the looked-up colour: blue gets red's
            // blue 0, green gets green's green 255, and red gets the black padding's 0.
            node.Update(Host.Image(4, 4, 0, 1, 5), colors, true, out var output);
            // Blue looks up entry 0 (red), green entry 1 (green), red entry 5 (padding).
            Assert.Equal(new Vec3b(0, 255, 0), Host.Pixel(output, 0, 0));
            node.Update(Host.Image(4, 4, 0, 0, 0), colors, true, out var red);
            // All channels index entry 0, red, so only the red channel gets 255.
            Assert.Equal(new Vec3b(0, 0, 255), Host.Pixel(red, 0, 0));
        }

        [Fact]
        public void KernelIsTheStructuringElementAtLeastOnePixelWide()
        {
            var node = MorphologicalKernel.Create(Host.Context());
            node.Update(MorphShapes.Ellipse, new Int2(5, 5), out var ellipse);
            Assert.Equal(new Size(5, 5), ellipse.Mat.Size());
            // Kernel values are 0 and 1, not 255: the 5 by 5 ellipse leaves its corner out and has
            // its centre in.
            Assert.Equal(0, Gray(ellipse, 0, 0));
            Assert.Equal(1, Gray(ellipse, 2, 2));
            // A size of (0, -3) is raised to the 1 by 1 minimum.
            node.Update(MorphShapes.Rect, new Int2(0, -3), out var smallest);
            Assert.Equal(new Size(1, 1), smallest.Mat.Size());
        }
    

        [Fact]
        public void InsertPastesTheSourceIntoACopyAtThePosition()
        {
            var input = Host.Image(8, 8, 0, 0, 0);
            var node = Insert_LfcgLq2XD6DMRTe2ZVGUR8.Create(Host.Context());
            node.Update(input, Host.Image(2, 2, 10, 20, 30), new Vector2(3.7f, 2.2f), true, out var output);
            // The position (3.7, 2.2) is truncated to column 3, row 2, not rounded to column 4;
            // the 2 by 2 source covers (3, 2) to (4, 3), so (5, 2) stays black.
            Assert.Equal(new Vec3b(10, 20, 30), Host.Pixel(output, 3, 2));
            Assert.Equal(new Vec3b(10, 20, 30), Host.Pixel(output, 4, 3));
            Assert.Equal(new Vec3b(0, 0, 0), Host.Pixel(output, 5, 2));
            // The paste goes into a copy, and the input stays black.
            Assert.Equal(new Vec3b(0, 0, 0), Host.Pixel(input, 3, 2));

            // A source of another type leaves the copy as it was.
            node.Update(input, Host.Gray(2, 2, 99), new Vector2(0, 0), true, out var other);
            Assert.Equal(new Vec3b(0, 0, 0), Host.Pixel(other, 0, 0));
        }

        [Fact]
        public void FrameDifferenceIsTheChangeSinceThePreviousFrame()
        {
            var node = FrameDifference.Create(Host.Context());
            // The first frame has nothing before it and yields 0; the next gives |30 - 10| = 20.
            node.Update(Host.Gray(4, 4, 10), true, out var first);
            Assert.Equal(0, Gray(first, 0, 0));
            node.Update(Host.Gray(4, 4, 30), true, out var second);
            Assert.Equal(20, Gray(second, 0, 0));
            var input = Host.Gray(4, 4, 5);
            node.Update(input, false, out var passed);
            Assert.Same(input, passed);
        }

        [Fact]
        public void FrameDifferenceFilterEqualsSkipsARepeatedFrame()
        {
            // A fresh node for each setting; second is passed twice as the same image object.
            foreach (var filterSame in new[] { true, false })
            {
                var node = FrameDifference_FilterEquals_IKGNiYMBdVLNoaZrgYZ0PE.Create(Host.Context());
                var second = Host.Gray(4, 4, 30);
                node.Update(Host.Gray(4, 4, 10), filterSame, true, out _);
                node.Update(second, filterSame, true, out var changed);
                Assert.Equal(20, Gray(changed, 0, 0));
                node.Update(second, filterSame, true, out var repeated);
                // With filterSame true the repeat is skipped and the last difference, 20, stays;
                // with false the frame is compared with itself, giving 0.
                Assert.Equal(filterSame ? 20 : 0, Gray(repeated, 0, 0));
            }
        }

        [Fact]
        public void AddWeightedMapsGammaFromUnitsTo255()
        {
            var node = AddWeightedNode.Create(Host.Context());
            node.Update(Host.Gray(4, 4, 100), 0.5f, Host.Gray(4, 4, 200), 0.5f, 0.2f, true, out var output);
            // 0.5 × 100 + 0.5 × 200 + 0.2 × 255 = 50 + 100 + 51 = 201.
            Assert.Equal(201, Gray(output, 0, 0));
        }

        [Fact]
        public void ErodeShrinksTheSquareByOnePixelAnIteration()
        {
            var node = Erode_D8fj8GrXUFOMOmvUlFy3jD.Create(Host.Context());
            node.Update(Scene(true), 1, new Int2(3, 3), MorphShapes.Rect, BorderTypes.Constant, true, out var eroded);
            // One 3 by 3 erosion shrinks the square from 8..15 to 9..14, so its old corner (8, 8)
            // turns black and (9, 9) stays white.
            Assert.Equal(new Vec3b(0, 0, 0), Host.Pixel(eroded, 8, 8));
            Assert.Equal(new Vec3b(255, 255, 255), Host.Pixel(eroded, 9, 9));
            // Negative iterations count as none.
            node.Update(Scene(true), -3, new Int2(3, 3), MorphShapes.Rect, BorderTypes.Constant, true, out var unchanged);
            Assert.Equal(new Vec3b(255, 255, 255), Host.Pixel(unchanged, 8, 8));
        }

        [Fact]
        public void MedianBlurMakesTheKernelOdd()
        {
            var input = Host.Gray(16, 16, 0);
            input.Mat[new Rect(6, 6, 3, 3)].SetTo(Scalar.All(255));
            var node = MedianBlur2.Create(Host.Context());
            // Size 4 must become 3: the 3 by 3 window around (7, 7) is all white, while a 5 by 5
            // one would hold 9 white pixels of 25 and give 0. With 6 the window has at least 25
            // pixels and only 9 white ones, so the median is 0.
            node.Update(input, 4, true, out var three);
            Assert.Equal(255, Gray(three, 7, 7));
            node.Update(input, 6, true, out var five);
            Assert.Equal(0, Gray(five, 7, 7));
        }

        [Fact]
        public void MorphologyExOpenRemovesSpecksAndKeepsTheSquare()
        {
            var input = Scene(true);
            input.Mat.Set(2, 2, new Vec3b(255, 255, 255));
            var node = MorphologyEx_BtfqxleJumiNas4TTvUlUw.Create(Host.Context());
            node.Update(input, MorphTypes.Open, 0, new Int2(3, 3), MorphShapes.Rect, BorderTypes.Constant, true, out var output);
            // Opening with a 3 by 3 rectangle erases the lone white pixel at (2, 2), but the 8 by
            // 8 square survives, corner (8, 8) included.
            Assert.Equal(new Vec3b(0, 0, 0), Host.Pixel(output, 2, 2));
            Assert.Equal(new Vec3b(255, 255, 255), Host.Pixel(output, 8, 8));
        }

        [Fact]
        public void UnsharpMaskSharpensEdgesAndKeepsFlatAreas()
        {
            var input = Host.Gray(16, 4, 50);
            input.Mat[new Rect(8, 0, 8, 4)].SetTo(Scalar.All(150));
            var node = UnsharpMaskNode.Create(Host.Context());
            // Far from the edge the values stay 50 and 150; next to it the dark side undershoots
            // below 50 and the bright side overshoots above 150.
            node.Update(input, 1, 1.5f, 0.5f, 0, true, out var output);
            Assert.Equal(50, Gray(output, 2, 1));
            Assert.Equal(150, Gray(output, 13, 1));
            Assert.True(Gray(output, 7, 1) < 50);
            Assert.True(Gray(output, 8, 1) > 150);
        }
    }
}
