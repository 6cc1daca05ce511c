namespace _VL_OpenCV_.OpenCV.Utils
{
    public static partial class _Operations_
    {
        /// <summary>
        /// Registers the library's services on the app's factory: the serializers of CvImage and Mat, so that saving
        /// and loading a CvImage or a Mat through the host finds them.
        /// </summary>
        public static void RegisterServices_H(global::VL.Core.ServiceRegistry Factory_In)
        {
            Factory_In.RegisterService<global::VL.Core.ISerializer<global::VL.OpenCV.CvImage>>(CvImageSerializer_C.CreateDefault());
            Factory_In.RegisterService<global::VL.Core.ISerializer<global::OpenCvSharp.Mat>>(MatSerializer_C.CreateDefault());
        }
    }
}
