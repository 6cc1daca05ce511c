using OpenCvSharp;
using OpenCvSharp.Aruco;

namespace VL.OpenCV
{
    public static partial class Utils
    {
        /// <summary>A parameter set for the ArUco marker detection, holding OpenCV's default values.</summary>
        public static DetectorParameters GetDetectorParametersInstance() => new DetectorParameters();

        /// <summary>
        /// The pose of each square marker of the side length from its four image corners (OpenCvSharp 4.13 dropped
        /// CvAruco.EstimatePoseSingleMarkers; this does what it did): one SolvePnP per marker on the corners
        /// (-l/2, l/2, 0), (l/2, l/2, 0), (l/2, -l/2, 0), (-l/2, -l/2, 0). Rotations and translations come out as
        /// N x 1 CV_64FC3, the marker's corners as 4 x 1 CV_32FC3.
        /// </summary>
        public static void EstimatePoseSingleMarkers(Point2f[][] corners, float markerLength, InputArray cameraMatrix, InputArray distCoeffs,
            Mat rvecs, Mat tvecs, Mat objPoints)
        {
            var half = markerLength / 2f;
            using var markerPoints = Mat.FromArray(new Point3f(-half, half, 0), new Point3f(half, half, 0), new Point3f(half, -half, 0), new Point3f(-half, -half, 0));
            rvecs.Create(corners.Length, 1, OpenCvSharp.MatType.CV_64FC3);
            tvecs.Create(corners.Length, 1, OpenCvSharp.MatType.CV_64FC3);
            for (int i = 0; i < corners.Length; i++)
            {
                using var imagePoints = Mat.FromArray(corners[i]);
                using var rvec = new Mat();
                using var tvec = new Mat();
                Cv2.SolvePnP(markerPoints, imagePoints, cameraMatrix, distCoeffs, rvec, tvec);
                rvecs.Set(i, 0, new Vec3d(rvec.At<double>(0), rvec.At<double>(1), rvec.At<double>(2)));
                tvecs.Set(i, 0, new Vec3d(tvec.At<double>(0), tvec.At<double>(1), tvec.At<double>(2)));
            }
            markerPoints.CopyTo(objPoints);
        }
    }
}
