using OpenCvSharp;
using VL.Lib.Basics.Imaging;
using Xunit;
using _VL_OpenCV_.OpenCV.Conversion;
using SinkToImage = _VL_OpenCV_.OpenCV.Sink.ToImage_RdPs2Qgute8L1OPjNg5ItG;

namespace VL.OpenCV.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void ToImageThenFromImageRoundTripsTheImageWithAnAlphaChannel()
        {
            var toImage = SinkToImage.Create(Host.Context());
            toImage.Update(Host.Image(5, 3, 10, 20, 30), PixelFormat.B8G8R8A8, out var image);
            Assert.Equal(new ImageInfo(5, 3, PixelFormat.B8G8R8A8), image.Info);

            var fromImage = FromImage_PkAcmTAm33lNoCHir3ioSH.Create(Host.Context());
            fromImage.Update(image, out var back);
            Assert.Equal(4, back.Mat.Channels());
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
            Assert.Equal(new Vec4b(1, 2, 3, 255), back.Mat.At<Vec4b>(1, 1));
        }

        [Fact]
        public void ToImagePassesAGrayImageThroughUnconverted()
        {
            var toImage = SinkToImage.Create(Host.Context());
            toImage.Update(Host.Gray(4, 2, 77), PixelFormat.R8, out var image);
            var fromImage = FromImage_PkAcmTAm33lNoCHir3ioSH.Create(Host.Context());
            fromImage.Update(image, out var back);
            Assert.Equal(1, back.Mat.Channels());
            Assert.Equal(77, back.Mat.At<byte>(1, 3));
        }
    }
}
