using System;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.Core;
using VL.OpenCV;

namespace _VL_OpenCV_.OpenCV.Source
{
    /// <summary>
    /// "VideoIn (Index)" of the VideoIn node: a camera by index and backend, read either on a loop of its own
    /// (VideoInCore) or, with Blocking, on the caller's thread (VideoInCore (Blocking)). The form not in use is kept
    /// disabled, so that it has released the camera before the other opens it.
    /// </summary>
    [Serializable]
    public sealed class VideoIn_Index_QCmHn8uWwCWPSsqBSn0Gdu : IDisposable
    {
        public VideoInCore_IUOIZgh455BLvmwDumVCY6 Looped;
        VideoInCore_Blocking_BTpXj3r9T1DOfAF3ZdzoBl Blocking;

        public static VideoIn_Index_QCmHn8uWwCWPSsqBSn0Gdu Create(NodeContext Node_Context) => new VideoIn_Index_QCmHn8uWwCWPSsqBSn0Gdu
        {
            Looped = VideoInCore_IUOIZgh455BLvmwDumVCY6.Create(Node_Context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "IUOIZgh455BLvmwDumVCY6")),
            Blocking = VideoInCore_Blocking_BTpXj3r9T1DOfAF3ZdzoBl.Create(Node_Context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "BTpXj3r9T1DOfAF3ZdzoBl")),
        };

        public static VideoIn_Index_QCmHn8uWwCWPSsqBSn0Gdu CreateDefault() => new VideoIn_Index_QCmHn8uWwCWPSsqBSn0Gdu
        {
            Looped = VideoInCore_IUOIZgh455BLvmwDumVCY6.CreateDefault(),
            Blocking = VideoInCore_Blocking_BTpXj3r9T1DOfAF3ZdzoBl.CreateDefault(),
        };

        public VideoIn_Index_QCmHn8uWwCWPSsqBSn0Gdu Update(int Index_In, VideoCaptureAPIs Backend_In, Int2 Preferred_Size_In, int Preferred_FPS_In, string FourCC_In,
            bool Show_Properties_In, bool Convert_RGB_In, bool Blocking_In, bool Enabled_In, out CvImage Output_Out)
        {
            CvImage looped, blocking;
            if (Blocking_In)
            {
                Looped = Looped.Update(Index_In, Backend_In, Preferred_Size_In, Preferred_FPS_In, FourCC_In, Show_Properties_In, Convert_RGB_In, false, out looped);
                Blocking = Blocking.Update(Index_In, Backend_In, Preferred_Size_In, Preferred_FPS_In, FourCC_In, Show_Properties_In, Convert_RGB_In, Enabled_In, out blocking);
            }
            else
            {
                Blocking = Blocking.Update(Index_In, Backend_In, Preferred_Size_In, Preferred_FPS_In, FourCC_In, Show_Properties_In, Convert_RGB_In, false, out blocking);
                Looped = Looped.Update(Index_In, Backend_In, Preferred_Size_In, Preferred_FPS_In, FourCC_In, Show_Properties_In, Convert_RGB_In, Enabled_In, out looped);
            }
            Output_Out = Blocking_In ? blocking : looped;
            return this;
        }

        public void Dispose()
        {
            Looped?.Dispose();
            Blocking?.Dispose();
        }
    }
}
