// Stand-in for AndroidX.Preference.Preference: one item of a settings screen (key, title, summary, enabled, visible), shown as a row of views; tapping the row raises PreferenceClick.
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidX.Preference
{
	[Register ("androidx/preference/Preference", DoNotGenerateAcw = true)]
	public partial class Preference : Java.Lang.Object
	{
		string? summary;
		bool enabled = true, visible = true;
		LinearLayout? row;
		TextView? summaryView;

		/// <summary>The preference each settings row on show stands for, so the device can name a row by its key.</summary>
		static readonly ConditionalWeakTable<View, Preference> rows = new ConditionalWeakTable<View, Preference> ();

		internal static Preference? OfRow (View view) => rows.TryGetValue (view, out var preference) ? preference : null;

		public Preference (Context context) { Context = context; }

		internal Context Context { get; }

		public string? Key { get; internal set; }

		public string? Title { get; internal set; }

		public string? Summary {
			get => summary;
			set {
				summary = value;
				if (summaryView != null)
					summaryView.Text = value;
			}
		}

		public void SetSummary (int summaryResId) => Summary = Context.GetString (summaryResId);

		public bool Enabled {
			get => enabled;
			set {
				enabled = value;
				if (row != null)
					SetEnabledStateOnViews (row, value);
			}
		}

		public bool Visible {
			get => visible;
			set {
				visible = value;
				if (row != null)
					row.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public event EventHandler<PreferenceClickEventArgs>? PreferenceClick;

		public event EventHandler<PreferenceChangeEventArgs>? PreferenceChange;

		/// <summary>Reads the attributes of the preference's XML element (its values through the resource table).</summary>
		internal virtual void Inflate (System.Xml.Linq.XElement element)
		{
			Key = Attribute (element, "key");
			Title = Attribute (element, "title");
			summary = Attribute (element, "summary");
			enabled = Attribute (element, "enabled") != "false";
			visible = Attribute (element, "isPreferenceVisible") != "false";
		}

		internal static string? Attribute (System.Xml.Linq.XElement element, string name)
			=> global::Android.Content.Res.ResourceTable.ResolveText (element.Attributes ().FirstOrDefault (attribute => attribute.Name.LocalName == name)?.Value);

		/// <summary>The row the settings list shows: the title, the summary and what a subclass adds.</summary>
		internal virtual void AddViews (ViewGroup list)
		{
			row = new LinearLayout (Context);
			row.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
			var titleView = new TextView (Context) { Text = Title };
			row.AddView (titleView);
			summaryView = new TextView (Context) { Text = summary };
			row.AddView (summaryView);
			AddWidget (row);
			// A tap on the title or the summary lands on the row, as on Android's preference list.
			EventHandler tap = (sender, e) => PerformClick ();
			row.Click += tap;
			titleView.Click += tap;
			summaryView.Click += tap;
			SetEnabledStateOnViews (row, enabled);
			rows.AddOrUpdate (row, this);
			list.AddView (row);
		}

		/// <summary>The row and everything in it show the preference's enabled state.</summary>
		static void SetEnabledStateOnViews (View view, bool enabled)
		{
			view.Enabled = enabled;
			if (view is ViewGroup group)
				for (var i = 0; i < group.ChildCount; i++)
					SetEnabledStateOnViews (group.GetChildAt (i)!, enabled);
		}

		internal virtual void AddWidget (ViewGroup row) { }

		/// <summary>A tap on the preference: its own action (a checkbox turns), then the click handlers.</summary>
		internal void PerformClick ()
		{
			if (!enabled)
				return;
			OnClick ();
			PreferenceClick?.Invoke (this, new PreferenceClickEventArgs ());
		}

		internal virtual void OnClick () { }

		/// <summary>Asks the change handlers before a new value is kept, as Android does.</summary>
		internal void CallChangeListener () => PreferenceChange?.Invoke (this, new PreferenceChangeEventArgs ());

		internal virtual Preference? FindPreference (string key) => Key == key ? this : null;

		public class PreferenceClickEventArgs : EventArgs { }

		public class PreferenceChangeEventArgs : EventArgs { }
	}
}
