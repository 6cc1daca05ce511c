using OpenCvSharp;

namespace VL.OpenCV
{
    public static partial class VideoInInfo
    {
        /// <summary>The formats of the device; empty where no device is given.</summary>
        public static string GetSupportedFormats(VideoInputDevice device) => device is null ? "" : GetSupportedFormats(device.Index);

        /// <summary>
        /// How OpenCV opens the device: its index (the N of /dev/videoN) with the video4linux backend. Without a device,
        /// index -1, which the video4linux backend does not open.
        /// </summary>
        public static void GetDeviceIndexAndBackend(VideoInputDevice device, out int index, out VideoCaptureAPIs api)
        {
            index = device?.Index ?? -1;
            api = VideoCaptureAPIs.V4L2;
        }
    }
}
