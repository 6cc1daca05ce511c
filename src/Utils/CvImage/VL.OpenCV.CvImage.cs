/*
 * Supplies the value that VL uses as the CvImage default, marked by the CreateDefault attribute.
 */
#pragma warning disable 1591

namespace _VL_OpenCV_.OpenCV.Utils.CvImage
{
    public static class _Operations_
    {
        // NODE: Q6xOc4t89J4L4YpbxnosKS
        // REGION NODE: CreateDefault
        [global::VL.Core.CompilerServices.ShowCategoryAttribute(false)]
        [global::VL.Core.CompilerServices.CreateDefaultAttribute]
        [global::VL.AppServices.CompilerServices.ElementAttribute(DocumentId = @"AwLbD6sm3YSNSEVWaY0WST", PersistentId = @"Q6xOc4t89J4L4YpbxnosKS", Name = @"CreateDefault")]
        [global::VL.Core.CompilerServices.SmellAttribute((global::VL.Core.SymbolSmell)20)]
        public static global::VL.OpenCV.CvImage CreateDefault()
        {
            // Returns the CvImage.Damon member as it stands; no image is built or copied here.
            return global::VL.OpenCV.CvImage.Damon;
        }
        // ENDREGION
    }
}

#pragma warning restore 1591
