// Stand-in for the view-related members of Android.Content.Context: the view services' names and theme attributes for views.
using Android.Content.Res;

namespace Android.Content
{
	public abstract partial class Context
	{
		public const string LayoutInflaterService = "layout_inflater";

		public const string ClipboardService = "clipboard";

		/// <summary>The theme's values of these attributes; the stand-in has no theme, so none is set.</summary>
		public TypedArray ObtainStyledAttributes (int [] attrs) => new TypedArray (attrs);
	}
}
