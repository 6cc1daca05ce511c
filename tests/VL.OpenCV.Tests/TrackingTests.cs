using System;
using System.IO;
using OpenCvSharp;
using Stride.Core.Mathematics;
using Xunit;
using _VL_OpenCV_.OpenCV.Tracking;

namespace VL.OpenCV.Tests
{
    public class TrackingTests
    {
        // GOTURN's Caffe net, made small: it takes the two 227x227 patches and always answers the box in the middle of
        // the search patch, where the last box lies, so the tracked box stays where it was put. No weights are needed.
        const string GoturnNet = @"name: ""goturn""
input: ""data1"" input_shape { dim: 1 dim: 3 dim: 227 dim: 227 }
input: ""data2"" input_shape { dim: 1 dim: 3 dim: 227 dim: 227 }
layer { name: ""p1"" type: ""Pooling"" bottom: ""data1"" top: ""p1"" pooling_param { pool: AVE kernel_h: 227 kernel_w: 114 stride_h: 1 stride_w: 113 } }
layer { name: ""p2"" type: ""Pooling"" bottom: ""data2"" top: ""p2"" pooling_param { pool: AVE kernel_h: 227 kernel_w: 114 stride_h: 1 stride_w: 113 } }
layer { name: ""lo"" type: ""Power"" bottom: ""p1"" top: ""lo"" power_param { scale: 0 shift: 56.75 } }
layer { name: ""hi"" type: ""Power"" bottom: ""p2"" top: ""hi"" power_param { scale: 0 shift: 170.25 } }
layer { name: ""scale"" type: ""Concat"" bottom: ""lo"" bottom: ""hi"" top: ""scale"" concat_param { axis: 3 } }
";

        static CvImage Square(int x, int y)
        {
            var mat = new Mat(120, 160, OpenCvSharp.MatType.CV_8UC3, Scalar.Black);
            mat.Rectangle(new Rect(x, y, 30, 30), Scalar.White, -1);
            mat.Circle(x + 15, y + 15, 6, Scalar.Red, -1);
            return new CvImage(mat);
        }

        [Fact]
        public void KcfTrackerFollowsAMovingSquare()
        {
            var node = TrackerKcfNode.Create(Host.Context());
            var roi = new RectangleF(20, 30, 30, 30);
            node.Update(Square(20, 30), roi, false, true, out var before, out var trackedBefore);
            Assert.False(trackedBefore);

            node.Update(Square(20, 30), roi, true, true, out var initial, out var initialTracked);
            Assert.Equal(roi, initial);
            RectangleF rectangle = default;
            bool tracked = false;
            for (int step = 1; step <= 10; step++)
                node.Update(Square(20 + 4 * step, 30 + 2 * step), roi, false, true, out rectangle, out tracked);
            // OpenCV's KCF learns on its first frame after Initialize, so the box trails the square by one step.
            Assert.True(tracked);
            Assert.InRange(rectangle.X, 55, 61);
            Assert.InRange(rectangle.Y, 47, 51);
            Assert.Equal(30, rectangle.Width);

            // Not enabled: the square moves on, the box stays.
            node.Update(Square(100, 70), roi, false, false, out var kept, out _);
            Assert.Equal(rectangle, kept);
            node.Dispose();
        }

        [Fact]
        public void GoturnTrackerRunsAModelOfItsOwnFromTheWorkingDirectory()
        {
            var node = Tracker_GOTURN_UNR5aTFlQuYLM2stVQL1a8.Create(Host.Context());
            var roi = new RectangleF(40, 30, 30, 30);
            File.WriteAllText("goturn.prototxt", GoturnNet);
            File.WriteAllBytes("goturn.caffemodel", new byte[0]);
            try
            {
                node.Update(Square(40, 30), roi, true, true, out var initial, out var initialTracked);
                node.Update(Square(40, 30), roi, false, true, out var tracked, out var found);
                Assert.True(found);
                Assert.Equal(roi, tracked);
            }
            finally
            {
                File.Delete("goturn.prototxt");
                File.Delete("goturn.caffemodel");
                node.Dispose();
            }
        }
    }
}
