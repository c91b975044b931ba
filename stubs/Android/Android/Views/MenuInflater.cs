// Stand-in for Android.Views.MenuInflater: adds the items of the app's res/menu XML to a menu.
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/MenuInflater", DoNotGenerateAcw = true)]
	public class MenuInflater : Java.Lang.Object
	{
		public MenuInflater (Context context) { Context = context; }

		public Context Context { get; }

		/// <summary>Adds each &lt;item&gt; (also those inside a &lt;group&gt;) with its id, title, visibility and enabled state.</summary>
		public virtual void Inflate (int menuRes, IMenu? menu)
		{
			var target = menu as Menu ?? throw new ArgumentException ("Only a stand-in Menu can be inflated into.", nameof (menu));
			foreach (var element in ResourceTable.LoadXml (menuRes).Descendants ().Where (e => e.Name.LocalName == "item")) {
				var attrs = new XmlAttributeSet (element);
				var id = attrs.GetAttributeValue (XmlAttributeSet.AndroidNamespace, "id");
				var visible = attrs.GetAttributeBooleanValue (XmlAttributeSet.AndroidNamespace, "visible", true);
				var enabled = attrs.GetAttributeBooleanValue (XmlAttributeSet.AndroidNamespace, "enabled", true);
				target.Add (id == null ? 0 : XmlAttributeSet.IdOf (id), XmlAttributeSet.TextOf (attrs, "title") ?? "")
					.SetVisible (visible)
					.SetEnabled (enabled);
			}
		}
	}
}
