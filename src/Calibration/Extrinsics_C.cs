/*
 * Holds the pose of one view as two OpenCV matrices. Create stores the rotation and translation
 * vectors it is given in public fields, and Split hands the same two Mat objects back out. The
 * class has no Dispose, so freeing the Mats is left to whoever holds them.
 */
using System;
using OpenCvSharp;
using VL.Core;
using VL.Core.CompilerServices;

namespace _VL_OpenCV_.OpenCV.Calibration
{
    /// <summary>The pose of one view, as CalibrateCamera or EstimatePose find it: the rotation vector and the translation vector.</summary>
    [Serializable]
    [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "Tfuejo0QXBfYuAM3zl7kev", Name = "Extrinsics")]
    [Name("Extrinsics")]
    public sealed class Extrinsics_C : PatchedObject<Extrinsics_C>
    {
        public Mat Rotation_Vector;
        public Mat Translation_Vector;

        public static Extrinsics_C Create(NodeContext Node_Context, Mat Rotation_Vector_In, Mat Translation_Vector_In)
            => new Extrinsics_C(Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "Tfuejo0QXBfYuAM3zl7kev"), NewIdentity())
            {
                Rotation_Vector = Rotation_Vector_In,
                Translation_Vector = Translation_Vector_In
            };

        /// <summary>No pose: both vectors are unassigned.</summary>
        public static Extrinsics_C CreateDefault() => Create(NodeContext.CurrentRoot, null, null);

        public Extrinsics_C(NodeContext context, uint identity) : base(context, identity) { }

        /// <summary>
        /// Returns this unchanged so calls can be chained; both outputs are null for a pose made by
        /// CreateDefault.
        /// </summary>
        public Extrinsics_C Split(out Mat Rotation_Vector_Out, out Mat Translation_Vector_Out)
        {
            Rotation_Vector_Out = Rotation_Vector;
            Translation_Vector_Out = Translation_Vector;
            return this;
        }
    }
}
