using System;
using OpenCvSharp;
using VL.Core;
using VL.OpenCV;

namespace VL.OpenCV.Tests
{
    /// <summary>Plays the host for the tests: one app host, the contexts nodes are created with, and test images.</summary>
    public static class Host
    {
        public static readonly AppHost App = new AppHost();

        /// <summary>A fresh context for a node placed in a patch.</summary>
        public static NodeContext Context() => App.RootContext.CreateSubContext("Tests", Guid.NewGuid().ToString());

        /// <summary>A 3 channel image of the size, filled with the colour (B, G, R).</summary>
        public static CvImage Image(int width, int height, double b, double g, double r)
            => new CvImage(new Mat(height, width, OpenCvSharp.MatType.CV_8UC3, new Scalar(b, g, r)));

        /// <summary>A one channel image of the size, filled with the value.</summary>
        public static CvImage Gray(int width, int height, double value)
            => new CvImage(new Mat(height, width, OpenCvSharp.MatType.CV_8UC1, new Scalar(value)));

        public static Vec3b Pixel(CvImage image, int x, int y) => image.Mat.At<Vec3b>(y, x);

        public static string TempFile(string extension) => System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
    }
}
