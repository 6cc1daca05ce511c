// Stand-in for the host's image interface (VL.Lib.Basics.Imaging: IImage, ImageInfo, PixelFormat), through which
// images pass between the library and the host. The host program is not available here. Called members only.
using System;

namespace VL.Lib.Basics.Imaging
{
    public enum PixelFormat { Unknown, R8, R16, R32F, R8G8B8, R8G8B8X8, R8G8B8A8, B8G8R8, B8G8R8X8, B8G8R8A8, R32G32F, R32G32B32A32F }

    public readonly struct ImageInfo
    {
        public ImageInfo(int width, int height, PixelFormat format) { Width = width; Height = height; Format = format; }
        public int Width { get; }
        public int Height { get; }
        public PixelFormat Format { get; }
    }

    /// <summary>Access to the pixels: rows of ScanSize bytes from Pointer on, valid until disposed.</summary>
    public interface IImageData : IDisposable
    {
        IntPtr Pointer { get; }
        int ScanSize { get; }
    }

    public interface IImage
    {
        ImageInfo Info { get; }
        IImageData GetData();
    }
}
