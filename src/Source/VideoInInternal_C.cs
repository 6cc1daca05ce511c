using System;
using OpenCvSharp;
using VL.Core;
using VL.OpenCV;
using _VL_OpenCV_.OpenCV.Utils;

namespace _VL_OpenCV_.OpenCV.Source
{
    /// <summary>
    /// The camera of VideoIn (Blocking): opened once with the settings it is made with, read on the caller's thread.
    /// The preferred API is tried first, then the device's own backend (the preferred one may not exist here).
    /// </summary>
    [Serializable]
    public sealed class VideoInInternal_C : IDisposable
    {
        public VideoCapture Capture;
        Image_AK3NNsyYrtRMtVZGgcceBl Image;
        _CoreLibBasics_.Control.TogEdge_GJoUlOOEtqiM4g67HVecyr ShowProperties = _CoreLibBasics_.Control.TogEdge_GJoUlOOEtqiM4g67HVecyr.CreateDefault();

        public static VideoInInternal_C Create(NodeContext Node_Context, VL.OpenCV.VideoInputDevice Device_In, VideoCaptureAPIs Preferred_API_In, int Width_In, int Height_In,
            int FPS_In, string FourCC_In, VideoAccelerationType Video_Acceleration_In, int Hardware_Device_Index_In)
        {
            VideoInInfo.GetDeviceIndexAndBackend(Device_In, out var index, out var backend);
            var parameters = new VideoCapturePara(Video_Acceleration_In, Hardware_Device_Index_In);
            var capture = new VideoCapture(index, Preferred_API_In, parameters);
            if (!capture.IsOpened() && backend != Preferred_API_In)
            {
                capture.Dispose();
                capture = new VideoCapture(index, backend, parameters);
            }
            capture.FrameWidth = Width_In;
            capture.FrameHeight = Height_In;
            capture.Fps = FPS_In;
            if (FourCC_In?.Length == 4)
                capture.FourCC = FourCC_In;
            return new VideoInInternal_C { Capture = capture, Image = Image_AK3NNsyYrtRMtVZGgcceBl.Create(Node_Context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "DRx42YDQCrVTL137v9olsU")) };
        }

        public static VideoInInternal_C CreateDefault() => new VideoInInternal_C { Image = Image_AK3NNsyYrtRMtVZGgcceBl.CreateDefault() };

        /// <summary>The next frame of the camera (waits for it); the default image where the camera is not open.</summary>
        public VideoInInternal_C Update(bool Show_Properties_In, out CvImage Image_Out)
        {
            ShowProperties.Update(Show_Properties_In, out var show, out _);
            if (Capture is null || !Capture.IsOpened())
            {
                Image_Out = _VL_OpenCV_.OpenCV.Utils.CvImage._Operations_.CreateDefault();
                return this;
            }
            if (show)
                Capture.Settings = 1;
            Image.Update(out var mat);
            Capture.Read(mat);
            Image_Out = new CvImage(mat);
            return this;
        }

        public void Dispose()
        {
            Capture?.Dispose();
            Image?.Dispose_();
        }
    }
}
