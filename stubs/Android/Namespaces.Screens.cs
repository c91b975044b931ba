// Stand-in for the screen-side namespaces the app names in using directives but takes no type from: each holds one internal marker so the using binds.
namespace Android.Preferences { internal static class NamespaceMarker { } }
namespace AndroidX.AppCompat.Widget { internal static class NamespaceMarker { } }
