// Stand-in for Android.Widget.Button, EditText and ImageButton: a TextView or ImageView that is tapped or typed into; nothing is drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/Button", DoNotGenerateAcw = true)]
	public class Button : TextView
	{
		public Button (Context context) : base (context) { }
		public Button (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public Button (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public Button (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected Button (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/widget/EditText", DoNotGenerateAcw = true)]
	public class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
		public EditText (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public EditText (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public EditText (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected EditText (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/widget/ImageButton", DoNotGenerateAcw = true)]
	public class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context) { }
		public ImageButton (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public ImageButton (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public ImageButton (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected ImageButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
