// Stand-in for Android.Widget.ImageView: keeps the id of the image resource it shows; nothing is drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/ImageView", DoNotGenerateAcw = true)]
	public class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
		public ImageView (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public ImageView (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public ImageView (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected ImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>The resource id last given to <see cref="SetImageResource"/>; 0 when none.</summary>
		public int ImageResource { get; private set; }

		public virtual void SetImageResource (int resId) => ImageResource = resId;
	}
}
