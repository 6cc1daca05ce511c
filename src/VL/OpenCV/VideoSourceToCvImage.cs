using OpenCvSharp;
using VL.Core;
using VL.Lib.Basics.Imaging;

namespace VL.OpenCV
{
    /// <summary>Turns the frames of a video source into CvImages (BGR order); an image no longer handed out is disposed.</summary>
    public sealed class VideoSourceToCvImage : VL.Lib.Video.VideoSourceToImage<CvImage>
    {
        public VideoSourceToCvImage(NodeContext nodeContext) : base(nodeContext) { }

        protected override CvImage Convert(IImage frame)
        {
            var mat = new Mat();
            Converters.ToMat(frame, mat);
            return new CvImage(mat);
        }

        protected override void Release(CvImage image) => image.Dispose();
    }
}
