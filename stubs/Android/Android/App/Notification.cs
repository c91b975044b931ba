// Stand-in for Android.App.Notification: what a built notification shows and does; the device lists it and taps its content intent or actions.
namespace Android.App
{
	public class Notification : Java.Lang.Object
	{
		internal Notification () { }

		public string ChannelId { get; internal set; } = "";
		public string? Title { get; internal set; }
		public string? Text { get; internal set; }
		public string? BigTitle { get; internal set; }
		public string? BigText { get; internal set; }
		public int SmallIcon { get; internal set; }
		public bool Ongoing { get; internal set; }
		public bool AutoCancel { get; internal set; }
		/// <summary>The bar of SetProgress as (max, progress, indeterminate), or null.</summary>
		public (int Max, int Progress, bool Indeterminate)? ProgressBar { get; internal set; }
		public PendingIntent? ContentIntent { get; internal set; }
		public IReadOnlyList<Action> Actions { get; internal set; } = Array.Empty<Action> ();

		public sealed class Action : Java.Lang.Object
		{
			internal Action (int icon, string? title, PendingIntent? intent)
			{
				Icon = icon;
				Title = title;
				ActionIntent = intent;
			}

			public int Icon { get; }
			public string? Title { get; }
			public PendingIntent? ActionIntent { get; }
		}

		/// <summary>One line for the device's list: channel, title, text, bar and action titles.</summary>
		public override string ToString ()
		{
			var line = $"[{ChannelId}] {Title}: {BigText ?? Text}";
			if (ProgressBar is var (max, progress, indeterminate))
				line += indeterminate ? " (in progress)" : $" ({progress}/{max})";
			if (Actions.Count != 0)
				line += " | actions: " + string.Join (", ", Actions.Select (a => a.Title));
			return line.Replace ("\n", "\\n");
		}
	}
}
