// The namespace VL.OpenCV.Lib.Extensions is imported (Filter/Average) but none of its members is called: this marker
// only makes it exist.
namespace VL.OpenCV.Lib.Extensions { internal static class NamespaceMarker { } }
