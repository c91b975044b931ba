// Stand-in for the view-side namespaces the app names in using directives but takes no type from: each holds one internal marker so the using binds.
namespace Android.Text.Style { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Graphics.Drawable { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Widget { internal static class NamespaceMarker { } }
namespace Google.Android.Material.AppBar { internal static class NamespaceMarker { } }
namespace Google.Android.Material.Card { internal static class NamespaceMarker { } }
namespace Google.Android.Material.Dialog { internal static class NamespaceMarker { } }
namespace Google.Android.Material.ProgressIndicator { internal static class NamespaceMarker { } }
