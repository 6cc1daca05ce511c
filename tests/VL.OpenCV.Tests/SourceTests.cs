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
    }
}
