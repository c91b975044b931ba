// Stand-in for the lookup views do of a text resource by id (what Resources.GetText does for TextView.SetText(int) and Toast.MakeText).
using Android.Content.Res;

namespace Android.Views
{
	internal static class ResourceText
	{
		public static string Of (int resid)
			=> ResourceTable.GetName (resid) is { } found
				? ResourceTable.ResolveText ("@" + found.Type + "/" + found.Name) ?? ""
				: throw new ArgumentException ($"Resource ID #0x{resid:x} not found.", nameof (resid));
	}
}
