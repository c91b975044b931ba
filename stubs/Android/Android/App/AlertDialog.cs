// Stand-in for Android.App.AlertDialog and its Builder: a title, a message, a view of the app's and up to three buttons, kept as a view tree; a button runs its handler, then the dialog goes away.
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[Register ("android/app/AlertDialog", DoNotGenerateAcw = true)]
	public partial class AlertDialog : Dialog
	{
		readonly Dictionary<int, (string? Text, EventHandler<DialogClickEventArgs>? Handler)> buttonSettings = new Dictionary<int, (string?, EventHandler<DialogClickEventArgs>?)> ();
		readonly Dictionary<int, Button> buttons = new Dictionary<int, Button> ();

		protected internal AlertDialog (Context context) : base (context) { }

		internal string? Title { get; set; }

		internal string? Message { get; set; }

		internal int IconId { get; set; }

		internal View? View { get; set; }

		internal void SetButton (DialogButtonType which, string? text, EventHandler<DialogClickEventArgs>? handler) => buttonSettings [(int) which] = (text, handler);

		/// <summary>A button of the dialog; null before the dialog first shows or when it has no such button.</summary>
		public Button? GetButton (int whichButton) => buttons.TryGetValue (whichButton, out var button) ? button : null;

		internal override void OnCreateContent ()
		{
			var content = new LinearLayout (Context);
			if (Title != null)
				content.AddView (new TextView (Context) { Text = Title });
			if (Message != null)
				content.AddView (new TextView (Context) { Text = Message });
			if (View != null)
				content.AddView (View);
			foreach (var which in new [] { DialogButtonType.Neutral, DialogButtonType.Negative, DialogButtonType.Positive }) {
				if (!buttonSettings.TryGetValue ((int) which, out var setting))
					continue;
				var button = new Button (Context) { Text = setting.Text };
				button.Click += (sender, e) => {
					setting.Handler?.Invoke (this, new DialogClickEventArgs ((int) which));
					Dismiss ();
				};
				buttons [(int) which] = button;
				content.AddView (button);
			}
			ContentView = content;
		}

		[Register ("android/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder (Context context) { dialog = new AlertDialog (context); }

			public Builder SetTitle (int titleId) => SetTitle (dialog.Context.GetString (titleId));

			public Builder SetTitle (string? title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetMessage (string? message)
			{
				dialog.Message = message;
				return this;
			}

			public Builder SetIcon (int iconId)
			{
				dialog.IconId = iconId;
				return this;
			}

			public Builder SetView (View? view)
			{
				dialog.View = view;
				return this;
			}

			public Builder SetPositiveButton (int textId, EventHandler<DialogClickEventArgs>? handler) => SetPositiveButton (dialog.Context.GetString (textId), handler);

			public Builder SetPositiveButton (string? text, EventHandler<DialogClickEventArgs>? handler)
			{
				dialog.SetButton (DialogButtonType.Positive, text, handler);
				return this;
			}

			public Builder SetNegativeButton (int textId, EventHandler<DialogClickEventArgs>? handler) => SetNegativeButton (dialog.Context.GetString (textId), handler);

			public Builder SetNegativeButton (string? text, EventHandler<DialogClickEventArgs>? handler)
			{
				dialog.SetButton (DialogButtonType.Negative, text, handler);
				return this;
			}

			public Builder SetNeutralButton (int textId, EventHandler<DialogClickEventArgs>? handler)
			{
				dialog.SetButton (DialogButtonType.Neutral, dialog.Context.GetString (textId), handler);
				return this;
			}

			public AlertDialog Create () => dialog;
		}
	}
}
