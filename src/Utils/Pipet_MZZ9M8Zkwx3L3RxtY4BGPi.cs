using OpenCvSharp;
using System;
using Stride.Core.Mathematics;
using VL.AppServices.CompilerServices;
using VL.Core;
using VL.Lib.Collections;

namespace _VL_OpenCV_.OpenCV.Utils
{
    /// <summary>
    /// Returns the channel values of the pixel at the position (x = column, y = row, in pixels).
    /// </summary>
    [Serializable]
    public sealed class Pipet_MZZ9M8Zkwx3L3RxtY4BGPi : IDisposable
    {
        public static Pipet_MZZ9M8Zkwx3L3RxtY4BGPi Create(NodeContext Node_Context)
        {
            return new Pipet_MZZ9M8Zkwx3L3RxtY4BGPi();
        }

        public static Pipet_MZZ9M8Zkwx3L3RxtY4BGPi CreateDefault()
        {
            return new Pipet_MZZ9M8Zkwx3L3RxtY4BGPi();
        }

        /// <param name="Values_Out">One value per channel; empty when disabled, without an image or outside it.</param>
        public Pipet_MZZ9M8Zkwx3L3RxtY4BGPi Update(
            global::VL.OpenCV.CvImage Input_In,
            Vector2 Position_In,
            [SerializedDefaultValue("True", false)]
            bool Enabled_In,
            out Spread<float> Values_Out)
        {
            Values_Out = Spread<float>.Empty;
            if (!Enabled_In || Input_In is null)
                return this;

            var mat = Input_In.Mat;
            var x = (int)Math.Floor(Position_In.X);
            var y = (int)Math.Floor(Position_In.Y);
            if (x < 0 || y < 0 || x >= mat.Cols || y >= mat.Rows)
                return this;

            // The mean of a one pixel region is that pixel, for every depth and up to 4 channels.
            using (var pixel = new Mat(mat, new Rect(x, y, 1, 1)))
            {
                var mean = Cv2.Mean(pixel);
                var values = new float[mat.Channels()];
                for (int i = 0; i < values.Length; i++)
                    values[i] = (float)mean[i];
                Values_Out = Spread.Create(values);
            }
            return this;
        }

        public void Dispose()
        {
        }
    }
}
