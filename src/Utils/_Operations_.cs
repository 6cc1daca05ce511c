namespace _VL_OpenCV_.OpenCV.Utils
{
    public static partial class _Operations_
    {
        /// <summary>
        /// Whether the image is the shared default image, and whether it is an image a node can work on: assigned, not
        /// the default, not disposed and not empty.
        /// </summary>
        public static void IsDamon(global::VL.OpenCV.CvImage Input_In, out bool Is_Damon_Out, out bool Is_Valid_Out)
        {
            Is_Damon_Out = ReferenceEquals(Input_In, global::VL.OpenCV.CvImage.Damon);
            var mat = Input_In?.Mat;
            Is_Valid_Out = !Is_Damon_Out && mat != null && !mat.IsDisposed && !mat.Empty();
        }
    }
}
