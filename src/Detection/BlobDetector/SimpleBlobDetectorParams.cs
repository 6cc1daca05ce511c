namespace _VL_OpenCV_.OpenCV.Detection.BlobDetector.SimpleBlobDetectorParams
{
    public static class _Operations_
    {
        /// <summary>OpenCV's default parameters of the simple blob detector.</summary>
        public static OpenCvSharp.SimpleBlobDetector.Params CreateDefault() => new OpenCvSharp.SimpleBlobDetector.Params();
    }
}
