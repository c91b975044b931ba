// Stand-in for the compiled resource table (resources.arsc): names, ids and values of the app's res/ files, read at run time.
using System.Xml.Linq;

namespace Android.Content.Res
{
	public static partial class ResourceTable
	{
		/// <summary>The id of a resource by type ("id", "layout", "string", "menu", "xml", ...) and name; 0 when there is none.</summary>
		public static int GetIdentifier (string type, string name) => throw new NotImplementedException ();

		/// <summary>The type and name of a resource id; null when there is none.</summary>
		public static (string Type, string Name)? GetName (int id) => throw new NotImplementedException ();

		/// <summary>The root element of an XML resource file (a layout, menu or xml resource).</summary>
		public static XElement LoadXml (int id) => throw new NotImplementedException ();

		/// <summary>An attribute value as Android reads it: "@string/x" gives the string's text, "@+id/x" or "@id/x" the name x; anything else itself.</summary>
		public static string? ResolveText (string? value) => throw new NotImplementedException ();
	}
}
