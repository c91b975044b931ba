// Stand-in for Android.Graphics.Drawables.Icon: an icon named by its drawable resource; nothing is drawn.
using Android.Content;

namespace Android.Graphics.Drawables
{
	public sealed class Icon : Java.Lang.Object
	{
		Icon (int resourceId) { ResourceId = resourceId; }

		internal int ResourceId { get; }

		public static Icon CreateWithResource (Context context, int resourceId) => new Icon (resourceId);
	}
}
