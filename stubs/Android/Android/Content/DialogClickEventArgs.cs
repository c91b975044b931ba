// Stand-in for Android.Content.DialogClickEventArgs and DialogButtonType: which button of a dialog was tapped.
namespace Android.Content
{
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which) { Which = which; }

		/// <summary>The button (a DialogButtonType value) or the position of the item tapped.</summary>
		public int Which { get; }
	}

	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
		Neutral = -3,
	}
}
