// Stand-in for AndroidX.Preference.PreferenceFragmentCompat: a fragment showing the preferences of an XML resource as a list of rows.
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.Preference
{
	[Register ("androidx/preference/PreferenceFragmentCompat", DoNotGenerateAcw = true)]
	public abstract partial class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
	{
		PreferenceScreen? preferenceScreen;

		public abstract void OnCreatePreferences (Bundle? savedInstanceState, string? rootKey);

		public override void OnCreate (Bundle? savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			OnCreatePreferences (savedInstanceState, null);
		}

		public override View? OnCreateView (LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			var list = new LinearLayout (RequireContext ());
			preferenceScreen?.AddPreferenceViews (list);
			return list;
		}

		/// <summary>Inflates the preferences of an XML resource (res/xml); with a key, the nested screen of that key is shown.</summary>
		public void SetPreferencesFromResource (int preferencesResId, string? key)
		{
			var screen = Inflate (global::Android.Content.Res.ResourceTable.LoadXml (preferencesResId)) as PreferenceScreen
				?? throw new InvalidOperationException ("Preference XML must have a <PreferenceScreen> root");
			if (key != null)
				screen = screen.FindPreference (key) as PreferenceScreen
					?? throw new ArgumentException ($"Preference object with key {key} is not a PreferenceScreen");
			preferenceScreen = screen;
		}

		public Preference? FindPreference (string key) => preferenceScreen?.FindPreference (key);

		/// <summary>Makes the preference an XML element names (its tag, with or without the package) and its children.</summary>
		Preference Inflate (System.Xml.Linq.XElement element)
		{
			var context = RequireContext ();
			Preference preference = element.Name.LocalName.Split ('.').Last () switch {
				"PreferenceScreen" => new PreferenceScreen (context),
				"PreferenceCategory" => new PreferenceCategory (context),
				"CheckBoxPreference" => new CheckBoxPreference (context),
				"Preference" => new Preference (context),
				var tag => throw new InvalidOperationException ($"No preference class for <{tag}>"),
			};
			preference.Inflate (element);
			if (preference is PreferenceGroup group)
				foreach (var child in element.Elements ())
					group.AddPreference (Inflate (child));
			return preference;
		}
	}
}
