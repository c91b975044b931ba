// Stand-in for Android.Views.View: keeps its state (id, visibility, enabled, selection, background, listeners); nothing is drawn, a click runs its listeners.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public partial class View : Java.Lang.Object
	{
		public const int NoId = -1;

		public View (Context context) { Context = context; }

		public View (Context context, IAttributeSet? attrs) : this (context)
		{
			if (attrs == null)
				return;
			var id = attrs.GetAttributeValue (XmlAttributeSet.AndroidNamespace, "id");
			if (id != null)
				Id = XmlAttributeSet.IdOf (id);
			// The fields are set, not the virtual properties, so no subclass override runs before its constructor.
			visibility = attrs.GetAttributeValue (XmlAttributeSet.AndroidNamespace, "visibility") switch {
				"gone" => ViewStates.Gone,
				"invisible" => ViewStates.Invisible,
				_ => ViewStates.Visible,
			};
			enabled = attrs.GetAttributeBooleanValue (XmlAttributeSet.AndroidNamespace, "enabled", true);
		}

		public View (Context context, IAttributeSet? attrs, int defStyleAttr) : this (context, attrs) { }

		public View (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) { }

		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { Context = global::Android.Host.Device.Application!; }

		public Context Context { get; }

		public Resources Resources => Context.Resources;

		public virtual int Id { get; set; } = NoId;

		ViewStates visibility = ViewStates.Visible;
		bool enabled = true;

		public virtual ViewStates Visibility { get => visibility; set => visibility = value; }

		public virtual bool Enabled { get => enabled; set => enabled = value; }

		public virtual bool Selected { get; set; }

		public IViewParent? Parent { get; internal set; }

		public virtual ViewGroup.LayoutParams? LayoutParameters { get; set; }

		public virtual Drawable? Foreground { get; set; }

		public virtual Drawable? Background { get; set; }

		public virtual float Elevation { get; set; }

		/// <summary>The drawable or colour resource last set as background by id; 0 when none.</summary>
		public int BackgroundResource { get; private set; }

		public virtual void SetBackgroundColor (Color color)
		{
			Background = new ColorDrawable (color);
			BackgroundResource = 0;
		}

		public virtual void SetBackgroundResource (int resid)
		{
			Background = null;
			BackgroundResource = resid;
		}

		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }

		public virtual void SetPadding (int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		ViewTreeObserver? viewTreeObserver;

		public ViewTreeObserver ViewTreeObserver => viewTreeObserver ??= new ViewTreeObserver ();

		/// <summary>The observer if anyone asked for it; the device dispatches layout to it.</summary>
		internal ViewTreeObserver? CreatedViewTreeObserver => viewTreeObserver;

		public event EventHandler? Click;

		public event EventHandler<LongClickEventArgs>? LongClick;

		/// <summary>Runs the click listeners as Android's performClick does; true when one ran.</summary>
		public virtual bool PerformClick ()
		{
			if (Click == null)
				return false;
			Click (this, EventArgs.Empty);
			return true;
		}

		/// <summary>Runs the long-click listeners; true when one handled it.</summary>
		public virtual bool PerformLongClick ()
		{
			if (LongClick == null)
				return false;
			var args = new LongClickEventArgs (true);
			LongClick (this, args);
			return args.Handled;
		}

		public View? FindViewById (int id) => FindViewTraversal (id);

		public T? FindViewById<T> (int id) where T : View => (T?) FindViewById (id);

		internal virtual View? FindViewTraversal (int id) => id == Id && id != NoId ? this : null;

		public override string ToString () => GetType ().Name + (Id != NoId ? "#" + Id : "");

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs (bool handled) { Handled = handled; }

			public bool Handled { get; set; }
		}
	}

	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	/// <summary>The parent of a view in its tree.</summary>
	public interface IViewParent : IJavaObject
	{
	}
}
