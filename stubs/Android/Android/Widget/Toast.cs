// Stand-in for Android.Widget.Toast: showing a toast records its text on the device and prints it.
using Android.Content;
using Android.Runtime;

namespace Android.Widget
{
	[Register ("android/widget/Toast", DoNotGenerateAcw = true)]
	public class Toast : Java.Lang.Object
	{
		Toast (string text, ToastLength duration)
		{
			Text = text;
			Duration = duration;
		}

		public string Text { get; }

		public ToastLength Duration { get; }

		public static Toast MakeText (Context? context, string? text, ToastLength duration) => new Toast (text ?? "", duration);

		public static Toast MakeText (Context? context, int resId, ToastLength duration) => new Toast (context!.GetString (resId), duration);

		public virtual void Show () => global::Android.Host.Device.ShowToast (Text);
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}
}
