using OpenCvSharp.Aruco;

namespace VL.OpenCV
{
    public static partial class Utils
    {
        /// <summary>A parameter set for the ArUco marker detection, holding OpenCV's default values.</summary>
        public static DetectorParameters GetDetectorParametersInstance() => new DetectorParameters();
    }
}
