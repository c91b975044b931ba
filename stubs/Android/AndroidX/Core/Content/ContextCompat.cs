// Stand-in for AndroidX.Core.Content.ContextCompat: the context's permission check, colours and colour drawables, as on Android 14.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
	public class ContextCompat : Java.Lang.Object
	{
		protected ContextCompat () { }

		public static Permission CheckSelfPermission (Context context, string permission) => context.CheckSelfPermission (permission);

		public static int GetColor (Context context, int id) => context.GetColor (id);

		/// <summary>A colour resource as a ColorDrawable; drawable files are not read, nothing being drawn.</summary>
		public static Drawable GetDrawable (Context context, int id)
		{
			if (ResourceTable.GetName (id)?.Type != "color")
				throw new NotSupportedException ($"Only colour resources make drawables here, not {ResourceTable.GetName (id)}.");
			return new ColorDrawable (new Color (context.GetColor (id)));
		}
	}
}
