namespace VL.OpenCV
{
    public static partial class Utils
    {
        /// <summary>OpenCV's type number of the element type.</summary>
        public static int GetMatTypeFromEnum(MatType matType) => (int)matType;

        /// <summary>The dtype argument of OpenCV's functions (Cv2.Normalize): the type number of the wanted type.</summary>
        public static int ToDType(MatType matType) => (int)matType;
    }
}
