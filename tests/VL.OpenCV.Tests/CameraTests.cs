/*
 * These tests run the video-input nodes against a device index that never opens and check their
 * behaviour without frames: which image they return, when they replace their capture, and when
 * their frame loops run or stop. Each test detects a reopen by reading the capture or inner node
 * from a generated cache field before and after an Update and comparing the instances. Work that
 * runs on its own loop is awaited with WaitFor. CvImage.Damon is the shared image returned while
 * no frame exists, and a 1-pixel-wide image of gray 128 is the no-frame image of the core nodes.
 */
using System;
using System.Threading;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Source;

namespace VL.OpenCV.Tests
{
    /// <summary>The camera nodes on a machine without a camera: device index 7 does not open.</summary>
    public class CameraTests
    {
        const int NoDevice = 7;

        static void WaitFor(Func<bool> condition)
        {
            // Checks the condition up to 500 times, 10 ms apart, which is about 5 seconds.
            for (int i = 0; i < 500 && !condition(); i++)
                Thread.Sleep(10);
            // The condition is checked once more after the loop, so a condition that becomes true
            // on the last wait still passes, and a timeout fails the test.
            Assert.True(condition());
        }

        [Fact]
        public void VideoInBlockingIndexKeepsTheLastFourCCOfFourCharactersAndReopensOnAChange()
        {
            var node = VideoIn_Blocking_Index_Bi2VKV0MdrrNvFwARoLpnV.Create(Host.Context());
            node.Update(NoDevice, 640, 480, 30, "MJPG", true, out var image, out var formats);
            // Without a device there is no frame, so the output is CvImage.Damon and the list of
            // formats is empty.
            Assert.Same(CvImage.Damon, image);
            Assert.Equal("", formats);
            // Keeps the cached capture so later updates can tell whether it was replaced.
            var capture = node.__cache_NbluosA2DaYLADnZe5N6NE.Outputs.Item1;

            // "MJPEG" has five characters, so FourCC keeps "MJPG" and the capture instance is not
            // replaced.
            node.Update(NoDevice, 640, 480, 30, "MJPEG", true, out _, out _);
            Assert.Equal("MJPG", node.FourCC);
            Assert.Same(capture, node.__cache_NbluosA2DaYLADnZe5N6NE.Outputs.Item1);

            // "YUYV" has four characters, so it is taken as the new FourCC. The capture is
            // replaced even though this update disables the node, and the output stays
            // CvImage.Damon.
            node.Update(NoDevice, 320, 240, 30, "YUYV", false, out var disabled, out _);
            Assert.Equal("YUYV", node.FourCC);
            Assert.NotSame(capture, node.__cache_NbluosA2DaYLADnZe5N6NE.Outputs.Item1);
            Assert.Same(CvImage.Damon, disabled);
            ((IDisposable)node).Dispose();
        }

        [Fact]
        public void VideoInBlockingIndexOpensWithAFirstFourCCThatIsNotFourCharacters()
        {
            var node = VideoIn_Blocking_Index_Bi2VKV0MdrrNvFwARoLpnV.Create(Host.Context());
            node.Update(NoDevice, 640, 480, 30, "MJPEG", true, out var image, out _);
            Assert.Same(CvImage.Damon, image);
            // Even the first value is rejected when it is not four characters long, which leaves
            // FourCC as the empty string.
            Assert.Equal("", node.FourCC);
            ((IDisposable)node).Dispose();
        }

        [Fact]
        public void VideoInCoreBlockingOpensOnlyWhenEnabledAndGivesItsOwnImageWithoutADevice()
        {
            var node = VideoInCore_Blocking_BTpXj3r9T1DOfAF3ZdzoBl.Create(Host.Context());
            // A capture object is created but never opened. The output is the node's own
            // 1-pixel-wide image of gray 128, not CvImage.Damon.
            node.Update(NoDevice, VideoCaptureAPIs.V4L2, new Int2(64, 48), 30, "MJPG", false, true, true, out var image);
            var capture = node.__cache_PayPjZb9wjqN9dxWTsL76L.Outputs.Item1;
            Assert.NotNull(capture);
            Assert.False(capture.IsOpened());
            Assert.Equal(1, image.Width);
            Assert.Equal(new Vec3b(128, 128, 128), Host.Pixel(image, 0, 0));

            // When the last argument turns false, the cache drops the capture and the earlier
            // capture is disposed.
            node.Update(NoDevice, VideoCaptureAPIs.V4L2, new Int2(64, 48), 30, "MJPG", false, true, false, out _);
            Assert.Null(node.__cache_PayPjZb9wjqN9dxWTsL76L.Outputs.Item1);
            Assert.True(capture.IsDisposed);
            node.Dispose();
        }

        [Fact]
        public void VideoCaptureManagerReopensOnlyOnAChangedSetting()
        {
            var node = VideoCaptureManager_Index_HIys2goUIwqOdGUYdcKIub.Create(Host.Context());
            node.Update(NoDevice, 640, 480, 30, "MJPG", out var image);
            Assert.Same(CvImage.Damon, image);
            var internalNode = node.__cache_IGvBZXAiaIbMiBStSsjecx.Outputs.Item1;
            // The same settings must leave the inner node in place.
            node.Update(NoDevice, 640, 480, 30, "MJPG", out _);
            Assert.Same(internalNode, node.__cache_IGvBZXAiaIbMiBStSsjecx.Outputs.Item1);
            // Changing only the third setting from 30 to 15 builds a new inner node and disposes
            // the image Mat of the old one.
            node.Update(NoDevice, 640, 480, 15, "MJPG", out _);
            Assert.NotSame(internalNode, node.__cache_IGvBZXAiaIbMiBStSsjecx.Outputs.Item1);
            Assert.True(internalNode.__p_DRu45JXAAoKOD488l8uyjT.Mat.IsDisposed);
            node.Dispose();
        }

        [Fact]
        public void VideoInCoreRunsItsLoopFromTheUpEdgeToTheDownEdgeOfEnabled()
        {
            var node = VideoInCore_IUOIZgh455BLvmwDumVCY6.Create(Host.Context());
            // With the last argument false, no loop runs and the output is CvImage.Damon.
            node.Update(NoDevice, VideoCaptureAPIs.V4L2, new Int2(64, 48), 30, "MJPG", false, true, false, out var output);
            Assert.Same(CvImage.Damon, output);
            Assert.False(node.FrameLoop.InProgress);

            // Switching from false to true starts the frame loop.
            node.Update(NoDevice, VideoCaptureAPIs.V4L2, new Int2(64, 48), 30, "MJPG", false, true, true, out _);
            Assert.True(node.FrameLoop.InProgress);
            CvImage frame = null;
            // Pulls from the loop's output through LatestFrame until the result is no longer
            // CvImage.Damon. The frame is kept so its pixel can be checked.
            WaitFor(() => !ReferenceEquals(frame = node.LatestFrame.Update(node.FrameLoop.Output, 0, false, out _, out _), CvImage.Damon));
            Assert.Equal(new Vec3b(128, 128, 128), Host.Pixel(frame, 0, 0));

            // Switching from true back to false stops the loop again.
            node.Update(NoDevice, VideoCaptureAPIs.V4L2, new Int2(64, 48), 30, "MJPG", false, true, false, out _);
            Assert.False(node.FrameLoop.InProgress);
            node.Dispose();
        }

        [Fact]
        public void VideoInReactiveIndexPushesFramesOnceEnabled()
        {
            var node = VideoIn_Reactive_Index_GwzvTzv7oXXO9vfwduRQ2v.Create(Host.Context());
            // The node hands out an observable of frames instead of an image.
            node.Update(NoDevice, 640, 480, 30, "MJPG", true, out var frames, out var formats);
            Assert.Equal("", formats);
            var received = 0;
            // Interlocked keeps the count correct if frames are pushed on another thread.
            // Disposing the subscription ends the counting.
            using (frames.Subscribe(_ => Interlocked.Increment(ref received)))
                WaitFor(() => received > 0);
            ((IDisposable)node).Dispose();
        }

        [Fact]
        public void VideoInIndexStartsItsLoopOnTheFirstEnabledUpdate()
        {
            var node = VideoIn_Index_B73fpylRS8oNiH1SpHBpX2.Create(Host.Context());
            node.Update(NoDevice, 640, 480, 30, "MJPG", false, out var image, out _);
            // While the node is disabled, the field that holds the loop is still null.
            Assert.Null(node.__if_TfVO1GGAyCcMcPxCs0b55m);
            node.Update(NoDevice, 640, 480, 30, "MJPG", true, out image, out var formats);
            Assert.Same(CvImage.Damon, image);
            Assert.Equal("", formats);
            var holder = node.__if_TfVO1GGAyCcMcPxCs0b55m;
            // The loop is reached by reflection through a field of the holder object.
            var loop = (VL.Lib.Reactive.AsyncLoop<object, CvImage>)holder.GetType().GetField("__p_L0gQ3zMqeMbNygz1dBUWv6").GetValue(holder);
            Assert.True(loop.InProgress);
            ((IDisposable)node).Dispose();
            // Disposing the node must end the loop.
            Assert.False(loop.InProgress);
        }

        [Fact]
        public void VideoInReadsTheDeviceOnALoopOrBlockingAndHasNoFormatsWithoutIt()
        {
            var device = new VideoInputDevice("camera", NoDevice);
            var node = VideoIn_DdzPqc2AFFkNL8bveGnyFi.Create(Host.Context());
            // With the third boolean false, the node reads through its loop, so the first output
            // may still be CvImage.Damon. The next line updates until a frame shows up.
            node.Update(device, new Int2(64, 48), 30, "MJPG", false, true, false, true, out var output, out var formats);
            Assert.Equal("", formats);
            WaitFor(() => { node.Update(device, new Int2(64, 48), 30, "MJPG", false, true, false, true, out output, out _); return !ReferenceEquals(output, CvImage.Damon); });
            Assert.Equal(new Vec3b(128, 128, 128), Host.Pixel(output, 0, 0));

            // Setting the third boolean to true switches to blocking reads: the looped inner node
            // stops, and the output is the 1-pixel-wide no-frame image.
            node.Update(device, new Int2(64, 48), 30, "MJPG", false, true, true, true, out var blocking, out _);
            Assert.False(node.Index.Looped.FrameLoop.InProgress);
            Assert.Equal(1, blocking.Width);

            // No device (the pin's default) opens nothing and gives the no-frame image too.
            node.Update(null, new Int2(64, 48), 30, "MJPG", false, true, true, true, out var none, out _);
            Assert.Equal(new Vec3b(128, 128, 128), Host.Pixel(none, 0, 0));
            node.Dispose();
        }

        [Fact]
        public void VideoInBlockingReopensForAnotherDeviceAndGivesTheDefaultImageWithoutOne()
        {
            var node = VideoIn_Blocking_GA3EnW9tZSeMF0kRmTVPso.Create(Host.Context());
            var device = new VideoInputDevice("camera", NoDevice);
            node.Update(device, 640, 480, 30, "MJPG", false, VideoCaptureAPIs.DSHOW, VideoAccelerationType.None, 0, true, out var image, out var formats);
            Assert.Same(CvImage.Damon, image);
            Assert.Equal("", formats);
            var camera = node.__cache_KP4lGPTXf2gMhIdKrMfbTa.Outputs.Item1;
            // Changing only the first boolean keeps the camera instance.
            node.Update(device, 640, 480, 30, "MJPG", true, VideoCaptureAPIs.DSHOW, VideoAccelerationType.None, 0, true, out _, out _);
            Assert.Same(camera, node.__cache_KP4lGPTXf2gMhIdKrMfbTa.Outputs.Item1);
            // A different device, with a different name and index, replaces the camera and
            // disposes the old capture.
            node.Update(new VideoInputDevice("other", NoDevice + 1), 640, 480, 30, "MJPG", false, VideoCaptureAPIs.DSHOW, VideoAccelerationType.None, 0, true, out _, out _);
            Assert.NotSame(camera, node.__cache_KP4lGPTXf2gMhIdKrMfbTa.Outputs.Item1);
            Assert.True(camera.Capture.IsDisposed);
            node.Dispose_();
        }
    }
}
