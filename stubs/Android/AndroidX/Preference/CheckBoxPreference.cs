// Stand-in for AndroidX.Preference.CheckBoxPreference: a preference that turns on a tap, once its change handlers have heard of it, and keeps its value in the default shared preferences under its key.
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidX.Preference
{
	[Register ("androidx/preference/CheckBoxPreference", DoNotGenerateAcw = true)]
	public partial class CheckBoxPreference : Preference
	{
		bool isChecked;
		CheckBox? checkBox;

		public CheckBoxPreference (Context context) : base (context) { }

		public bool Checked {
			get => isChecked;
			set {
				isChecked = value;
				if (checkBox != null)
					checkBox.Checked = value;
				if (Key != null) {
					using var editor = PreferenceManager.GetDefaultSharedPreferences (Context)!.Edit ()!;
					editor.PutBoolean (Key, value);
					editor.Commit ();
				}
			}
		}

		/// <summary>The value kept under the key, or the XML's defaultValue while none is kept.</summary>
		internal override void Inflate (System.Xml.Linq.XElement element)
		{
			base.Inflate (element);
			var defaultValue = Attribute (element, "defaultValue") == "true";
			isChecked = Key == null ? defaultValue : PreferenceManager.GetDefaultSharedPreferences (Context)!.GetBoolean (Key, defaultValue);
		}

		internal override void AddWidget (ViewGroup row)
		{
			checkBox = new CheckBox (Context) { Checked = isChecked };
			row.AddView (checkBox);
		}

		internal override void OnClick ()
		{
			CallChangeListener ();
			Checked = !isChecked;
		}
	}
}
