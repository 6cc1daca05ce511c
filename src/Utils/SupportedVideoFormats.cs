using System;
using System.Collections.Generic;
using VL.Core;
using VL.OpenCV;

namespace _VL_OpenCV_.OpenCV.Utils
{
    /// <summary>
    /// Provides all supported formats vor the given device.
    /// </summary>
    [Serializable]
    public sealed class SupportedVideoFormats : IDisposable
    {
        /// <summary>
        /// Set after the first query so a null or equal device still produces output once.
        /// </summary>
        bool _hasOutput;
        VideoInputDevice _lastDevice;
        string _supportedFormats = "";

        public static SupportedVideoFormats Create(NodeContext Node_Context)
        {
            return new SupportedVideoFormats();
        }

        public static SupportedVideoFormats CreateDefault()
        {
            return new SupportedVideoFormats();
        }

        /// <summary>
        /// Provides all supported formats vor the given device.
        /// </summary>
        /// <param name="Video_Input_Device_In">The device to get the supported formats for.</param>
        /// <param name="Supported_Formats_Out">Concatenated string of all supported formats.</param>
        public SupportedVideoFormats Update(
            VideoInputDevice Video_Input_Device_In, 
            out string Supported_Formats_Out)
        {
            // Asks the device again only on the first call after creation or Dispose, or when the
            // device differs by its default equality; otherwise the cached string is returned.
            if (!_hasOutput || !EqualityComparer<VideoInputDevice>.Default.Equals(_lastDevice, Video_Input_Device_In))
            {
                _supportedFormats = VideoInInfo.GetSupportedFormats(Video_Input_Device_In);
                _lastDevice = Video_Input_Device_In;
                _hasOutput = true;
            }

            Supported_Formats_Out = _supportedFormats;
            return this;
        }

        public void Dispose()
        {
            // Clearing the flag makes the next Update query again even for the same device.
            _hasOutput = false;
            _lastDevice = null;
            _supportedFormats = "";
        }
    }
}
