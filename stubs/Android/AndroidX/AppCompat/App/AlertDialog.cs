// Stand-in for AndroidX.AppCompat.App.AlertDialog and its Builder: the framework alert dialog's stand-in under AppCompat's name.
using Android.Content;
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/AlertDialog", DoNotGenerateAcw = true)]
	public partial class AlertDialog : global::Android.App.AlertDialog
	{
		protected internal AlertDialog (Context context) : base (context) { }

		[Register ("androidx/appcompat/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder (Context context) { dialog = new AlertDialog (context); }

			public Builder SetTitle (int titleId)
			{
				dialog.Title = dialog.Context.GetString (titleId);
				return this;
			}

			public Builder SetView (global::Android.Views.View? view)
			{
				dialog.View = view;
				return this;
			}

			public Builder SetPositiveButton (int textId, EventHandler<DialogClickEventArgs>? handler)
			{
				dialog.SetButton (DialogButtonType.Positive, dialog.Context.GetString (textId), handler);
				return this;
			}

			/// <summary>
			/// Every call returns one shared dialog. AppCompat builds a new one each time.
			/// </summary>
			public AlertDialog Create () => dialog;
		}
	}
}
