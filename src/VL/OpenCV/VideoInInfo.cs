using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace VL.OpenCV
{
    /// <summary>
    /// What the cameras of this machine offer. On Linux a camera is a video4linux device node /dev/videoN, opened by
    /// OpenCV's V4L2 backend with index N; its formats are asked from the driver (VIDIOC_ENUM_FMT, _FRAMESIZES,
    /// _FRAMEINTERVALS).
    /// </summary>
    public static partial class VideoInInfo
    {
        /// <summary>One line per format the device offers: "FourCC WidthxHeight @ FPS"; empty where there is no device.</summary>
        public static string GetSupportedFormats(int DevId)
        {
            int fd = open($"/dev/video{DevId}", 2 /* O_RDWR */);
            if (fd < 0)
                return "";
            try
            {
                var lines = new List<string>();
                var fmt = new int[16];                                      // struct v4l2_fmtdesc
                for (fmt[0] = 0, fmt[1] = 1 /* video capture */; ioctl(fd, 0xC0405602, fmt) == 0; fmt[0]++)
                {
                    var fourCC = Encoding.ASCII.GetString(BitConverter.GetBytes(fmt[11]));
                    var size = new int[11] { 0, fmt[11], 0, 0, 0, 0, 0, 0, 0, 0, 0 };   // struct v4l2_frmsizeenum
                    for (; ioctl(fd, 0xC02C564A, size) == 0 && size[2] == 1 /* discrete */; size[0]++)
                    {
                        var rates = new List<string>();
                        var ival = new int[13] { 0, fmt[11], size[3], size[4], 0, 0, 0, 0, 0, 0, 0, 0, 0 };   // struct v4l2_frmivalenum
                        for (; ioctl(fd, 0xC034564B, ival) == 0 && ival[4] == 1 && ival[5] > 0; ival[0]++)
                            rates.Add($"{(double)ival[6] / ival[5]:0.##}");
                        lines.Add($"{fourCC} {size[3]}x{size[4]}" + (rates.Count > 0 ? $" @ {string.Join(", ", rates)} fps" : ""));
                    }
                }
                return string.Join(Environment.NewLine, lines);
            }
            finally
            {
                close(fd);
            }
        }

        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int ioctl(int fd, ulong request, int[] arg);
    }
}
