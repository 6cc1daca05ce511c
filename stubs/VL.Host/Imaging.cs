// Stand-in for the host's image interface (VL.Lib.Basics.Imaging IImage, PixelFormat): the host program that loads
// this library is not available here. Called members only.
using System;

namespace VL.Lib.Basics.Imaging
{
    /// <summary>The layout of a pixel; the letters give the order of the channels in memory.</summary>
    public enum PixelFormat
    {
        Unknown, R8, R16, R32F, R8G8B8, B8G8R8, R8G8B8X8, B8G8R8X8, R8G8B8A8, B8G8R8A8, R32G32F, R32G32B32A32F,
    }

    public struct ImageInfo
    {
        public ImageInfo(int width, int height, PixelFormat format) { Width = width; Height = height; Format = format; }
        public int Width { get; }
        public int Height { get; }
        public PixelFormat Format { get; }
    }

    /// <summary>The pixels of an image, rows one after the other, <see cref="ScanSize"/> bytes each.</summary>
    public interface IImageData : IDisposable
    {
        ReadOnlyMemory<byte> Bytes { get; }
        int ScanSize { get; }
    }

    public interface IImage
    {
        ImageInfo Info { get; }
        IImageData GetData();
    }
}
