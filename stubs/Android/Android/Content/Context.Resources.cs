// Stand-in for the resource members of Android.Content.Context: the app's strings, plurals, colours and theme attributes, read from its res/ files.
using Android.Content.Res;

namespace Android.Content
{
	public abstract partial class Context
	{
		static readonly Resources appResources = new Resources ();

		/// <summary>Every context of the app reads the one app's resources.</summary>
		public virtual Resources Resources => appResources;

		public string GetString (int resId) => Resources.GetString (resId);

		public string GetString (int resId, params Java.Lang.Object? [] formatArgs) => Resources.GetString (resId, formatArgs);

		public int GetColor (int id) => Resources.GetColor (id);

		public TypedArray ObtainStyledAttributes (int [] attrs) => new TypedArray (attrs.Select (ResourceTable.GetThemeAttribute).ToArray ());
	}
}
