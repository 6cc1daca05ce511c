using System;
using OpenCvSharp;

namespace VL.OpenCV
{
    /// <summary>
    /// The image that flows between the nodes: a wrapper of an OpenCV Mat. Disposing it disposes the Mat, but for the
    /// shared default images (<see cref="Damon"/> and its gray twin), which are never disposed.
    /// </summary>
    [Serializable]
    public class CvImage : IDisposable
    {
        /// <summary>The shared default image (1x1, 3 channels, gray) that nodes output where they have no image.</summary>
        public static readonly CvImage Damon = new CvImage(new Mat(1, 1, OpenCvSharp.MatType.CV_8UC3, Scalar.Gray), isShared: true);

        /// <summary>The one channel twin of <see cref="Damon"/>, for nodes that need a gray image.</summary>
        static readonly CvImage GrayDamon = new CvImage(new Mat(1, 1, OpenCvSharp.MatType.CV_8UC1, Scalar.Gray), isShared: true);

        readonly bool isShared;

        public CvImage(Mat mat) : this(mat, isShared: false) { }

        CvImage(Mat mat, bool isShared)
        {
            Mat = mat;
            this.isShared = isShared;
        }

        public Mat Mat { get; }

        public int Rows => Mat.Rows;
        public int Cols => Mat.Cols;
        public int Width => Mat.Width;
        public int Height => Mat.Height;

        public InputArray GetInputArray() => Mat;
        public OutputArray GetOutputArray() => Mat;
        public InputOutputArray GetInputOutputArray() => Mat;

        /// <summary>The image itself, or where it is the default image, the default's one channel twin.</summary>
        public static CvImage EnforceGrayDefault(CvImage image) => image is null || ReferenceEquals(image, Damon) ? GrayDamon : image;

        public void Dispose()
        {
            if (!isShared)
                Mat?.Dispose();
        }

        public override string ToString() => Mat is null || Mat.IsDisposed ? "CvImage (none)" : $"CvImage {Mat.Width}x{Mat.Height} {Mat.Type()}";
    }
}
