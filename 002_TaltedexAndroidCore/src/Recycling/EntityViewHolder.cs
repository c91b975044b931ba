/*
 * Connects one EntityView to the AdapterItem it currently shows. Bind copies the item's selection
 * and entity onto the view. The view's click and long click become events that carry both the view
 * and the item, and the adapter subscribes to them when it creates the holder.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;

namespace Taltedex.Android.Core.Recycling
{
    internal class EntityViewHolder<E> : RecyclerView.ViewHolder where E : BundleableEntity, new()
    {
        internal delegate void EntityViewClick(EntityView<E> view, AdapterItem<E> item);
        internal delegate void EntityViewLongClick(EntityView<E> view, AdapterItem<E> item);

        private EntityView<E> view;
        private AdapterItem<E> item;

        internal event EntityViewClick OnEntityViewClick;
        internal event EntityViewLongClick OnEntityViewLongClick;

        internal EntityViewHolder(EntityView<E> view) : base(view)
        {
            this.view = view;
            this.view.Click += OnViewClick;
            this.view.LongClick += OnViewLongClick;
        }

        internal void Bind(AdapterItem<E> item)
        {
            this.item = item;
            // Selected is applied before Entity, so the background is already correct when
            // OnEntityChanged runs.
            view.Selected = item.Selected;
            view.Entity = item.Entity;
        }

        internal void InvalidateViewBinding()
        {
            // This re-applies the last bound item, so it requires Bind to have been called at
            // least once.
            Bind(item);
        }

        private void OnViewClick(object sender, EventArgs e)
        {
            OnEntityViewClick?.Invoke(view, item);
        }

        private void OnViewLongClick(object sender, View.LongClickEventArgs e)
        {
            OnEntityViewLongClick?.Invoke(view, item);
        }
    }
}
