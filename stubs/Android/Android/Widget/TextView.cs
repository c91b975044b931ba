// Stand-in for Android.Widget.TextView: keeps its text, colour and typeface and calls its text watchers when the text is set; nothing is drawn.
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
	[Register ("android/widget/TextView", DoNotGenerateAcw = true)]
	public class TextView : View
	{
		string text = "";
		ICharSequence? textFormatted;
		readonly List<ITextWatcher> watchers = new List<ITextWatcher> ();

		public TextView (Context context) : this (context, null) { }

		public TextView (Context context, IAttributeSet? attrs) : base (context, attrs)
		{
			text = XmlAttributeSet.TextOf (attrs, "text") ?? "";
		}

		/// <summary>
		/// defStyleAttr and defStyleRes are ignored here, while Android applies those styles.
		/// </summary>
		public TextView (Context context, IAttributeSet? attrs, int defStyleAttr) : this (context, attrs) { }

		public TextView (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) { }

		protected TextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>The text; setting it calls the watchers as Android's setText does.</summary>
		public string? Text {
			get => text;
			set => SetTextAndNotify (value ?? "", null);
		}

		public ICharSequence? TextFormatted {
			get => textFormatted ?? new SpannedString (text);
			set => SetTextAndNotify (value?.ToString () ?? "", value);
		}

		public void SetText (int resid) => Text = Context.GetString (resid);

		void SetTextAndNotify (string value, ICharSequence? formatted)
		{
			var before = text;
			var current = new SpannedString (before);
			foreach (var watcher in watchers.ToArray ())
				watcher.BeforeTextChanged (current, 0, before.Length, value.Length);
			text = value;
			textFormatted = formatted;
			var after = new SpannableStringBuilder (value);
			foreach (var watcher in watchers.ToArray ())
				watcher.OnTextChanged (after, 0, before.Length, value.Length);
			TextChanged?.Invoke (this, new TextChangedEventArgs (value, 0, before.Length, value.Length));
			foreach (var watcher in watchers.ToArray ())
				watcher.AfterTextChanged (after);
		}

		public event EventHandler<TextChangedEventArgs>? TextChanged;

		public void AddTextChangedListener (ITextWatcher? watcher)
		{
			if (watcher != null)
				watchers.Add (watcher);
		}

		/// <summary>
		/// Starts black here, while Android takes the default colour from the theme.
		/// </summary>
		Color textColor = Color.Black;

		public int CurrentTextColor => textColor.ToArgb ();

		public void SetTextColor (Color color) => textColor = color;

		public Typeface? Typeface { get; set; } = Typeface.Default;

		public IMovementMethod? MovementMethod { get; set; }

		/// <summary>Public on TextView, as Java widens it there; the text itself is not frozen.</summary>
		public new virtual IParcelable? OnSaveInstanceState () => base.OnSaveInstanceState ();

		public new virtual void OnRestoreInstanceState (IParcelable? state) => base.OnRestoreInstanceState (state);
	}
}
