// Stand-in for Mono.Android.Export's ExportFieldAttribute: names the Java static field that a static method's result fills, such as a parcelable's CREATOR.
namespace Java.Interop
{
	[AttributeUsage (AttributeTargets.Method, AllowMultiple = false)]
	public sealed class ExportFieldAttribute : Attribute
	{
		public ExportFieldAttribute (string name) { Name = name; }
		public string Name { get; }
	}
}
