namespace VL.OpenCV
{
    /// <summary>The element types of an image; each value is OpenCV's own type number (Unknown, -1, keeps the source's type).</summary>
    public enum MatType
    {
        Unknown = -1,
        CV_8UC1 = 0, CV_8UC2 = 8, CV_8UC3 = 16, CV_8UC4 = 24,
        CV_8SC1 = 1, CV_8SC2 = 9, CV_8SC3 = 17, CV_8SC4 = 25,
        CV_16UC1 = 2, CV_16UC2 = 10, CV_16UC3 = 18, CV_16UC4 = 26,
        CV_16SC1 = 3, CV_16SC2 = 11, CV_16SC3 = 19, CV_16SC4 = 27,
        CV_32SC1 = 4, CV_32SC2 = 12, CV_32SC3 = 20, CV_32SC4 = 28,
        CV_32FC1 = 5, CV_32FC2 = 13, CV_32FC3 = 21, CV_32FC4 = 29,
        CV_64FC1 = 6, CV_64FC2 = 14, CV_64FC3 = 22, CV_64FC4 = 30,
    }

    /// <summary>The aperture of the Sobel operator; each value is the kernel size.</summary>
    public enum SobelKSize
    {
        One = 1,
        Three = 3,
        Five = 5,
        Seven = 7,
    }

    /// <summary>The colour format of an image that is converted.</summary>
    public enum ColorConversionSourceCodes
    {
        BGR, BGRA, RGB, RGBA, GRAY, HSV, HLS, Lab, Luv, XYZ, YCrCb, YUV,
    }

    /// <summary>The colour format an image is converted to.</summary>
    public enum ColorConversionTargetCodes
    {
        BGR, BGRA, RGB, RGBA, GRAY, HSV, HLS, Lab, Luv, XYZ, YCrCb, YUV,
    }

    /// <summary>Which of OpenCV's trained people detectors a HOG detector uses.</summary>
    public enum PedestrianDetectorType
    {
        Default,
        Daimler,
    }

    /// <summary>The order in which the corners of a chessboard are counted.</summary>
    public enum BoardCornersAxes
    {
        XY,
        YX,
    }

    /// <summary>How the Renderer fits the image into its window.</summary>
    public enum RendererMode
    {
        AspectRatioScale,
        Stretch,
        Original,
    }
}
