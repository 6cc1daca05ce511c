using System;
using OpenCvSharp;
using VL.Lib.Basics.Imaging;
using PixelFormat = VL.Lib.Basics.Imaging.PixelFormat;

namespace VL.OpenCV
{
    public static partial class Converters
    {
        /// <summary>OpenCV's element type for the host's pixel format.</summary>
        static OpenCvSharp.MatType ToMatType(PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.R8: return OpenCvSharp.MatType.CV_8UC1;
                case PixelFormat.R16: return OpenCvSharp.MatType.CV_16UC1;
                case PixelFormat.R32F: return OpenCvSharp.MatType.CV_32FC1;
                case PixelFormat.R8G8B8: case PixelFormat.B8G8R8: return OpenCvSharp.MatType.CV_8UC3;
                case PixelFormat.R32G32F: return OpenCvSharp.MatType.CV_32FC2;
                case PixelFormat.R32G32B32A32F: return OpenCvSharp.MatType.CV_32FC4;
                case PixelFormat.Unknown: throw new NotSupportedException("Unknown pixel format.");
                default: return OpenCvSharp.MatType.CV_8UC4;
            }
        }

        /// <summary>
        /// Hands the image's pixels to the host as an image of the pixel format, in the format's channel order; a
        /// three-channel image given a four-channel format gets its alpha channel. Without ownership the pixels are copied,
        /// so the image stays valid when the input is disposed or drawn on. No image in, no image out.
        /// </summary>
        public static IImage ToImage(CvImage input, PixelFormat format, bool takeOwnership)
        {
            if (input is null)
                return null;
            var mat = takeOwnership ? input.Mat : input.Mat.Clone();
            var threeChannels = mat.Channels() == 3;
            // OpenCV's channel order is BGR: a format in RGB order gets its channels swapped.
            if (format == PixelFormat.R8G8B8)
                Cv2.CvtColor(mat, mat, ColorConversionCodes.BGR2RGB);
            else if (format == PixelFormat.R8G8B8A8 || format == PixelFormat.R8G8B8X8)
                Cv2.CvtColor(mat, mat, threeChannels ? ColorConversionCodes.BGR2RGBA : ColorConversionCodes.BGRA2RGBA);
            else if (threeChannels && (format == PixelFormat.B8G8R8A8 || format == PixelFormat.B8G8R8X8))
                Cv2.CvtColor(mat, mat, ColorConversionCodes.BGR2BGRA);
            return new MatImage(mat, format);
        }

        /// <summary>Copies the host image's pixels into the Mat, in OpenCV's channel order (BGR).</summary>
        public static void ToMat(IImage input, Mat destination)
        {
            var info = input.Info;
            using (var data = input.GetData())
            using (var source = Mat.FromPixelData(info.Height, info.Width, ToMatType(info.Format), data.Pointer, data.ScanSize))
            {
                if (info.Format == PixelFormat.R8G8B8)
                    Cv2.CvtColor(source, destination, ColorConversionCodes.RGB2BGR);
                else if (info.Format == PixelFormat.R8G8B8A8 || info.Format == PixelFormat.R8G8B8X8)
                    Cv2.CvtColor(source, destination, ColorConversionCodes.RGBA2BGRA);
                else
                    source.CopyTo(destination);
            }
        }

        sealed class MatImage : IImage, IImageData
        {
            readonly Mat mat;

            public MatImage(Mat mat, PixelFormat format) { this.mat = mat; Info = new ImageInfo(mat.Width, mat.Height, format); }

            public ImageInfo Info { get; }
            public IntPtr Pointer => mat.Data;
            public int ScanSize => (int)mat.Step();
            public IImageData GetData() => this;
            public void Dispose() { }
        }
    }
}
