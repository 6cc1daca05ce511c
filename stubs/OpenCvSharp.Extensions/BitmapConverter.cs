// Stands in for OpenCvSharp.Extensions.BitmapConverter from the OpenCvSharp4.Extensions package (not served here).
// Holds only the members that src/ calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        /// <summary>
        /// A new Bitmap of the pixel format holding a copy of the 8-bit Mat's pixels; the Mat's channel count must fit
        /// the format (1: 8bpp indexed, given a gray palette; 3: 24bpp; 4: 32bpp).
        /// </summary>
        public static Bitmap ToBitmap(Mat src, PixelFormat pf)
        {
            if (src is null) throw new ArgumentNullException(nameof(src));
            int bytes = Image.GetPixelFormatSize(pf) / 8;
            if (src.Depth() != MatType.CV_8U || src.Channels() != bytes || bytes == 2)
                throw new ArgumentException($"A {src.Type()} Mat does not fit the pixel format {pf}.");
            var bitmap = new Bitmap(src.Width, src.Height, pf);
            if (bytes == 1)
            {
                var palette = bitmap.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                bitmap.Palette = palette;
            }
            var data = bitmap.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.WriteOnly, pf);
            try
            {
                var row = new byte[src.Width * bytes];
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
