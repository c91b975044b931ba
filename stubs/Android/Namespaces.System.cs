// Stand-in for the system-side namespaces the app names in using directives but takes no type from: each holds one internal marker so the using binds.
namespace Android.Systems { internal static class NamespaceMarker { } }
namespace Android.Telecom { internal static class NamespaceMarker { } }
namespace Java.Security { internal static class NamespaceMarker { } }
