// Stand-in for AndroidX.Preference.PreferenceScreen and PreferenceCategory: the preferences of a settings screen, and a titled group of them.
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidX.Preference
{
	[Register ("androidx/preference/PreferenceGroup", DoNotGenerateAcw = true)]
	public abstract partial class PreferenceGroup : Preference
	{
		readonly List<Preference> preferences = new List<Preference> ();

		protected PreferenceGroup (Context context) : base (context) { }

		internal void AddPreference (Preference preference) => preferences.Add (preference);

		internal override Preference? FindPreference (string key)
			=> base.FindPreference (key) ?? preferences.Select (preference => preference.FindPreference (key)).FirstOrDefault (found => found != null);

		internal void AddPreferenceViews (ViewGroup list)
		{
			foreach (var preference in preferences)
				preference.AddViews (list);
		}
	}

	[Register ("androidx/preference/PreferenceScreen", DoNotGenerateAcw = true)]
	public sealed partial class PreferenceScreen : PreferenceGroup
	{
		internal PreferenceScreen (Context context) : base (context) { }
	}

	[Register ("androidx/preference/PreferenceCategory", DoNotGenerateAcw = true)]
	public partial class PreferenceCategory : PreferenceGroup
	{
		public PreferenceCategory (Context context) : base (context) { }

		/// <summary>The category's title, then its preferences.</summary>
		internal override void AddViews (ViewGroup list)
		{
			list.AddView (new TextView (Context) { Text = Title });
			AddPreferenceViews (list);
		}
	}
}
