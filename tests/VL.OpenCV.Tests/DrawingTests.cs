using OpenCvSharp;
using OpenCvSharp.Aruco;
using Xunit;
using _VL_OpenCV_.OpenCV.Drawing;

namespace VL.OpenCV.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void DrawArucoMarkerRendersTheDictionarysMarker()
        {
            var node = DrawArucoMarker_VAYy8TuR7BjPFjdTdUpxO1.Create(Host.Context());
            node.Update(PredefinedDictionaryType.Dict4X4_50, 3, 60, 1, out var output);
            using var expected = new Mat();
            CvAruco.GetPredefinedDictionary(PredefinedDictionaryType.Dict4X4_50).GenerateImageMarker(3, 60, expected, 1);
            Assert.Equal(new Size(60, 60), output.Mat.Size());
            Assert.Equal(0, Cv2.Norm(output.Mat, expected));
            node.Dispose();
        }
    }
}
