// Stands in for OpenCvSharp.Extensions.BitmapConverter (package OpenCvSharp4.Extensions, not served here): the
// conversion of an 8-bit Mat to a System.Drawing.Bitmap, the one member the library calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        /// <summary>Copies the pixels of an 8-bit Mat (1, 3 or 4 channels, in OpenCV's BGR(A) order) into a new bitmap of the format.</summary>
        public static Bitmap ToBitmap(Mat src, PixelFormat pf)
        {
            if (src.Depth() != MatType.CV_8U || Image.GetPixelFormatSize(pf) != 8 * src.Channels())
                throw new ArgumentException($"A Mat of type {src.Type()} does not fit the pixel format {pf}.");
            var bitmap = new Bitmap(src.Width, src.Height, pf);
            if (pf == PixelFormat.Format8bppIndexed)
            {
                var palette = bitmap.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                bitmap.Palette = palette;
            }
            var data = bitmap.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.WriteOnly, pf);
            try
            {
                var row = new byte[src.Width * src.Channels()];
                for (int y = 0; y < src.Height; y++)
                {
                    Marshal.Copy(src.Ptr(y), row, 0, row.Length);
                    Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }
    }
}
