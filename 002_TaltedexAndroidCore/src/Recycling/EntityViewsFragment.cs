/*
 * Hosts a RecyclerView over an EntityViewsAdapter supplied by the subclass, and is the surface
 * other code uses to add, remove, reorder, select and synchronize entities. The adapter is created
 * in OnCreate and outlives the view: it is attached in OnViewCreated and detached in
 * OnDestroyView. Its items are saved under "adapter" in the fragment state and restored in
 * OnCreate. Operations that can change the item count compare counts before and after, switch
 * between the list and the empty-state view, and raise OnItemCountChange. Adapter clicks are
 * forwarded as OnEntityTarget.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using System;

namespace Taltedex.Android.Core.Recycling
{
    /// <summary>
    /// Fragment that presents multiple entities from a data store inside a recycler view.
    /// </summary>
    public abstract class EntityViewsFragment<E> : Fragment where E : BundleableEntity, new()
    {
        internal delegate void EntityTarget(E entity, int index);
        internal delegate void ItemCountChange(int oldCount, int newCount);
        internal delegate void EntityChange(int index);
        internal delegate void FragmentViewCreated();

        private RecyclerView recyclerView;
        private View noItemsView;
        private View createItemView;
        private EntityViewsAdapter<E> adapter;

        protected abstract int ViewResourceLayout { get; }
        protected abstract int RecyclerViewResourceId { get; }
        protected abstract int NoItemsViewResourceId { get; }
        /// <summary>
        /// A null value means the layout has no create-item view, and then no click handler is
        /// attached.
        /// </summary>
        protected virtual int? CreateItemViewResourceId => default;

        internal event EntityTarget OnEntityTarget;
        internal event ItemCountChange OnItemCountChange;
        internal event EntityChange OnEntityChange;
        internal event FragmentViewCreated OnFragmentViewCreated;

        /// <summary>
        /// This reads the adapter directly, so it is only valid after OnCreate has run.
        /// </summary>
        internal int ItemCount => adapter.ItemCount;

        internal abstract EntityViewsAdapter<E> OnCreateAdapter();

        internal abstract void AddRange(params E[] entities);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            adapter = OnCreateAdapter();
            adapter.OnEntityTargeted += OnEntityTargeted;
            // Restoring here fills the adapter before any view exists. RefreshViewsVisibility in
            // OnViewCreated then shows the list or the empty view to match the restored count.
            if (savedInstanceState != null)
                adapter.OnRestoreInstanceState(savedInstanceState.GetBundle("adapter"));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(ViewResourceLayout, container, false);

            recyclerView = view.FindViewById<RecyclerView>(RecyclerViewResourceId);

            noItemsView = view.FindViewById(NoItemsViewResourceId);

            if (CreateItemViewResourceId.HasValue)
                createItemView = view.FindViewById(CreateItemViewResourceId.Value);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            recyclerView.HasFixedSize = false;
            recyclerView.SetAdapter(adapter);

            if (createItemView != null)
                createItemView.Click += OnCreateItemViewClick;

            // This sets the initial visibility, because item changes made while there was no view
            // did not update it.
            RefreshViewsVisibility();

            OnFragmentViewCreated?.Invoke();
        }

        public override void OnDestroyView()
        {
            // Detaching the adapter and dropping the view references lets the destroyed view go,
            // while the adapter and its items stay with the fragment. Removing the click handler
            // leaves no subscription on the old view.
            recyclerView.SetAdapter(null);
            if (createItemView != null)
                createItemView.Click -= OnCreateItemViewClick;
            recyclerView = null;
            noItemsView = null;
            createItemView = null;
            base.OnDestroyView();
        }

        private void OnCreateItemViewClick(object sender, EventArgs e)
        {
            OnCreateItemViewClick();
        }

        protected virtual void OnCreateItemViewClick()
        {
        }

        private void RefreshViewsVisibility()
        {
            // Between OnDestroyView and the next OnViewCreated the views are null. List changes
            // made then update only the adapter.
            if (recyclerView == null) return;
            if (ItemCount > 0)
            {
                recyclerView.Visibility = ViewStates.Visible;
                // Invisible rather than Gone keeps both views' layout space.
                noItemsView.Visibility = ViewStates.Invisible;
            }
            else
            {
                recyclerView.Visibility = ViewStates.Invisible;
                noItemsView.Visibility = ViewStates.Visible;
            }
        }

        internal E this[int index]
        {
            get => adapter[index].Entity;
        }

        internal E[] ToArray()
        {
            int itemCount = ItemCount;
            E[] entities = new E[itemCount];
            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
            {
                entities[itemIndex] = this[itemIndex];
            }
            return entities;
        }

        internal int IndexOf(E entity)
        {
            int itemCount = ItemCount;
            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
            {
                // E is constrained to a class, so == here is reference equality. An equal but
                // different instance is not found.
                if (this[itemIndex] == entity) return itemIndex;
            }
            return -1;
        }

        internal void OrderBy<K>(Func<AdapterItem<E>, K> keySelector)
        {
            adapter.OrderBy(keySelector);
        }

        internal void Clear()
        {
            int itemCount = ItemCount;
            // Clearing an already empty list changes nothing and raises no event.
            if (itemCount != 0)
            {
                adapter.Clear();
                RefreshViewsVisibility();
                OnItemCountChange?.Invoke(itemCount, 0);
            }
        }

        protected virtual void OnEntityTargeted(E entity, int index)
        {
            OnEntityTarget?.Invoke(entity, index);
        }

        internal void AddRange(params AdapterItem<E>[] items)
        {
            int previousItemCount = ItemCount;
            adapter.AddRange(items);
            // The count-change event and the visibility refresh are skipped when nothing was
            // passed in.
            if (items.Length > 0)
            {
                int currentItemCount = ItemCount;
                RefreshViewsVisibility();
                OnItemCountChange?.Invoke(previousItemCount, currentItemCount);
            }
        }

        internal void NotifyItemChanged(int index)
        {
            adapter.NotifyItemChanged(index);
            OnEntityChange?.Invoke(index);
        }

        internal void NotifyItemChanged(E entity)
        {
            // The entity is located by reference through IndexOf.
            int index = IndexOf(entity);
            NotifyItemChanged(index);
        }

        internal void NotifyDataSetChanged()
        {
            // This only redraws the list. It neither refreshes visibility nor raises any event.
            adapter.NotifyDataSetChanged();
        }

        internal void RemoveBulk(params int[] indices)
        {
            int previousItemCount = ItemCount;
            // The adapter rewrites the indices array in place as it removes items.
            adapter.RemoveBulk(indices);
            if (indices.Length > 0)
            {
                int currentItemCount = ItemCount;
                RefreshViewsVisibility();
                OnItemCountChange?.Invoke(previousItemCount, currentItemCount);
            }
        }

        internal void Synchronize<MappingEntity>(MappingEntity mappingEntity, Func<MappingEntity, E, bool> matchMappingEntityFunction, Action<E, MappingEntity> populateEntityAction)
        {
            int oldItemCount = ItemCount;
            adapter.Synchronize(mappingEntity, matchMappingEntityFunction, populateEntityAction);
            int newItemCount = ItemCount;
            // Updating existing items leaves the count unchanged, so that path raises neither
            // OnItemCountChange nor OnEntityChange.
            if (oldItemCount != newItemCount)
            {
                RefreshViewsVisibility();
                OnItemCountChange?.Invoke(oldItemCount, newItemCount);
            }
        }

        internal void Synchronize<MappingEntity>(MappingEntity[] mappingEntities, Func<MappingEntity[], E, MappingEntity> findMappingEntityFunction, Action<E, MappingEntity> populateEntityAction)
        {
            int oldItemCount = ItemCount;
            adapter.Synchronize(mappingEntities, findMappingEntityFunction, populateEntityAction);
            int newItemCount = ItemCount;
            if (oldItemCount != newItemCount)
            {
                RefreshViewsVisibility();
                OnItemCountChange?.Invoke(oldItemCount, newItemCount);
            }
        }

        internal void Select(int index, bool select)
        {
            // Selection changes go straight to the adapter and raise no fragment events.
            adapter.Select(index, select);
        }

        internal void SelectAll()
        {
            adapter.SelectAll();
        }

        internal void DeselectAll()
        {
            adapter.DeselectAll();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // OnCreate reads this bundle back when the fragment is recreated.
            outState.PutBundle("adapter", adapter.OnSaveInstanceState());
        }
    }
}
