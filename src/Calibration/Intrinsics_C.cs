/*
 * Holds a camera's calibration as two OpenCV matrices. Create stores the camera matrix and the
 * distortion coefficients it is given in public fields, and Split hands the same two Mat objects
 * back out. Nothing here disposes them, so freeing the Mats is left to whoever holds them.
 */
using System;
using OpenCvSharp;
using VL.Core;
using VL.Core.CompilerServices;

namespace _VL_OpenCV_.OpenCV.Calibration
{
    /// <summary>A camera's intrinsics, as CalibrateCamera finds them: the 3x3 camera matrix and the distortion coefficients.</summary>
    [Serializable]
    [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "SEKtH00MijYBBdXjpyi51V", Name = "Intrinsics")]
    [Name("Intrinsics")]
    public sealed class Intrinsics_C : PatchedObject<Intrinsics_C>
    {
        public Mat Camera_Matrix;
        public Mat Distortion_Coefficients;

        /// <summary>
        /// The fields are set by the object initializer after the constructor has run.
        /// </summary>
        public static Intrinsics_C Create(NodeContext Node_Context, Mat Camera_Matrix_In, Mat Distortion_Coefficients_In)
            => new Intrinsics_C(Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "SEKtH00MijYBBdXjpyi51V"), NewIdentity())
            {
                Camera_Matrix = Camera_Matrix_In,
                Distortion_Coefficients = Distortion_Coefficients_In
            };

        /// <summary>No calibration yet: both matrices are unassigned.</summary>
        public static Intrinsics_C CreateDefault() => Create(NodeContext.CurrentRoot, null, null);

        public Intrinsics_C(NodeContext context, uint identity) : base(context, identity) { }

        /// <summary>
        /// Returns this unchanged; for an instance from CreateDefault both outputs are null.
        /// </summary>
        public Intrinsics_C Split(out Mat Camera_Matrix_Out, out Mat Distortion_Coefficients_Out)
        {
            Camera_Matrix_Out = Camera_Matrix;
            Distortion_Coefficients_Out = Distortion_Coefficients;
            return this;
        }
    }
}
