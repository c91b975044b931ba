// Stand-in for Android.Content.ClipboardManager and ClipData: what the app copies is kept as the device's clipboard.
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/ClipboardManager", DoNotGenerateAcw = true)]
	public class ClipboardManager : Java.Lang.Object
	{
		internal ClipboardManager () { }

		public ClipData? PrimaryClip {
			get => global::Android.Host.Device.Clipboard;
			set => global::Android.Host.Device.Clipboard = value;
		}
	}

	[Register ("android/content/ClipData", DoNotGenerateAcw = true)]
	public class ClipData : Java.Lang.Object
	{
		ClipData (string? label, string? text)
		{
			Label = label;
			Text = text;
		}

		public string? Label { get; }

		public string? Text { get; }

		public static ClipData NewPlainText (string? label, string? text) => new ClipData (label, text);

		public override string ToString () => Text ?? "";
	}
}
