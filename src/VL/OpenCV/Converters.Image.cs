using System;
using System.Runtime.InteropServices;
using OpenCvSharp;
using VL.Lib.Basics.Imaging;

namespace VL.OpenCV
{
    public static partial class Converters
    {
        /// <summary>The OpenCV type of a pixel format, and whether its colour channels are in RGB order (OpenCV's is BGR).</summary>
        static (OpenCvSharp.MatType type, bool rgb) ToMatType(PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.R8: return (OpenCvSharp.MatType.CV_8UC1, false);
                case PixelFormat.R16: return (OpenCvSharp.MatType.CV_16UC1, false);
                case PixelFormat.R32F: return (OpenCvSharp.MatType.CV_32FC1, false);
                case PixelFormat.R32G32F: return (OpenCvSharp.MatType.CV_32FC2, false);
                case PixelFormat.R8G8B8: return (OpenCvSharp.MatType.CV_8UC3, true);
                case PixelFormat.B8G8R8: return (OpenCvSharp.MatType.CV_8UC3, false);
                case PixelFormat.R8G8B8X8: case PixelFormat.R8G8B8A8: return (OpenCvSharp.MatType.CV_8UC4, true);
                case PixelFormat.B8G8R8X8: case PixelFormat.B8G8R8A8: return (OpenCvSharp.MatType.CV_8UC4, false);
                case PixelFormat.R32G32B32A32F: return (OpenCvSharp.MatType.CV_32FC4, true);
                default: throw new NotSupportedException($"Pixel format {format}");
            }
        }

        /// <summary>Copies the image into the Mat (which is reallocated to fit), with the colour channels in OpenCV's BGR order.</summary>
        public static void ToMat(IImage image, Mat mat)
        {
            var info = image.Info;
            var (type, rgb) = ToMatType(info.Format);
            using (var data = image.GetData())
            {
                var bytes = data.Bytes.ToArray();
                var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                try
                {
                    using (var view = Mat.FromPixelData(info.Height, info.Width, type, handle.AddrOfPinnedObject(), data.ScanSize))
                    {
                        if (rgb)
                            Cv2.CvtColor(view, mat, view.Channels() == 3 ? ColorConversionCodes.RGB2BGR : ColorConversionCodes.RGBA2BGRA);
                        else
                            view.CopyTo(mat);
                    }
                }
                finally
                {
                    handle.Free();
                }
            }
        }

        /// <summary>
        /// An image of the host with the pixels of the CvImage in the given format. Where the Mat already has the layout
        /// of the format its pixels are shared, else a converted copy is made. With <paramref name="takeOwnership"/>
        /// the image owns (disposes) the CvImage.
        /// </summary>
        public static IImage ToImage(CvImage image, PixelFormat format, bool takeOwnership)
        {
            var (type, rgb) = ToMatType(format);
            var mat = image.Mat;
            if (mat.Type() == type && !rgb)
                return new MatImage(mat, format, takeOwnership ? image : null);
            var converted = new Mat();
            if (mat.Channels() != type.Channels)
                Cv2.CvtColor(mat, converted, type.Channels == 1 ? ColorConversionCodes.BGR2GRAY : type.Channels == 3 ? ColorConversionCodes.BGRA2BGR : mat.Channels() == 1 ? ColorConversionCodes.GRAY2BGRA : ColorConversionCodes.BGR2BGRA);
            else
                mat.CopyTo(converted);
            if (rgb)
                Cv2.CvtColor(converted, converted, type.Channels == 3 ? ColorConversionCodes.BGR2RGB : ColorConversionCodes.BGRA2RGBA);
            converted.ConvertTo(converted, type);
            if (takeOwnership)
                image.Dispose();
            return new MatImage(converted, format, new CvImage(converted));
        }

        /// <summary>A host image over the pixels of a Mat.</summary>
        sealed class MatImage : IImage, IDisposable
        {
            readonly Mat mat;
            readonly IDisposable owned;

            public MatImage(Mat mat, PixelFormat format, IDisposable owned)
            {
                this.mat = mat;
                this.owned = owned;
                Info = new ImageInfo(mat.Width, mat.Height, format);
            }

            public ImageInfo Info { get; }

            public IImageData GetData() => new Data(mat);

            public void Dispose() => owned?.Dispose();

            sealed class Data : IImageData
            {
                public Data(Mat mat)
                {
                    ScanSize = (int)(mat.Width * mat.ElemSize());
                    var bytes = new byte[ScanSize * mat.Height];
                    using (var continuous = mat.IsContinuous() ? null : mat.Clone())
                        Marshal.Copy((continuous ?? mat).Data, bytes, 0, bytes.Length);
                    Bytes = bytes;
                }

                public ReadOnlyMemory<byte> Bytes { get; }
                public int ScanSize { get; }
                public void Dispose() { }
            }
        }
    }
}
