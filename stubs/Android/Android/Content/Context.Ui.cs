// Stand-in for the view-related members of Android.Content.Context: the names of the view services.
namespace Android.Content
{
	public abstract partial class Context
	{
		public const string LayoutInflaterService = "layout_inflater";

		public const string ClipboardService = "clipboard";
	}
}
