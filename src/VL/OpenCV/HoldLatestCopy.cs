using OpenCvSharp;

namespace VL.OpenCV
{
    /// <summary>
    /// Holds a copy of the latest image of an image stream. The copy is made on the thread that pushes the image, so
    /// the producer may reuse its own image for the next frame; copies that are no longer handed out are disposed.
    /// </summary>
    public sealed class HoldLatestCopy : VL.Lib.Reactive.HoldLatestCopy<CvImage, CvImage>
    {
        public HoldLatestCopy(CvImage initialResult) : base(initialResult) { }

        protected override CvImage Copy(CvImage value) => value is null || ReferenceEquals(value, CvImage.Damon) ? value : new CvImage(value.Mat.Clone());

        protected override void Release(CvImage copy)
        {
            if (!ReferenceEquals(copy, CvImage.Damon))
                copy?.Dispose();
        }
    }
}
