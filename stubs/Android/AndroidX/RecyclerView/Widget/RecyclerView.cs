// Stand-in for AndroidX.RecyclerView.Widget.RecyclerView: its adapter creates and binds a holder for every item, so each item's view is a child; nothing scrolls or is drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
	[Register ("androidx/recyclerview/widget/RecyclerView", DoNotGenerateAcw = true)]
	public class RecyclerView : ViewGroup
	{
		Adapter? adapter;
		readonly List<ViewHolder> holders = new List<ViewHolder> ();

		public RecyclerView (Context context) : base (context) { }
		public RecyclerView (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		public RecyclerView (Context context, IAttributeSet? attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected RecyclerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual bool HasFixedSize { get; set; }

		/// <summary>Shows the adapter's items: one bound holder per item, their views the children.</summary>
		public virtual void SetAdapter (Adapter? adapter)
		{
			this.adapter?.RecyclerViews.Remove (this);
			foreach (var holder in holders)
				RemoveView (holder.ItemView);
			holders.Clear ();
			this.adapter = adapter;
			if (adapter != null) {
				adapter.RecyclerViews.Add (this);
				Refresh ();
			}
		}

		/// <summary>Items were inserted at <paramref name="position"/>: new holders take their place, then all are bound.</summary>
		internal void OnItemRangeInserted (int position, int count)
		{
			for (var i = 0; i < count; i++)
				AddHolder (position + i, CreateHolder (position + i));
			Refresh ();
		}

		/// <summary>Items were removed at <paramref name="position"/>: their holders go, then all are bound.</summary>
		internal void OnItemRangeRemoved (int position, int count)
		{
			for (var i = 0; i < count && position < holders.Count; i++) {
				RemoveView (holders [position].ItemView);
				holders.RemoveAt (position);
			}
			Refresh ();
		}

		/// <summary>Brings the children in line with the adapter: a holder per item (reused by position when its view type still fits), each bound again.</summary>
		internal void Refresh ()
		{
			if (adapter == null)
				return;
			var count = adapter.ItemCount;
			while (holders.Count > count) {
				RemoveView (holders [^1].ItemView);
				holders.RemoveAt (holders.Count - 1);
			}
			for (var position = 0; position < count; position++) {
				if (position < holders.Count && holders [position].ItemViewType != adapter.GetItemViewType (position)) {
					RemoveView (holders [position].ItemView);
					holders.RemoveAt (position);
				}
				if (position >= holders.Count || holders [position].ItemViewType != adapter.GetItemViewType (position))
					AddHolder (position, CreateHolder (position));
				var holder = holders [position];
				holder.Position = position;
				adapter.OnBindViewHolder (holder, position);
			}
		}

		ViewHolder CreateHolder (int position)
		{
			var viewType = adapter!.GetItemViewType (position);
			var holder = adapter.OnCreateViewHolder (this, viewType);
			holder.ItemViewType = viewType;
			return holder;
		}

		void AddHolder (int position, ViewHolder holder)
		{
			holders.Insert (position, holder);
			AddView (holder.ItemView, position);
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$Adapter", DoNotGenerateAcw = true)]
		public abstract class Adapter : Java.Lang.Object
		{
			internal List<RecyclerView> RecyclerViews { get; } = new List<RecyclerView> ();

			public abstract int ItemCount { get; }

			public virtual int GetItemViewType (int position) => 0;

			public abstract ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType);

			public abstract void OnBindViewHolder (ViewHolder holder, int position);

			public void NotifyDataSetChanged () => Each (view => view.Refresh ());

			public void NotifyItemChanged (int position) => Each (view => view.Refresh ());

			public void NotifyItemInserted (int position) => NotifyItemRangeInserted (position, 1);

			public void NotifyItemRangeInserted (int positionStart, int itemCount) => Each (view => view.OnItemRangeInserted (positionStart, itemCount));

			public void NotifyItemRemoved (int position) => Each (view => view.OnItemRangeRemoved (position, 1));

			void Each (Action<RecyclerView> action)
			{
				foreach (var view in RecyclerViews.ToArray ())
					action (view);
			}
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder (View itemView) { ItemView = itemView ?? throw new ArgumentNullException (nameof (itemView)); }

			public View ItemView { get; }

			public int ItemViewType { get; internal set; }

			/// <summary>The adapter position this holder was last bound to.</summary>
			public int Position { get; internal set; } = -1;
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$LayoutParams", DoNotGenerateAcw = true)]
		public class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
		}
	}
}
