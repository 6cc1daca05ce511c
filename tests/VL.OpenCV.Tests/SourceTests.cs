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
            readonly BlockingCollection<T> values = new BlockingCollection<T>();
            public void OnNext(T value) => values.Add(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
            public T Next(int timeout = 10000) => values.TryTake(out var v, timeout) ? v : throw new TimeoutException();
        }

        /// <summary>Writes a small video: the frames are gray with the levels 0, 20, 40, ...</summary>
        static string WriteVideo(int frames, double fps)
        {
            var file = Host.TempFile(".avi");
            using (var writer = new VideoWriter(file, FourCC.MJPG, fps, new Size(32, 24)))
                for (int i = 0; i < frames; i++)
                    using (var frame = new Mat(24, 32, OpenCvSharp.MatType.CV_8UC3, Scalar.All(i * 20)))
                        writer.Write(frame);
            return file;
        }

        static int Level(CvImage image) => Host.Pixel(image, 16, 12).Item0;

        [Fact]
        public void VideoReaderPlaysTheFileFrameByFrameAndRewinds()
        {
            var file = WriteVideo(5, 10);
            var reader = VideoReader.Create(Host.Context());
            var levels = new System.Collections.Generic.List<int>();
            bool finished = false;
            for (int i = 0; i < 6; i++)
            {
                reader.Update(file, false, true, out var image, out var fps, out var duration, out var position, out finished);
                Assert.Equal(10, fps);
                Assert.Equal(0.5f, duration, 3);
                levels.Add(Level(image));
            }
            Assert.Equal(new[] { 0, 20, 40, 60, 80, 80 }, levels.ConvertAll(l => (l + 5) / 10 * 10));
            Assert.True(finished);

            reader.Update(file, true, true, out var first, out _, out _, out _, out finished);
            Assert.False(finished);
            Assert.InRange(Level(first), 0, 5);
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
            reader.Update(file, ImreadModes.Unchanged, false, out var output);
            var received = new Received<CvImage>();
            using (output.Subscribe(received))
            {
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
            toImage.Update(Host.Image(4, 3, 10, 20, 30), VL.Lib.Basics.Imaging.PixelFormat.R8G8B8A8, out var image);
            Assert.Equal(4, image.Info.Width);
            var bytes = new byte[4];
            using (var data = image.GetData())
                System.Runtime.InteropServices.Marshal.Copy(data.Pointer, bytes, 0, 4);
            Assert.Equal(new byte[] { 30, 20, 10, 255 }, bytes);

            var fromImage = _VL_OpenCV_.OpenCV.Conversion.FromImage_PkAcmTAm33lNoCHir3ioSH.Create(Host.Context());
            fromImage.Update(image, out var back);
            Assert.Equal(3, back.Height);
            Assert.Equal(new Vec4b(10, 20, 30, 255), back.Mat.At<Vec4b>(2, 3));
            fromImage.Dispose();
        }
    }
}
