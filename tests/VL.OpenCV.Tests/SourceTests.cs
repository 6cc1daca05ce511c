/*
 * Tests the source nodes: the video reader and player on a small generated video file, the
 * reactive image reader, conversion to and from VL images, the CvImage constructors from arrays,
 * spreads and colours, and VideoSourceToCvImage with a test video source. Pushed results are
 * caught by Received, whose Next blocks until a value arrives or the timeout passes. Video frames
 * are compared by rounded levels, because MJPG is lossy.
 */
using System;
using System.Collections.Concurrent;
using OpenCvSharp;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Source;

namespace VL.OpenCV.Tests
{
    public class SourceTests
    {
        /// <summary>Collects what an observable pushes; Next waits for the next value.</summary>
        sealed class Received<T> : IObserver<T>
        {
            /// <summary>
            /// A blocking collection lets Next wait on the test thread for values that another
            /// thread may push.
            /// </summary>
            readonly BlockingCollection<T> values = new BlockingCollection<T>();
            public void OnNext(T value) => values.Add(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
            /// <summary>
            /// Throws rather than returning a default, so a missing push fails the test instead of
            /// passing a null on.
            /// </summary>
            public T Next(int timeout = 10000) => values.TryTake(out var v, timeout) ? v : throw new TimeoutException();
        }

        /// <summary>Writes a small video: the frames are gray with the levels 0, 20, 40, ...</summary>
        static string WriteVideo(int frames, double fps)
        {
            // Each frame has one gray level, i * 20, in every channel, so a single pixel
            // identifies the frame.
            var file = Host.TempFile(".avi");
            using (var writer = new VideoWriter(file, FourCC.MJPG, fps, new Size(32, 24)))
                for (int i = 0; i < frames; i++)
                    using (var frame = new Mat(24, 32, OpenCvSharp.MatType.CV_8UC3, Scalar.All(i * 20)))
                        writer.Write(frame);
            return file;
        }

        /// <summary>
        /// Reads the first channel at pixel (0, 0); all channels carry the same level.
        /// </summary>
        static int Level(CvImage image) => Host.Pixel(image, 0, 0).Item0;

        [Fact]
        public void VideoReaderPlaysTheFileFrameByFrameAndRewinds()
        {
            var file = WriteVideo(5, 10);
            var reader = VideoReader.Create(Host.Context());
            var levels = new System.Collections.Generic.List<int>();
            bool finished = false;
            // Six updates on a five-frame file: the sixth shows the last frame again and reports
            // finished.
            for (int i = 0; i < 6; i++)
            {
                reader.Update(file, false, true, out var image, out var fps, out var duration, out var position, out finished);
                Assert.Equal(10, fps);
                // The duration is 5 frames / 10 fps = 0.5 seconds.
                Assert.Equal(0.5f, duration, 3);
                levels.Add(Level(image));
            }
            // (l + 5) / 10 * 10 rounds to the nearest ten in integer maths; for example 19 becomes
            // 24 / 10 * 10 = 20, which absorbs the MJPG compression error.
            Assert.Equal(new[] { 0, 20, 40, 60, 80, 80 }, levels.ConvertAll(l => (l + 5) / 10 * 10));
            Assert.True(finished);

            // With the second flag set the reader goes back to the start: the first frame returns
            // and finished is cleared.
            reader.Update(file, true, true, out var first, out _, out _, out _, out finished);
            Assert.False(finished);
            Assert.InRange(Level(first), 0, 5);
            // With the third flag false the reader does not advance and hands back the same
            // instance.
            reader.Update(file, false, false, out var paused, out _, out _, out _, out _);
            Assert.Same(first, paused);
            reader.Dispose();
        }

        [Fact]
        public void ImageReaderReactiveDeliversTheFileImageOnATask()
        {
            var file = Host.TempFile(".png");
            Cv2.ImWrite(file, new Mat(5, 7, OpenCvSharp.MatType.CV_8UC3, new Scalar(1, 2, 3)));
            var reader = ImageReader_Reactive_OiZVAgNhmzQLB8QcEM5hUE.Create(Host.Context());
            // The first call does not read the file yet; it only yields the observable, so the
            // test can subscribe before triggering the read.
            reader.Update(file, ImreadModes.Unchanged, false, out var output);
            var received = new Received<CvImage>();
            using (output.Subscribe(received))
            {
                // The read is triggered here, and the image arrives through the observer, so Next
                // waits for it.
                reader.Update(file, ImreadModes.Unchanged, true, out _);
                var image = received.Next();
                Assert.Equal(7, image.Width);
                Assert.Equal(new Vec3b(1, 2, 3), Host.Pixel(image, 4, 2));
            }
            reader.Dispose();
        }

        [Fact]
        public void ToImageAndFromImageRoundTripAnImageInBothChannelOrders()
        {
            var toImage = _VL_OpenCV_.OpenCV.Conversion.ToImage_AwUGhDWpwS2MznOnC4KGMk.Create(Host.Context());
            // The BGR input (10, 20, 30) becomes bytes R = 30, G = 20, B = 10, followed by an
            // opaque alpha of 255.
            toImage.Update(Host.Image(4, 3, 10, 20, 30), VL.Lib.Basics.Imaging.PixelFormat.R8G8B8A8, out var image);
            Assert.Equal(4, image.Info.Width);
            var bytes = new byte[4];
            using (var data = image.GetData())
                System.Runtime.InteropServices.Marshal.Copy(data.Pointer, bytes, 0, 4);
            Assert.Equal(new byte[] { 30, 20, 10, 255 }, bytes);

            var fromImage = _VL_OpenCV_.OpenCV.Conversion.FromImage_PkAcmTAm33lNoCHir3ioSH.Create(Host.Context());
            fromImage.Update(image, out var back);
            Assert.Equal(3, back.Height);
            // Converting back gives four channels in BGRA order, so the original B, G, R come back
            // with alpha 255 at row 2, column 3.
            Assert.Equal(new Vec4b(10, 20, 30, 255), back.Mat.At<Vec4b>(2, 3));
            fromImage.Dispose();
        }

        [Fact]
        public void CvImageArrayMakesAnImageOverTheArray()
        {
            var node = CvImage_Array_H8B0FM3KK2xOwjTmWT8TNM.Create(Host.Context());
            var data = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            // The bytes fill the 4x2 image row by row.
            node.Update(new Stride.Core.Mathematics.Int2(4, 2), VL.OpenCV.MatType.CV_8UC1, data, out var image);
            Assert.Equal(4, image.Width);
            Assert.Equal(2, image.Height);
            Assert.Equal(OpenCvSharp.MatType.CV_8UC1, image.Mat.Type());
            // Row 1, column 2 is index 1 * 4 + 2 = 6 of the array, which holds 7.
            Assert.Equal(7, image.Mat.At<byte>(1, 2));
        }

        [Fact]
        public void CvImageOfASpreadTakesTheSpreadsValues()
        {
            var node = CvImage_Sa8Hj9xi5LdLpamxVehBQg<float>.Create(Host.Context());
            var data = VL.Lib.Collections.Spread.Create(new[] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f });
            node.Update(new Stride.Core.Mathematics.Int2(2, 3), VL.OpenCV.MatType.CV_32FC1, data, out var image);
            Assert.Equal(3, image.Height);
            Assert.Equal(OpenCvSharp.MatType.CV_32FC1, image.Mat.Type());
            // With width 2 and height 3, row 2, column 1 is index 2 * 2 + 1 = 5 of the spread,
            // which is 5.5.
            Assert.Equal(5.5f, image.Mat.At<float>(2, 1));
        }

        /// <summary>A video source of the test: frames of one colour, pulled or pushed.</summary>
        sealed class ColourSource : VL.Lib.Basics.Video.IVideoSource, VL.Lib.Basics.Video.IVideoPlayer
        {
            /// <summary>
            /// Frames returns this subject only when Push is set and null otherwise, which decides
            /// whether the node pulls with GrabVideoFrame or takes pushed frames.
            /// </summary>
            public readonly System.Reactive.Subjects.Subject<VL.Lib.Basics.Imaging.IImage> Pushed = new System.Reactive.Subjects.Subject<VL.Lib.Basics.Imaging.IImage>();
            public bool Push, Disposed;
            public VL.Lib.Basics.Video.IVideoPlayer Start() => this;
            public VL.Lib.Basics.Imaging.IImage GrabVideoFrame() => Frame(0, 0, 200);
            public IObservable<VL.Lib.Basics.Imaging.IImage> Frames => Push ? Pushed : null;
            public void Dispose() => Disposed = true;
            /// <summary>
            /// The frames are built from BGR test images with the B8G8R8 format, so the channel
            /// order stays B, G, R.
            /// </summary>
            public static VL.Lib.Basics.Imaging.IImage Frame(double b, double g, double r) => Converters.ToImage(Host.Image(2, 2, b, g, r), VL.Lib.Basics.Imaging.PixelFormat.B8G8R8, true);
        }

        [Fact]
        public void VideoSourceToCvImagePullsOrTakesPushedFramesAndFallsBack()
        {
            var node = VideoSourceToCvImage_R231iKH8a8BMhyh0f9zMYe.Create(Host.Context());
            var fallback = Host.Image(1, 1, 9, 9, 9);
            // A null source gives the fallback instance itself.
            node.Update(null, fallback, true, out var none);
            Assert.Same(fallback, none);

            var pulled = new ColourSource();
            // The pulling source gives B = 0, G = 0, R = 200 at every pixel.
            node.Update(pulled, fallback, true, out var frame);
            Assert.Equal(new Vec3b(0, 0, 200), Host.Pixel(frame, 1, 1));

            var pushing = new ColourSource { Push = true };
            // Switching to another source disposes the previous player. No frame has been pushed
            // yet, so the fallback comes out.
            node.Update(pushing, fallback, true, out var beforePush);
            Assert.True(pulled.Disposed);
            Assert.Same(fallback, beforePush);
            pushing.Pushed.OnNext(ColourSource.Frame(50, 0, 0));
            // The frame pushed above is taken on this update, and its B channel of 50 shows it
            // came from the push.
            node.Update(pushing, fallback, true, out var pushed);
            Assert.Equal(new Vec3b(50, 0, 0), Host.Pixel(pushed, 0, 0));
            node.Dispose_();
        }

        /// <summary>Updates the player every 10 ms until the condition holds on its outputs (at most 10 s).</summary>
        static void Play(VideoPlayer player, string file, bool loop, Func<CvImage, int, float, bool, bool> until)
        {
            // The sleep sits in the loop's increment, so it runs after each failed check. 1000
            // rounds of 10 ms bound the wait at about 10 seconds.
            for (int i = 0; i < 1000; i++, System.Threading.Thread.Sleep(10))
            {
                player.Update(file, false, 1, loop, false, true, out var image, out var fps, out var finished, out var duration, out _);
                if (until(image, fps, duration, finished))
                    return;
            }
            throw new TimeoutException();
        }

        [Fact]
        public void VideoPlayerPlaysTheFileAtItsFrameRateAndFinishes()
        {
            var file = WriteVideo(5, 10);
            var player = VideoPlayer.Create(Host.Context());
            var levels = new System.Collections.Generic.HashSet<int>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            Play(player, file, false, (image, fps, duration, finished) =>
            {
                levels.Add((Level(image) + 5) / 10 * 10);
                if (finished)
                {
                    Assert.Equal(10, fps);
                    Assert.Equal(0.5f, duration, 3);
                }
                return finished;
            });
            // Five frames at 10 fps last 0.5 seconds, so finishing no sooner than 400 ms shows the
            // player paces frames by the frame rate.
            Assert.InRange(clock.ElapsedMilliseconds, 400, 5000);
            // The set argument must be contained in the seen levels, so each of the five frame
            // levels was shown at least once.
            Assert.Subset(levels, new System.Collections.Generic.HashSet<int> { 0, 20, 40, 60, 80 });
            player.Dispose();
        }

        [Fact]
        public void VideoPlayerWithLoopStartsAgainWhenFinished()
        {
            // Three frames at 20 fps: the first Play runs until the end, the second until the
            // first frame, level 0, shows again.
            var file = WriteVideo(3, 20);
            var player = VideoPlayer.Create(Host.Context());
            Play(player, file, true, (image, fps, duration, finished) => finished);
            Play(player, file, true, (image, fps, duration, finished) => Level(image) < 5);
            player.Dispose();
        }

        [Fact]
        public void CvImageRgbaMakesAnImageOfTheSizeTypeAndColour()
        {
            var node = CvImage_RGBA_HN0761t5rA6M3s28TmLlRx.Create(Host.Context());
            node.Update(new Stride.Core.Mathematics.Int2(6, 4), VL.OpenCV.MatType.CV_8UC4, new Stride.Core.Mathematics.Color4(1, 0, 0.2f, 1), out var image);
            Assert.Equal(6, image.Width);
            Assert.Equal(4, image.Height);
            Assert.Equal(OpenCvSharp.MatType.CV_8UC4, image.Mat.Type());
            // Color4 (1, 0, 0.2, 1) is RGBA. The pixel is stored in BGRA order as B = 0.2 * 255 =
            // 51, G = 0, R = 255 and A = 255.
            Assert.Equal(new Vec4b(51, 0, 255, 255), image.Mat.At<Vec4b>(3, 5));

            node.Update(new Stride.Core.Mathematics.Int2(6, 4), VL.OpenCV.MatType.CV_8UC4, new Stride.Core.Mathematics.Color4(1, 0, 0.2f, 1), out var same);
            // Unchanged size, type and colour give back the same instance, so the image is not
            // built again.
            Assert.Same(image, same);
        }
    }
}
