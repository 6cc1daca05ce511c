/*
 * Tests the generic ToValues node, which turns an image into nested lists indexed by channel, then
 * row, then column, and caches the result for an unchanged input.
 */
using System.Linq;
using OpenCvSharp;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Sink;

namespace VL.OpenCV.Tests
{
    public class SinkTests
    {
        [Fact]
        public void ToValuesReadsEveryPixelByChannelRowAndColumn()
        {
            var image = Host.Image(3, 2, 1, 2, 3);
            image.Mat.Set(1, 2, new Vec3b(10, 20, 30));
            var node = ToValues<byte>.Create(Host.Context());
            node.Update(image, out var values);
            // Channel 0 flattened row by row gives five pixels of 1, then the pixel at row 1,
            // column 2, which was set to 10.
            Assert.Equal(new byte[] { 1, 1, 1, 1, 1, 10 }, values[0].SelectMany(row => row));
            Assert.Equal(new byte[] { 3, 3, 3, 3, 3, 30 }, values[2].SelectMany(row => row));
            // Each channel list holds one entry per row, and the image is 2 rows high.
            Assert.Equal(2, values[1].Count);

            // The same image again: the cached values come back without reading the pixels again.
            node.Update(image, out var again);
            Assert.Same(values, again);
            node.Dispose();
        }
    }
}
