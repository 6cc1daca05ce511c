/*
 * These tests drive the calibration nodes through their Update methods using synthetic input: a
 * drawn chessboard, points projected through a fixed pinhole camera with Cv2.ProjectPoints, and
 * files written to temporary paths. Some nodes may not report a result on the first Update. Those
 * tests call Update repeatedly until a found flag or a changed output appears, with a stopwatch
 * bounding the wait. Because the inputs are known exactly, the results can be checked against
 * exact numbers: corners on pixel edges, and intrinsics near fx = fy = 500 with the principal
 * point at (320, 240). Each test creates its node with Host.Context() and disposes it at the end.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.Lib.Collections;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Calibration;

namespace VL.OpenCV.Tests
{
    public class CalibrationTests
    {
        [Fact]
        public void ViewProjectionReaderReadsSixteenValuesEach()
        {
            var file = Host.TempFile(".txt");
            // Writes the values 1 to 32, one per line, but puts a newline before 5 so that an
            // empty line sits in the middle of the first matrix. The assertions below still expect
            // 1 to 16 and 17 to 32, so the reader must skip the blank line.
            File.WriteAllLines(file, Enumerable.Range(1, 32).Select(i => i == 5 ? "\n" + i : i.ToString()));
            var node = ViewProjectionReader_UMEBGnq1WLoQWlTQ0FMiCK.Create(Host.Context());
            // Only this call passes true. The loop then updates with false until view.M12 shows
            // the 2 from the file, and gives up after 5 seconds.
            node.Update(file, true, out var view, out var projection);
            var watch = Stopwatch.StartNew();
            while (view.M12 != 2 && watch.ElapsedMilliseconds < 5000)
                node.Update(file, false, out view, out projection);
            // Matrix takes its sixteen values row by row, so M12 is the file's second value. The
            // next sixteen values fill the projection, which puts 17 at M11 and 32 at M44.
            Assert.Equal(new Matrix(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16), view);
            Assert.Equal(17, projection.M11);
            Assert.Equal(32, projection.M44);

            // Without a new read the last matrices are held.
            File.Delete(file);
            // The file is gone and no read is asked for, so the output must still be the matrices
            // from the earlier read.
            node.Update(file, false, out var held, out _);
            Assert.Equal(view, held);
            node.Dispose();
        }

        /// <summary>A white image with a board of 7 x 5 squares of 30 pixels (6 x 4 inner corners) from (40, 40).</summary>
        static CvImage Chessboard()
        {
            // The board spans 7 × 30 = 210 pixels across (x 40 to 250) and 5 × 30 = 150 pixels
            // down (y 40 to 190) in a 290 × 230 image, leaving a 40 pixel margin on each side.
            var mat = new Mat(230, 290, OpenCvSharp.MatType.CV_8UC3, Scalar.White);
            // A square is black where x + y is even, so the top-left square is black. Thickness -1
            // fills the rectangle.
            for (int y = 0; y < 5; y++)
                for (int x = 0; x < 7; x++)
                    if ((x + y) % 2 == 0)
                        mat.Rectangle(new Rect(40 + 30 * x, 40 + 30 * y, 30, 30), Scalar.Black, -1);
            // Softens the hard edges with a 3 × 3 Gaussian kernel; sigma 0 lets OpenCV derive the
            // sigma from the kernel size.
            return new CvImage(mat.GaussianBlur(new Size(3, 3), 0));
        }

        /// <summary>Updates the timer-driven node until it reports found, for at most the given time.</summary>
        static bool Poll(System.Func<bool> update, int milliseconds = 5000)
        {
            // Calls update every 10 ms until it returns true or the time runs out.
            var watch = Stopwatch.StartNew();
            while (!update() && watch.ElapsedMilliseconds < milliseconds)
                System.Threading.Thread.Sleep(10);
            // Calls update once more and returns that result, so a result that turns true after
            // the last check of the loop still counts. Captured outputs also come from this final
            // call.
            return update();
        }

        [Fact]
        public void FindChessboardCornersFindsTheInnerCornersAndRefinesThem()
        {
            var node = FindChessboardCorners_Gb1t9SKXO4YNILwhYTTZs9.Create(Host.Context());
            var image = Chessboard();
            Spread<Vector2> corners = null;
            // The closure assigns corners on every call, so after Poll returns, corners holds the
            // outputs of Poll's final update.
            Assert.True(Poll(() => { node.Update(image, new Int2(6, 4), ChessboardFlags.AdaptiveThresh | ChessboardFlags.NormalizeImage, 5, true, true, out corners, out var found); return found; }));
            // A 6 × 4 pattern of inner corners gives 24 points.
            Assert.Equal(24, corners.Count);
            // Refined, every corner lies on the edges between the pixels, at 69.5 + 30 k.
            Assert.All(corners, c => Assert.InRange(System.Math.Abs((c.X - 69.5) / 30 - System.Math.Round((c.X - 69.5) / 30)) * 30, 0, 0.05));
            // The first inner corner is the one between the top-left squares, at (69.5, 69.5).
            Assert.Contains(corners, c => System.Math.Abs(c.X - 69.5) < 0.05 && System.Math.Abs(c.Y - 69.5) < 0.05);

            // A single update with these arguments must report not found and an empty spread, not
            // the corners found earlier.
            node.Update(image, new Int2(6, 4), ChessboardFlags.None, 5, true, false, out var none, out var notFound);
            Assert.False(notFound);
            Assert.Empty(none);
            node.Dispose();
        }

        [Fact]
        public void FindChessboardCornersSBFindsTheInnerCorners()
        {
            var node = FindChessboardCornersSB_GWfIq1l78MQNQhcZZceipL.Create(Host.Context());
            var image = Chessboard();
            Spread<Vector2> corners = null;
            // Polls in the same way as the corner test above, here with the Accuracy flag and
            // without the refinement count.
            Assert.True(Poll(() => { node.Update(image, new Int2(6, 4), ChessboardFlags.Accuracy, true, out corners, out var found); return found; }));
            Assert.Equal(24, corners.Count);
            // The last inner corner is at x = 40 + 30 × 6 − 0.5 = 219.5 and y = 40 + 30 × 4 − 0.5
            // = 159.5.
            Assert.Contains(corners, c => System.Math.Abs(c.X - 219.5) < 0.1 && System.Math.Abs(c.Y - 159.5) < 0.1);
            node.Dispose();
        }

        [Fact]
        public void FindChessboardCornersSBWithNoImageFindsNothing()
        {
            var node = FindChessboardCornersSB_GWfIq1l78MQNQhcZZceipL.Create(Host.Context());
            // A null image must produce not found and an empty spread instead of an exception.
            node.Update(null, new Int2(6, 4), ChessboardFlags.Accuracy, true, out var corners, out var found);
            Assert.False(found);
            Assert.Empty(corners);
            node.Dispose();
        }

        [Fact]
        public void FindChessboardCornersDoesNotFindABoardOfAnotherSize()
        {
            var node = FindChessboardCorners_Gb1t9SKXO4YNILwhYTTZs9.Create(Host.Context());
            // The board has 6 × 4 inner corners, so a 5 × 5 pattern must not be found within 500
            // ms.
            Assert.False(Poll(() => { node.Update(Chessboard(), new Int2(5, 5), ChessboardFlags.AdaptiveThresh, 5, true, true, out _, out var found); return found; }, 500));
            node.Dispose();
        }

        [Fact]
        public void FindChessboardCornersLooksAtTheImageOfTheLatestFrame()
        {
            var node = FindChessboardCorners_Gb1t9SKXO4YNILwhYTTZs9.Create(Host.Context());
            var blank = Host.Image(290, 230, 255, 255, 255);
            // The first 200 ms see only a white image. Switching the same node to the board must
            // then find the board, so the node does not keep analysing the first image.
            Assert.False(Poll(() => { node.Update(blank, new Int2(6, 4), ChessboardFlags.AdaptiveThresh, 5, false, true, out _, out var found); return found; }, 200));
            var board = Chessboard();
            Assert.True(Poll(() => { node.Update(board, new Int2(6, 4), ChessboardFlags.AdaptiveThresh, 5, false, true, out _, out var found); return found; }));
            node.Dispose();
        }

        /// <summary>The test's camera: fx = fy = 500, principal point (320, 240), no distortion, 640 x 480.</summary>
        static readonly double[,] Camera = { { 500, 0, 320 }, { 0, 500, 240 }, { 0, 0, 1 } };

        static Spread<Vector2> Project(Point3f[] points, double rx, double ry, double tz)
        {
            // The rotation vector is (rx, ry, 0.1) and the translation is (−0.1, −0.05, tz), with
            // five zero distortion coefficients. The projected points are returned as a spread of
            // Vector2.
            Cv2.ProjectPoints(points, new[] { rx, ry, 0.1 }, new[] { -0.1, -0.05, tz }, Camera, new double[5], out var image, out _);
            return image.Select(p => new Vector2(p.X, p.Y)).ToSpread();
        }

        static double[] CameraValues(Intrinsics_C intrinsics)
        {
            intrinsics.Split(out var camera, out _);
            // The camera matrix holds fx at (0, 0), fy at (1, 1), cx at (0, 2) and cy at (1, 2).
            return new[] { camera.At<double>(0, 0), camera.At<double>(1, 1), camera.At<double>(0, 2), camera.At<double>(1, 2) };
        }

        [Fact]
        public void CalibrateCameraFindsTheIntrinsicsOfSyntheticViews()
        {
            // A flat 9 × 6 grid of 54 points, 0.03 apart, in the z = 0 plane.
            var board = (from y in Enumerable.Range(0, 6) from x in Enumerable.Range(0, 9) select new Point3f(0.03f * x, 0.03f * y, 0)).ToArray();
            // Five views with different rotations and distances; each tuple is (rx, ry, tz).
            var views = new[] { (0.3, 0.1, 0.8), (-0.3, 0.2, 0.7), (0.1, -0.4, 0.9), (-0.2, -0.3, 0.6), (0.4, 0.3, 1.0) }
                .Select(v => Project(board, v.Item1, v.Item2, v.Item3)).ToSpread();
            var node = CalibrateCamera_EKJ8dLAWtelP8NuHQGvtPZ.Create(Host.Context());
            // Nothing is calibrated before Do (it used to run, and throw, on a first frame without views).
            node.Update(Spread<Vector3>.Empty, Spread<Spread<Vector2>>.Empty, new Int2(1, 1), CalibrationFlags.UseIntrinsicGuess, false, out _, out var none, out _);
            Assert.Empty(none);
            // Do is true here, so the node calibrates the 54 object points against the five views
            // for a 640 × 480 image.
            node.Update(board.Select(p => new Vector3(p.X, p.Y, p.Z)).ToSpread(), views, new Int2(640, 480), CalibrationFlags.UseIntrinsicGuess, true,
                out var intrinsics, out var extrinsics, out var error);
            Assert.Equal(5, extrinsics.Count);
            // The projections are exact and noise-free, so the reprojection error must be close to
            // zero.
            Assert.InRange(error, 0, 0.01);
            var values = CameraValues(intrinsics);
            // Each of fx, fy, cx and cy must be within 1 of the values in the Camera array.
            Assert.Equal(new double[] { 500, 500, 320, 240 }, values, (a, b) => System.Math.Abs(a - b) < 1);

            // Without Do the result is held.
            node.Update(Spread<Vector3>.Empty, Spread<Spread<Vector2>>.Empty, new Int2(640, 480), CalibrationFlags.UseIntrinsicGuess, false,
                out var held, out _, out _);
            // With Do false and empty inputs, the node returns the very same intrinsics instance.
            Assert.Same(intrinsics, held);
            node.Dispose();
        }

        [Fact]
        public void CalibrateProjectorSolvesOneViewOfPointsInDepth()
        {
            // 5 × 4 points on each of three planes at z = 0, 0.2 and 0.4, giving 60 points that
            // are not coplanar and are seen in one view.
            var points = (from z in new[] { 0f, 0.2f, 0.4f } from y in Enumerable.Range(0, 4) from x in Enumerable.Range(0, 5) select new Point3f(0.1f * x, 0.1f * y, z)).ToArray();
            var node = CalibrateProjector_Vjlp8ot4uMTMNfpXeKeRFj.Create(Host.Context());
            node.Update(points.Select(p => new Vector3(p.X, p.Y, p.Z)).ToSpread(), Project(points, 0.2, -0.1, 1.5), new Int2(640, 480), true,
                out var extrinsics, out var intrinsics, out var error);
            // One view gives one extrinsics entry.
            Assert.Single(extrinsics);
            Assert.InRange(error, 0, 0.01);
            Assert.Equal(new double[] { 500, 500, 320, 240 }, CameraValues(intrinsics), (a, b) => System.Math.Abs(a - b) < 1);
            intrinsics.Split(out _, out var distortion);
            // The projection used zero distortion, and the solved distortion coefficients must all
            // be exactly zero.
            Assert.Equal(0, Cv2.CountNonZero(distortion));
            node.Dispose();
        }

        [Fact]
        public void IntrinsicsWriterWritesWhatFileStorageReadsBack()
        {
            var file = Host.TempFile(".yml");
            // Wraps the test's Camera array as a 3 × 3 matrix of doubles.
            var camera = Mat.FromPixelData(3, 3, OpenCvSharp.MatType.CV_64FC1, Camera);
            var distortion = Mat.FromArray(0.1, -0.2, 0, 0, 0.05);
            var intrinsics = Intrinsics_C.Create(Host.Context(), camera, distortion);
            var node = IntrinsicsWriter_UU0iQ6lJ9fIOtuFCa7pGcH.Create(Host.Context());
            // With the last argument false, nothing is written to disk.
            node.Update(file, intrinsics, false);
            Assert.False(File.Exists(file));

            node.Update(file, intrinsics, true);
            using (var storage = new FileStorage(file, FileStorage.Modes.Read))
            {
                // The file must hold the matrices under the keys CameraMatrix and
                // DistortionCoefficients. A norm of zero means the values read back equal the
                // values written.
                Assert.Equal(0, Cv2.Norm(camera, storage["CameraMatrix"].ReadMat()));
                Assert.Equal(0, Cv2.Norm(distortion, storage["DistortionCoefficients"].ReadMat()));
            }
            node.Dispose();
        }

        [Fact]
        public void UndistortLeavesAnImageUnchangedWithoutDistortionAndBendsItWithDistortion()
        {
            var image = Chessboard();
            var camera = Mat.FromPixelData(3, 3, OpenCvSharp.MatType.CV_64FC1, Camera);
            var node = Undistort_OE0W4qU4hfIMfgHOsiocMv.Create(Host.Context());
            // With zero distortion, the infinity norm of 0 means no pixel value changed.
            node.Update(image, Intrinsics_C.Create(Host.Context(), camera, new Mat(1, 5, OpenCvSharp.MatType.CV_64FC1, Scalar.All(0))), true, out var same);
            Assert.Equal(0, Cv2.Norm(image.Mat, same.Mat, NormTypes.INF));

            // A radial coefficient of −0.5 must change at least one pixel value by more than 100.
            node.Update(image, Intrinsics_C.Create(Host.Context(), camera, Mat.FromArray(-0.5, 0, 0, 0, 0)), true, out var bent);
            Assert.True(Cv2.Norm(image.Mat, bent.Mat, NormTypes.INF) > 100);

            node.Update(image, Intrinsics_C.Create(Host.Context(), camera, Mat.FromArray(-0.5, 0, 0, 0, 0)), false, out var passed);
            // With the enable argument false, the node returns the input instance itself.
            Assert.Same(image, passed);
            node.Dispose();
        }
    }
}
