// Stand-in for Android.Widget.FrameLayout, LinearLayout, RadioGroup and ScrollView: view groups that keep their children; nothing is laid out or drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/FrameLayout", DoNotGenerateAcw = true)]
	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public FrameLayout (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public FrameLayout (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected FrameLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/widget/LinearLayout", DoNotGenerateAcw = true)]
	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public LinearLayout (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public LinearLayout (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected LinearLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	/// <summary>Keeps at most one of its radio buttons checked.</summary>
	[Register ("android/widget/RadioGroup", DoNotGenerateAcw = true)]
	public class RadioGroup : LinearLayout
	{
		public RadioGroup (Context context) : base (context) { }
		public RadioGroup (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		protected RadioGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		internal void OnChildChecked (RadioButton checkedButton)
		{
			for (var i = 0; i < ChildCount; i++)
				if (GetChildAt (i) is RadioButton other && other != checkedButton)
					other.Checked = false;
		}
	}

	[Register ("android/widget/ScrollView", DoNotGenerateAcw = true)]
	public class ScrollView : FrameLayout
	{
		/// <summary>
		/// Any number of children is accepted here. Android's ScrollView throws
		/// IllegalStateException on a second direct child.
		/// </summary>
		public ScrollView (Context context) : base (context) { }
		public ScrollView (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		protected ScrollView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
