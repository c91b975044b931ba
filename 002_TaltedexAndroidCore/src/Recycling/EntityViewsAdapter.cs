/*
 * Holds the ordered list of AdapterItems behind a RecyclerView and mirrors each list change with
 * the matching Notify call. Holders come from the subclass's OnCreateViewHolder(Context), receive
 * this adapter's click handlers, and are bound by position. A click becomes OnEntityTargeted with
 * the entity and its current index. The Synchronize methods merge external data by updating
 * matched items, removing unmatched ones and appending new ones. The whole list can be saved and
 * restored as an array of item bundles.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taltedex.Android.Core.Recycling
{
    internal abstract class EntityViewsAdapter<E> : RecyclerView.Adapter where E : BundleableEntity, new()
    {
        internal delegate void EntityTargeted(E entity, int index);

        private const string ItemsKey = "items";

        private List<AdapterItem<E>> items;

        internal event EntityTargeted OnEntityTargeted;

        /// <summary>
        /// items is created in the constructor and never reassigned, so this never sees null.
        /// </summary>
        public override int ItemCount => items.Count;

        protected Activity Activity { get; private set; }

        internal EntityViewsAdapter(Activity activity)
        {
            Activity = activity;
            items = new List<AdapterItem<E>>();
        }

        internal AdapterItem<E> this[int index]
        {
            get { return items[index]; }
        }

        internal int IndexOf(AdapterItem<E> item)
        {
            return items.IndexOf(item);
        }

        internal virtual void AddRange(params AdapterItem<E>[] items)
        {
            int currentItemCount = ItemCount;
            this.items.AddRange(items);
            // The count taken before adding is the first inserted position. For example, 4
            // existing items plus 2 new ones are reported as inserted at positions 4 and 5. The
            // params argument shadows the field, which is why the field is reached through
            // this.items.
            NotifyItemRangeInserted(currentItemCount, items.Length);
        }

        internal virtual void Insert(int index, AdapterItem<E> item)
        {
            items.Insert(index, item);
            NotifyItemInserted(index);
        }

        internal void Clear()
        {
            items.Clear();
            NotifyDataSetChanged();
        }

        internal void Remove(AdapterItem<E> item)
        {
            int itemIndex = items.IndexOf(item);
            // An item not in the list is ignored.
            if (itemIndex != -1) RemoveAt(itemIndex);
        }

        internal void RemoveBulk(params int[] indices)
        {
            //This is needed to avoid wrong result for bulk remove of non consecutive entries
            int indicesCount = indices.Length;
            // Each removal shifts every later item down by one, so pending indices above the
            // removed one are decremented. For {1, 3}, removing 1 turns 3 into 2, which still
            // points at the originally intended item. The caller's array is changed in place. A
            // repeated index is not adjusted and removes whichever item moved into that position.
            for (int i = 0; i < indicesCount; i++)
            {
                int removedIndex = indices[i];
                RemoveAt(removedIndex);
                for (int j = i + 1; j < indicesCount; j++)
                {
                    int index = indices[j];
                    if (index > removedIndex)
                    {
                        indices[j] = index - 1;
                    }
                }
            }
        }

        internal void RemoveAt(int index)
        {
            items.RemoveAt(index);
            NotifyItemRemoved(index);
        }

        internal void OrderBy<K>(Func<AdapterItem<E>, K> keySelector)
        {
            // The sorted snapshot is taken before Clear because Clear empties the list the query
            // reads. LINQ OrderBy is stable, so items with equal keys keep their relative order.
            // Clear already notifies once, and the list is notified again after it is refilled.
            AdapterItem<E>[] sortedItems = items.OrderBy(keySelector).ToArray();
            Clear();
            items.AddRange(sortedItems);
            NotifyDataSetChanged();
        }

        internal void OrderByDesc<K>(Func<AdapterItem<E>, K> keySelector)
        {
            AdapterItem<E>[] sortedItems = items.OrderByDescending(keySelector).ToArray();
            Clear();
            items.AddRange(sortedItems);
            NotifyDataSetChanged();
        }

        internal void SelectAll()
        {
            int itemCount = ItemCount;
            // All flags are set first and then a single full refresh is sent, instead of one
            // change notice per item.
            for (int i = 0; i < itemCount; i++)
            {
                this[i].Selected = true;
            }
            NotifyDataSetChanged();
        }

        internal void DeselectAll()
        {
            int itemCount = ItemCount;
            for (int i = 0; i < itemCount; i++)
            {
                this[i].Selected = false;
            }
            NotifyDataSetChanged();
        }

        internal void Select(int index, bool select)
        {
            items[index].Selected = select;
            NotifyItemChanged(index);
        }

        /// <summary>
        /// The first item whose entity matches is updated in place, and the method stops there. If
        /// nothing matches, a blank item is populated from the mapping entity and appended. At most
        /// one item is touched per call.
        /// </summary>
        internal void Synchronize<MappingEntity>(MappingEntity mappingEntity, Func<MappingEntity, E, bool> matchMappingEntityFunction, Action<E, MappingEntity> populateEntityAction)
        {
            int itemCount = ItemCount;
            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
            {
                E entity = this[itemIndex].Entity;
                if (matchMappingEntityFunction(mappingEntity, entity))
                {
                    populateEntityAction(entity, mappingEntity);
                    NotifyItemChanged(itemIndex);
                    return;
                }
            }
            AdapterItem<E> item = new();
            populateEntityAction(item.Entity, mappingEntity);
            AddRange(item);
        }

        /// <summary>
        /// For each existing item, the find function returns its mapping entity or null. Items with
        /// null are marked for removal. Matched items are updated, and their mapping entity is
        /// struck from the pending list. Unmatched items are then removed and leftover mapping
        /// entities are appended. For example, items [A, B, C] with mappings [b, c, d] update B and
        /// C, remove A and append D, giving [B, C, D].
        /// </summary>
        internal void Synchronize<MappingEntity>(MappingEntity[] mappingEntities, Func<MappingEntity[], E, MappingEntity> findMappingEntityFunction, Action<E, MappingEntity> populateEntityAction)
        {
            List<int> untouchedItemIndices = new();
            List<MappingEntity> untouchedMappingEntities = new(mappingEntities);
            int itemCount = ItemCount;
            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
            {
                E entity = this[itemIndex].Entity;
                MappingEntity mappingEntity = findMappingEntityFunction(mappingEntities, entity);
                if (mappingEntity == null)
                {
                    untouchedItemIndices.Add(itemIndex);
                }
                else
                {
                    untouchedMappingEntities.Remove(mappingEntity);
                    populateEntityAction(entity, mappingEntity);
                    NotifyItemChanged(itemIndex);
                }
            }
            // The indices were collected in ascending order before any removal, and RemoveBulk
            // shifts them as it goes. Removal happens after all change notices, so those notices
            // used pre-removal positions.
            RemoveBulk(untouchedItemIndices.ToArray());
            int untouchedMappingEntityCount = untouchedMappingEntities.Count;
            AdapterItem<E>[] untouchedItems = new AdapterItem<E>[untouchedMappingEntityCount];
            for (int untouchedMappingEntityIndex = 0; untouchedMappingEntityIndex < untouchedMappingEntityCount; untouchedMappingEntityIndex++)
            {
                MappingEntity untouchedMappingEntity = untouchedMappingEntities[untouchedMappingEntityIndex];
                AdapterItem<E> item = new();
                populateEntityAction(item.Entity, untouchedMappingEntity);
                untouchedItems[untouchedMappingEntityIndex] = item;
            }
            AddRange(untouchedItems);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            AdapterItem<E> item = items[position];
            ((EntityViewHolder<E>)holder).Bind(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is ignored, so the adapter has a single kind of holder.
            EntityViewHolder<E> viewHolder = OnCreateViewHolder(Activity);
            viewHolder.OnEntityViewClick += OnEntityViewClick;
            viewHolder.OnEntityViewLongClick += OnEntityViewLongClick;
            return viewHolder;
        }

        internal virtual Bundle OnSaveInstanceState()
        {
            Bundle bundle = new();
            int itemCount = ItemCount;
            Bundle[] itemBundles = new Bundle[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                Bundle itemBundle = this[i].ToBundle();
                itemBundles[i] = itemBundle;
            }
            // Items are stored under ItemsKey in list order, and OnRestoreInstanceState reads them
            // back from there.
            bundle.PutParcelableArray(ItemsKey, itemBundles);
            return bundle;
        }

        internal virtual void OnRestoreInstanceState(Bundle bundle)
        {
            IParcelable[] itemBundles = bundle.GetParcelableArray(ItemsKey);
            int itemCount = itemBundles.Length;
            AdapterItem<E>[] items = new AdapterItem<E>[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                Bundle itemBundle = (Bundle)itemBundles[i];
                AdapterItem<E> item = new();
                item.FromBundle(itemBundle);
                items[i] = item;
            }
            // Restored items are appended to the current list. The fragment calls this right after
            // creating a fresh adapter, so the list is empty at that point.
            AddRange(items);
        }

        protected abstract EntityViewHolder<E> OnCreateViewHolder(Context context);

        protected virtual void OnEntityViewClick(EntityView<E> view, AdapterItem<E> item)
        {
            // The index is looked up at click time, so it reflects moves and removals since
            // binding. It is -1 when the item is no longer in the list.
            int itemIndex = items.IndexOf(item);
            E entity = item.Entity;
            OnEntityTargeted?.Invoke(entity, itemIndex);
        }

        /// <summary>
        /// Long clicks do nothing by default. Subclasses can override this.
        /// </summary>
        protected virtual void OnEntityViewLongClick(EntityView<E> view, AdapterItem<E> item)
        {
        }
    }
}
