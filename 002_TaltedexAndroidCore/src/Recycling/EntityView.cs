/*
 * Base frame layout that displays one entity. Subclasses render it in OnEntityChanged, which runs
 * on every Entity assignment, and the Selected override swaps the background colour. The nested
 * InstanceState keeps the entity across view state saves by writing its bundle after the base
 * state and reading it back in the same order. Restoring assigns Entity, so OnEntityChanged runs
 * again with the restored value before the base state is applied.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Taltedex.Android.Core.Recycling
{
    /// <summary>
    /// FrameLayout that displayes the contents of an entity.
    /// </summary>
    public abstract class EntityView<E> : FrameLayout where E : BundleableEntity, new()
    {
        private class InstanceState : BaseSavedState
        {
            internal E Entity { get; set; }

            public InstanceState(IParcelable superState) : base(superState)
            {
            }

            public InstanceState(Parcel source) : base(source)
            {
                Bundle entityBundle = source.ReadBundle();
                // The writer emits a bundle only for a non-null entity. When no bundle comes back,
                // Entity stays null.
                if (entityBundle != null)
                {
                    E entity = new();
                    entity.FromBundle(entityBundle);
                    Entity = entity;
                }
            }

            public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
            {
                base.WriteToParcel(dest, flags);
                if (Entity != null)
                {
                    Bundle entityBundle = Entity.ToBundle();
                    dest.WriteBundle(entityBundle);
                }
            }
        }

        private E entity;

        internal E Entity
        {
            get { return entity; }
            set
            {
                entity = value;
                // This fires on every assignment, including null and re-assigning the same
                // instance, so subclasses must handle both cases.
                OnEntityChanged(value);
            }
        }

        public override bool Selected
        {
            get => base.Selected;
            set
            {
                base.Selected = value;
                // The getter returns the base value that was just set, so the colour matches the
                // new state.
                SetBackgroundResource(Selected ? Resource.Color.SelectedViewBackground : Resource.Color.UnselectedViewBackground);
            }
        }

        internal EntityView(Context context) : base(context)
        {
            Initialize();
        }

        internal EntityView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        internal EntityView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        internal abstract void OnEntityChanged(E entity);

        private void Initialize()
        {
            // Every constructor calls this, so views created from code or from XML all get the
            // ripple foreground.
            Foreground = Miscellaneous.GetRippleForegroundDrawable(Context);
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            // The cast assumes the state was produced by OnSaveInstanceState below.
            InstanceState instanceState = (InstanceState)state;
            // Entity is assigned before the base state is restored. The assignment runs
            // OnEntityChanged with the saved entity.
            Entity = instanceState.Entity;
            base.OnRestoreInstanceState(instanceState.SuperState);
        }

        protected override IParcelable OnSaveInstanceState()
        {
            IParcelable savedState = base.OnSaveInstanceState();
            return new InstanceState(savedState) { Entity = Entity };
        }
    }
}
