// Stand-in for the phone's screen: the toasts shown, the clipboard and the layout pass that runs global-layout listeners.
using Android.Views;

namespace Android.Host
{
	public static partial class Device
	{
		/// <summary>Every toast the app showed, oldest first.</summary>
		public static List<string> Toasts { get; } = new List<string> ();

		/// <summary>What the app last copied (ClipboardManager.PrimaryClip).</summary>
		public static global::Android.Content.ClipData? Clipboard { get; set; }

		internal static void ShowToast (string text)
		{
			Toasts.Add (text);
			Print ("toast: " + text);
		}

		/// <summary>Lays a view tree out: every view's global-layout listeners run, as after Android's layout pass.</summary>
		public static void LayOut (View root)
		{
			root.CreatedViewTreeObserver?.DispatchOnGlobalLayout ();
			if (root is ViewGroup group)
				for (var i = 0; i < group.ChildCount; i++)
					LayOut (group.GetChildAt (i)!);
		}
	}
}
