/*
 * Tests ImageWriter and the ImageReader node, Invert and Add, and how these handle CvImage.Damon.
 * Files are written to fresh temporary paths, so tests do not share files. Nodes are created with
 * a host context and driven through Update the way the host calls them.
 */
using System.IO;
using OpenCvSharp;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Filter;
using _VL_OpenCV_.OpenCV.Source;
using SinkOperations = _VL_OpenCV_.OpenCV.Sink._Operations_;

namespace VL.OpenCV.Tests
{
    public class FirstNodesTests
    {
        [Fact]
        public void ImageWriterThenImageReaderRoundTripsTheFile()
        {
            var file = Host.TempFile(".png");
            var image = Host.Image(8, 6, 10, 20, 30);
            // The third argument is the save flag; success reports that the file was written.
            SinkOperations.ImageWriter(image, file, true, out var success);
            Assert.True(success);

            var reader = ImageReader.Create(Host.Context());
            // The reload flag is false, yet the first call still reads the file, because the node
            // has no cached image yet.
            reader.Update(file, ImreadModes.Unchanged, false, out var output);
            Assert.Equal(8, output.Width);
            Assert.Equal(6, output.Height);
            // PNG is lossless, so the pixel at x 3, y 3 comes back as exactly the colour that was
            // written.
            Assert.Equal(new Vec3b(10, 20, 30), Host.Pixel(output, 3, 3));

            // Same file, no reload: the cached image comes back, the file is not read again.
            File.Delete(file);
            // The file is gone, so returning the same instance proves the image came from the
            // node's cache.
            reader.Update(file, ImreadModes.Unchanged, false, out var again);
            Assert.Same(output, again);
            reader.Dispose();
        }

        [Fact]
        public void ImageWriterWritesNothingUnlessSaveIsSet()
        {
            var file = Host.TempFile(".png");
            SinkOperations.ImageWriter(Host.Image(4, 4, 0, 0, 0), file, false, out var success);
            Assert.False(success);
            Assert.False(File.Exists(file));
        }

        [Theory]
        [InlineData("")]
        [InlineData("/no/such/file.png")]
        public void ImageReaderGivesTheDefaultImageWithoutAFile(string file)
        {
            var reader = ImageReader.Create(Host.Context());
            // Both an empty path and a path that does not exist give the CvImage.Damon instance
            // itself, not a copy.
            reader.Update(file, ImreadModes.Unchanged, true, out var output);
            Assert.Same(CvImage.Damon, output);
        }

        [Fact]
        public void InvertFlipsEveryBitAndPassesThroughWhenNotApplied()
        {
            var input = Host.Image(4, 4, 0, 100, 255);
            var invert = Invert_KTDbVswpbtEQYIZek5deYw.Create(Host.Context());
            invert.Update(input, true, out var output);
            // Each channel becomes 255 minus its value: 0 becomes 255, 100 becomes 155 and 255
            // becomes 0.
            Assert.Equal(new Vec3b(255, 155, 0), Host.Pixel(output, 1, 1));

            invert.Update(input, false, out var passed);
            Assert.Same(input, passed);
            invert.Dispose();
        }

        [Fact]
        public void AddSumsTwoImagesAndSaturates()
        {
            var add = Add_ItZaEGavIoULrx3COCsE9X.Create(Host.Context());
            add.Update(Host.Image(4, 4, 10, 100, 200), Host.Image(4, 4, 5, 50, 100), true, out var output);
            // The last channel is 200 + 100 = 300, which saturates to 255 instead of wrapping
            // round to 44.
            Assert.Equal(new Vec3b(15, 150, 255), Host.Pixel(output, 2, 2));
            add.Dispose();
        }

        [Fact]
        public void FiltersPassTheDefaultImageThrough()
        {
            var add = Add_ItZaEGavIoULrx3COCsE9X.Create(Host.Context());
            // With CvImage.Damon as the second input, the first image comes through with its
            // pixels unchanged.
            add.Update(Host.Image(4, 4, 1, 1, 1), CvImage.Damon, true, out var output);
            Assert.Equal(new Vec3b(1, 1, 1), Host.Pixel(output, 0, 0));

            var invert = Invert_KTDbVswpbtEQYIZek5deYw.Create(Host.Context());
            invert.Update(CvImage.Damon, true, out var inverted);
            Assert.Same(CvImage.Damon, inverted);
        }
    }
}
