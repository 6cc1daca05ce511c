// Stand-in for host namespaces that the library's files import but whose members they do not call: each marker
// only makes its namespace exist.
namespace VL.Lib.Animation { internal static class NamespaceMarker { } }
namespace VL.Lib.Basics.Resources { internal static class NamespaceMarker { } }
namespace VL.Core.Diagnostics { internal static class NamespaceMarker { } }
namespace VL.Core.Reactive { internal static class NamespaceMarker { } }
namespace VL.Lib.Animations { internal static class NamespaceMarker { } }
namespace VL.Lib.Basics.Threading { internal static class NamespaceMarker { } }
namespace VL.Core.CompilerServices.Reflection { internal static class NamespaceMarker { } }
namespace VL.Core.Operations { internal static class NamespaceMarker { } }
namespace VL.Lib.Basics.Imaging { internal static class NamespaceMarker { } }
namespace VL.Lib.Mathematics { internal static class NamespaceMarker { } }
namespace VL.Lib.IO.Notifications { internal static class NamespaceMarker { } }
namespace VL.Model { internal static class NamespaceMarker { } }
namespace VL.Lib.IO.Video { internal static class NamespaceMarker { } }
namespace VL.Core.Import { internal static class NamespaceMarker { } }
namespace VL.Lib.Introspection { internal static class NamespaceMarker { } }
namespace VL.Lib.Collections.TransparentLookup { internal static class NamespaceMarker { } }
namespace VL.Lib.Timing { internal static class NamespaceMarker { } }
namespace VL.Core.Attributes { internal static class NamespaceMarker { } }
namespace VL.Core.Serialization { internal static class NamespaceMarker { } }
namespace VL.Lib.Collections.Dictionary { internal static class NamespaceMarker { } }
namespace VL.Linq { internal static class NamespaceMarker { } }
