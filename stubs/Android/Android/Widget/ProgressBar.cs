// Stand-in for Android.Widget.ProgressBar: keeps its progress and whether it is indeterminate; nothing is drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/ProgressBar", DoNotGenerateAcw = true)]
	public class ProgressBar : View
	{
		public ProgressBar (Context context) : base (context) { }

		public ProgressBar (Context context, IAttributeSet? attrs) : base (context, attrs)
		{
			Indeterminate = attrs?.GetAttributeBooleanValue (XmlAttributeSet.AndroidNamespace, "indeterminate", false) ?? false;
		}

		protected ProgressBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual bool Indeterminate { get; set; }

		/// <summary>
		/// Unclamped here, while Android clamps it to the bar's range.
		/// </summary>
		public virtual int Progress { get; set; }
	}
}
