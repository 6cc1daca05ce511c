using OpenCvSharp;
using System;
using System.Collections.Generic;
using Stride.Core.Mathematics;
using VL.AppServices.CompilerServices;
using VL.Core;
using VL.OpenCV;

namespace _VL_OpenCV_.OpenCV.Utils
{
    /// <summary>
    /// Provides Information about the supplied image.
    /// </summary>
    /// <remarks>
    /// - Size (x, y respectively width, height) representing the dimension of the image
    /// - Channels, meaning information about the pixel depth (values for mono, RGB or CMYK images).
    /// - Format like i.e. "CV_8UC3".
    /// </remarks>
    [Serializable]
    public sealed class ImageInfo : IDisposable
    {
        bool _hasOutput;
        bool _lastEnabled;
        global::VL.OpenCV.CvImage _lastInput;
        Int2 _size;
        int _channels;
        string _format = "";

        public static ImageInfo Create(NodeContext Node_Context)
        {
            return new ImageInfo();
        }

        public static ImageInfo CreateDefault()
        {
            return new ImageInfo();
        }

        /// <summary>
        /// Provides Information about the supplied image.
        /// </summary>
        /// <param name="Input_In">The image to get information from.</param>
        /// <param name="Enabled_In">Toggles info.</param>
        /// <param name="Size_Out">Size (x, y respectively width, height) representing the dimension of the image.</param>
        /// <param name="Channels_Out">Channels, meaning information about the pixel depth (values for mono, RGB or CMYK images).</param>
        /// <param name="Format_Out">Format like i.e. "CV_8UC3".</param>
        public ImageInfo Update(
            global::VL.OpenCV.CvImage Input_In,
            [SerializedDefaultValue("True", false)]
            bool Enabled_In,
            out Int2 Size_Out,
            out int Channels_Out,
            out string Format_Out)
        {
            // Recomputes when enabled toggles, the image differs by default equality, or nothing
            // has been computed yet; an unchanged image reuses the cached values without touching
            // its Mat.
            if (!_hasOutput || _lastEnabled != Enabled_In || !EqualityComparer<global::VL.OpenCV.CvImage>.Default.Equals(_lastInput, Input_In))
            {
                // A null image and a disabled node give the same empty result: size (0, 0), zero
                // channels and an empty format.
                if (Enabled_In && !(Input_In is null))
                {
                    var mat = Input_In.Mat;
                    var type = mat.Type();
                    var size = mat.Size();

                    _size = new Int2(size.Width, size.Height);
                    _channels = type.Channels;
                    // The format comes from the Mat type's string form, for example "CV_8UC3" with
                    // 3 channels.
                    _format = type.ToString();
                }
                else
                {
                    _size = default;
                    _channels = 0;
                    _format = "";
                }

                // Enabled and input are stored even on the empty branch, so a toggle back to
                // enabled recomputes.
                _lastEnabled = Enabled_In;
                _lastInput = Input_In;
                _hasOutput = true;
            }

            Size_Out = _size;
            Channels_Out = _channels;
            Format_Out = _format;
            return this;
        }

        public void Dispose()
        {
            // Only the flag and image reference are reset; the cached values are overwritten on
            // the next Update, which always recomputes.
            _hasOutput = false;
            _lastInput = null;
        }
    }
}
