using System;
using OpenCvSharp;

namespace VL.OpenCV
{
    public static partial class Converters
    {
        /// <summary>
        /// Converts the image from the source colour format to the target one (a copy where both are the same). A pair that
        /// OpenCV cannot convert directly is converted through BGR.
        /// </summary>
        public static void ConvertColor(InputArray input, OutputArray output, ColorConversionSourceCodes source, ColorConversionTargetCodes target, int destinationChannels)
        {
            if (source.ToString() == target.ToString())
                input.GetMat().CopyTo(output);
            else if (Enum.TryParse($"{source}2{target}", out ColorConversionCodes code))
                Cv2.CvtColor(input, output, code, destinationChannels);
            else
                using (var bgr = new Mat())
                {
                    ConvertColor(input, bgr, source, ColorConversionTargetCodes.BGR, 0);
                    ConvertColor(bgr, output, ColorConversionSourceCodes.BGR, target, destinationChannels);
                }
        }
    }
}
