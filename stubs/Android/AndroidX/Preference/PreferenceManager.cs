// Stand-in for AndroidX.Preference.PreferenceManager: the app's default shared preferences, where settings screens keep their values.
using Android.Content;
using Android.Runtime;

namespace AndroidX.Preference
{
	[Register ("androidx/preference/PreferenceManager", DoNotGenerateAcw = true)]
	public partial class PreferenceManager : Java.Lang.Object
	{
		PreferenceManager () { }

		public static ISharedPreferences? GetDefaultSharedPreferences (Context context)
			=> context.GetSharedPreferences (context.PackageName + "_preferences", FileCreationMode.Private);
	}
}
