// Stand-in for Android.Content.PM.ShortcutManager and ShortcutInfo: the app's dynamic shortcuts are kept on the device, which lists and taps them.
using Android.Graphics.Drawables;

namespace Android.Content.PM
{
	public class ShortcutManager : Java.Lang.Object
	{
		internal ShortcutManager () { }

		public IList<ShortcutInfo> DynamicShortcuts => global::Android.Host.Device.Shortcuts.ToList ();

		/// <summary>Adds the shortcuts; one whose id is shown already is updated in place.</summary>
		public bool AddDynamicShortcuts (IList<ShortcutInfo> shortcutInfoList)
		{
			global::Android.Host.Device.AddShortcuts (shortcutInfoList);
			return true;
		}

		public void RemoveDynamicShortcuts (IList<string> shortcutIds) => global::Android.Host.Device.RemoveShortcuts (shortcutIds);
	}

	public class ShortcutInfo : Java.Lang.Object
	{
		ShortcutInfo (string id, string? shortLabel, Icon? icon, Intent? intent)
		{
			Id = id;
			ShortLabel = shortLabel;
			Icon = icon;
			Intent = intent;
		}

		public string Id { get; }
		public string? ShortLabel { get; }
		public Icon? Icon { get; }
		/// <summary>The activity intent a tap starts.</summary>
		public Intent? Intent { get; }

		public class Builder : Java.Lang.Object
		{
			readonly string id;
			string? shortLabel;
			Icon? icon;
			Intent? intent;

			public Builder (Context context, string id) { this.id = id; }

			public Builder SetShortLabel (string shortLabel)
			{
				this.shortLabel = shortLabel;
				return this;
			}

			public Builder SetIcon (Icon? icon)
			{
				this.icon = icon;
				return this;
			}

			public Builder SetIntent (Intent intent)
			{
				this.intent = intent;
				return this;
			}

			public ShortcutInfo Build () => new ShortcutInfo (id, shortLabel, icon, intent);
		}
	}
}
