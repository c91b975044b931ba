// Stand-in for Android.Widget.CompoundButton, CheckBox, ToggleButton and RadioButton: a button with a checked state that a tap toggles and that tells its listeners; a toggle button shows its textOn or textOff.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/CompoundButton", DoNotGenerateAcw = true)]
	public abstract class CompoundButton : Button
	{
		bool isChecked;
		IOnCheckedChangeListener? checkedChangeListener;

		protected CompoundButton (Context context) : base (context) { }

		protected CompoundButton (Context context, IAttributeSet? attrs) : base (context, attrs)
		{
			isChecked = attrs?.GetAttributeBooleanValue (XmlAttributeSet.AndroidNamespace, "checked", false) ?? false;
		}

		protected CompoundButton (Context context, IAttributeSet? attrs, int defStyleAttr) : this (context, attrs) { }
		protected CompoundButton (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) { }
		protected CompoundButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>The checked state; a change calls the listener and the CheckedChange handlers, as Android does.</summary>
		public virtual bool Checked {
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				checkedChangeListener?.OnCheckedChanged (this, value);
				CheckedChange?.Invoke (this, new CheckedChangeEventArgs (value));
			}
		}

		public virtual void Toggle () => Checked = !Checked;

		/// <summary>A tap toggles the button, then runs the click listeners.</summary>
		public override bool PerformClick ()
		{
			Toggle ();
			base.PerformClick ();
			return true;
		}

		public event EventHandler<CheckedChangeEventArgs>? CheckedChange;

		public void SetOnCheckedChangeListener (IOnCheckedChangeListener? listener) => checkedChangeListener = listener;

		[Register ("android/widget/CompoundButton$OnCheckedChangeListener", DoNotGenerateAcw = true)]
		public interface IOnCheckedChangeListener : IJavaObject
		{
			void OnCheckedChanged (CompoundButton? buttonView, bool isChecked);
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs (bool isChecked) { IsChecked = isChecked; }

			public bool IsChecked { get; }
		}
	}

	[Register ("android/widget/CheckBox", DoNotGenerateAcw = true)]
	public class CheckBox : CompoundButton
	{
		public CheckBox (Context context) : base (context) { }
		public CheckBox (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public CheckBox (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public CheckBox (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected CheckBox (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/widget/ToggleButton", DoNotGenerateAcw = true)]
	public class ToggleButton : CompoundButton
	{
		readonly string? textOn;
		readonly string? textOff;

		public ToggleButton (Context context) : base (context) { }

		/// <summary>Shows its textOn or textOff, as its state is.</summary>
		public ToggleButton (Context context, IAttributeSet? attrs) : base (context, attrs)
		{
			textOn = XmlAttributeSet.TextOf (attrs, "textOn");
			textOff = XmlAttributeSet.TextOf (attrs, "textOff");
			Text = Checked ? textOn : textOff;
		}

		public ToggleButton (Context context, IAttributeSet? attrs, int defStyleAttr) : this (context, attrs) { }
		public ToggleButton (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) { }
		protected ToggleButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public override bool Checked {
			get => base.Checked;
			set {
				base.Checked = value;
				Text = value ? textOn : textOff;
			}
		}
	}

	[Register ("android/widget/RadioButton", DoNotGenerateAcw = true)]
	public class RadioButton : CompoundButton
	{
		public RadioButton (Context context) : base (context) { }
		public RadioButton (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public RadioButton (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public RadioButton (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected RadioButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>A tap checks a radio button; it never unchecks it.</summary>
		public override void Toggle ()
		{
			if (!Checked)
				Checked = true;
		}

		/// <summary>Checking a radio button in a RadioGroup unchecks the others, as the group does on Android.</summary>
		public override bool Checked {
			get => base.Checked;
			set {
				base.Checked = value;
				if (value && Parent is RadioGroup group)
					group.OnChildChecked (this);
			}
		}
	}
}
