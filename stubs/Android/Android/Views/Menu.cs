// Stand-in for Android.Views.IMenu and IMenuItem with a plain Menu holding its items: the device lists the visible items and performs one as a tap would.
using Android.Content;
using Android.Runtime;
using Android.Text;
using Java.Lang;

namespace Android.Views
{
	[Register ("android/view/Menu", DoNotGenerateAcw = true)]
	public interface IMenu : IJavaObject
	{
		IMenuItem? FindItem (int id);

		int Size ();

		IMenuItem? GetItem (int index);

		void Clear ();

		/// <summary>Performs the item with this id as a tap would: the menu's owner gets it selected.</summary>
		bool PerformIdentifierAction (int id, MenuPerformFlags flags);
	}

	[Register ("android/view/MenuItem", DoNotGenerateAcw = true)]
	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }

		ICharSequence? TitleFormatted { get; }

		bool IsVisible { get; }

		bool IsEnabled { get; }

		IMenuItem SetVisible (bool visible);

		IMenuItem SetEnabled (bool enabled);
	}

	[Flags]
	public enum MenuPerformFlags
	{
		None = 0,
		PerformNoClose = 1,
	}

	/// <summary>
	/// A menu's items in order. Its owner (an activity's options menu, an action mode, a navigation
	/// view) passes the handler that a performed item is given to, e.g. OnOptionsItemSelected.
	/// </summary>
	public sealed class Menu : Java.Lang.Object, IMenu
	{
		readonly List<MenuItem> items = new List<MenuItem> ();
		readonly Func<IMenuItem, bool>? onItemSelected;

		public Menu (Context context, Func<IMenuItem, bool>? onItemSelected)
		{
			Context = context;
			this.onItemSelected = onItemSelected;
		}

		public Context Context { get; }

		public IMenuItem Add (int itemId, string title)
		{
			var item = new MenuItem (itemId, title);
			items.Add (item);
			return item;
		}

		public IMenuItem? FindItem (int id) => items.FirstOrDefault (item => item.ItemId == id);

		public int Size () => items.Count;

		public IMenuItem? GetItem (int index) => items [index];

		public void Clear () => items.Clear ();

		public bool PerformIdentifierAction (int id, MenuPerformFlags flags)
		{
			var item = FindItem (id);
			if (item == null || !item.IsVisible || !item.IsEnabled || onItemSelected == null)
				return false;
			return onItemSelected (item);
		}

		sealed class MenuItem : Java.Lang.Object, IMenuItem
		{
			public MenuItem (int itemId, string title)
			{
				ItemId = itemId;
				TitleFormatted = new SpannedString (title);
			}

			public int ItemId { get; }

			public ICharSequence? TitleFormatted { get; }

			public bool IsVisible { get; private set; } = true;

			public bool IsEnabled { get; private set; } = true;

			public IMenuItem SetVisible (bool visible)
			{
				IsVisible = visible;
				return this;
			}

			public IMenuItem SetEnabled (bool enabled)
			{
				IsEnabled = enabled;
				return this;
			}

			public override string ToString () => TitleFormatted?.ToString () ?? "";
		}
	}
}
