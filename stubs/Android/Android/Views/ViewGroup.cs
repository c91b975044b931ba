// Stand-in for Android.Views.ViewGroup: a view that keeps its children in order; nothing is laid out or drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/ViewGroup", DoNotGenerateAcw = true)]
	public abstract partial class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View> ();

		protected ViewGroup (Context context) : base (context) { }
		protected ViewGroup (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		protected ViewGroup (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected ViewGroup (Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public int ChildCount => children.Count;

		public View? GetChildAt (int index) => index >= 0 && index < children.Count ? children [index] : null;

		public virtual void AddView (View? child) => AddView (child, -1);

		public virtual void AddView (View? child, int index)
		{
			// Android throws IllegalArgumentException for a null child.
			if (child == null)
				throw new ArgumentNullException (nameof (child));
			// Android throws IllegalStateException here. This stub throws
			// InvalidOperationException with the same message.
			if (child.Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (index < 0)
				children.Add (child);
			else
				children.Insert (index, child);
			child.Parent = this;
		}

		public virtual void RemoveView (View? view)
		{
			if (view != null && children.Remove (view))
				view.Parent = null;
		}

		public virtual void RemoveAllViews ()
		{
			foreach (var child in children)
				child.Parent = null;
			children.Clear ();
		}

		internal override View? FindViewTraversal (int id)
		{
			if (id == Id && id != NoId)
				return this;
			foreach (var child in children)
				if (child.FindViewTraversal (id) is View found)
					return found;
			return null;
		}

		[Register ("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		[Register ("android/view/ViewGroup$MarginLayoutParams", DoNotGenerateAcw = true)]
		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }

			public int TopMargin { get; set; }

			public int BottomMargin { get; set; }
		}
	}
}
