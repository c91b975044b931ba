// Stand-in for AndroidX.Preference.PreferenceManager: the app's default settings file.
using Android.Content;

namespace AndroidX.Preference
{
	public partial class PreferenceManager : Java.Lang.Object
	{
		/// <summary>The file Android names &lt;package&gt;_preferences.</summary>
		public static ISharedPreferences? GetDefaultSharedPreferences (Context context)
			=> context.GetSharedPreferences (context.PackageName + "_preferences", FileCreationMode.Private);
	}
}
