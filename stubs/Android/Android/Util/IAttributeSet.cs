// Stand-in for Android.Util.IAttributeSet: the attributes of one element of a layout XML file, as the inflater hands them to a view's constructor.
using System.Xml.Linq;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Util
{
	public interface IAttributeSet : IJavaObject
	{
		string? GetAttributeValue (string? namespaceUri, string? name);

		bool GetAttributeBooleanValue (string? namespaceUri, string? attribute, bool defaultValue);
	}

	/// <summary>The attributes of a layout element read straight from the app's res/ XML.</summary>
	public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

		public const string AppNamespace = "http://schemas.android.com/apk/res-auto";

		public XmlAttributeSet (XElement element) { Element = element; }

		public XElement Element { get; }

		public string? GetAttributeValue (string? namespaceUri, string? name)
			=> name == null ? null : Element.Attribute (XName.Get (name, namespaceUri ?? ""))?.Value;

		public bool GetAttributeBooleanValue (string? namespaceUri, string? attribute, bool defaultValue)
			=> bool.TryParse (GetAttributeValue (namespaceUri, attribute), out var value) ? value : defaultValue;

		/// <summary>The id an android:id value ("@+id/x" or "@id/x") names.</summary>
		public static int IdOf (string value)
			=> ResourceTable.GetIdentifier ("id", value.Substring (value.IndexOf ('/') + 1));

		/// <summary>An android: attribute's text as Android shows it: a "@string/x" reference gives the string.</summary>
		public static string? TextOf (IAttributeSet? attrs, string name)
		{
			var value = attrs?.GetAttributeValue (AndroidNamespace, name);
			return value == null ? null : ResourceTable.ResolveText (value);
		}
	}
}
