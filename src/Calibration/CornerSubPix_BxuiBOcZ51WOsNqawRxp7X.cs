/*
 * Refines a list of 2D corner points against an image using OpenCV's sub-pixel corner search.
 * Update first sets the output to the input corners, so every early return passes them through. It
 * then reduces the image to one channel in a reused gray Mat, runs the search and converts the
 * refined points back to a spread. Dispose frees that gray Mat.
 */
using System;
using System.Linq;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.Core;
using VL.Lib.Collections;

namespace _VL_OpenCV_.OpenCV.Calibration
{
    /// <summary>
    /// Refines corner positions to sub-pixel accuracy (Cv2.CornerSubPix) in a search window of the given size around
    /// each corner. Colour images are turned to gray first; with Apply off, or without corners, the corners pass through.
    /// </summary>
    [Serializable]
    [VL.AppServices.CompilerServices.ElementAttribute(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "BxhnEHsF53YEkQrgjVxq0M", Name = "CornerSubPix")]
    [VL.Core.CompilerServices.NameAttribute("CornerSubPix")]
    public sealed class CornerSubPix_BxuiBOcZ51WOsNqawRxp7X : PatchedObject<CornerSubPix_BxuiBOcZ51WOsNqawRxp7X>, IDisposable
    {
        /// <summary>Stop after 30 iterations or when a corner moves by less than 0.1 pixel.</summary>
        public static readonly TermCriteria Criteria = new TermCriteria(CriteriaTypes.Eps | CriteriaTypes.Count, 30, 0.1);

        /// <summary>
        /// Scratch buffer kept across calls, so each Update converts into the same Mat; it lives
        /// until Dispose.
        /// </summary>
        readonly Mat gray = new Mat();

        public CornerSubPix_BxuiBOcZ51WOsNqawRxp7X(NodeContext context, uint identity) : base(context, identity) { }

        public static CornerSubPix_BxuiBOcZ51WOsNqawRxp7X Create(NodeContext Node_Context)
            => new CornerSubPix_BxuiBOcZ51WOsNqawRxp7X(Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "BxhnEHsF53YEkQrgjVxq0M"), NewIdentity());

        public static CornerSubPix_BxuiBOcZ51WOsNqawRxp7X CreateDefault()
            => new CornerSubPix_BxuiBOcZ51WOsNqawRxp7X(NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "BxhnEHsF53YEkQrgjVxq0M"), NewIdentity());

        public CornerSubPix_BxuiBOcZ51WOsNqawRxp7X Update(global::VL.OpenCV.CvImage Image_In, Spread<Vector2> Corners_In, int Window_Size_In, bool Apply_In, out Spread<Vector2> Corners_Out)
        {
            Corners_Out = Corners_In;
            if (!Apply_In || Image_In is null || Image_In.Mat.Empty() || Corners_In is null || Corners_In.Count == 0)
                return this;
            var image = Image_In.Mat;
            // Three channels are read as BGR and four as BGRA; any other count, such as an image
            // that is already gray, is copied as it is.
            if (image.Channels() == 3)
                Cv2.CvtColor(image, gray, ColorConversionCodes.BGR2GRAY);
            else if (image.Channels() == 4)
                Cv2.CvtColor(image, gray, ColorConversionCodes.BGRA2GRAY);
            else
                image.CopyTo(gray);
            // OpenCV reads this size as half the window side, so 5 searches 11x11 pixels around
            // each corner; the -1,-1 zero zone leaves no dead region in the middle.
            var refined = Cv2.CornerSubPix(gray, Corners_In.Select(c => new Point2f(c.X, c.Y)), new Size(Window_Size_In, Window_Size_In), new Size(-1, -1), Criteria);
            Corners_Out = refined.Select(p => new Vector2(p.X, p.Y)).ToSpread();
            return this;
        }

        public void Dispose() => gray.Dispose();
    }
}
