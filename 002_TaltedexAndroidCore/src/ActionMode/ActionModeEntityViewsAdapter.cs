/*
 * Adds a selection mode to the entity list adapter. While the mode is enabled, a long click on an
 * item activates it and selects that item; after that, plain clicks toggle selection instead of
 * running the base click action. Enabling gates activation, and deactivating clears every
 * selection. Both flags go into the saved state bundle so the mode survives recreation.
 */
using System;
using Android.App;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.ActionMode
{
    abstract class ActionModeEntityViewsAdapter<E> : EntityViewsAdapter<E>
        where E : BundleableEntity, new()
    {
        /// <summary>
        /// Raised only when the active flag really flips. It fires after the new value is stored
        /// and, on deactivation, after all items were deselected.
        /// </summary>
        internal delegate void IsActionModeActiveChange(bool oldValue, bool newValue);
        internal event IsActionModeActiveChange? OnIsActionModeActiveChange;

        private bool isActionModeEnabled;
        internal bool IsActionModeEnabled
        {
            get => isActionModeEnabled;
            set
            {
                // Disabling is refused while the mode is active, so an active mode always has
                // enabled set. Enabling, or disabling an inactive adapter, is always allowed.
                if (IsActionModeActive && !value)
                    throw new InvalidOperationException("Cannot disable action mode while action mode is active.");

                isActionModeEnabled = value;
            }
        }

        private bool isActionModeActive;
        internal bool IsActionModeActive
        {
            get => isActionModeActive;
            set
            {
                if (!IsActionModeEnabled && value)
                    throw new InvalidOperationException("Cannot activate action mode while action mode is disabled.");

                var oldValue = IsActionModeActive;
                isActionModeActive = value;

                if (oldValue != IsActionModeActive)
                {
                    // Leaving the mode clears every selection, so a later activation starts from
                    // an empty selection.
                    if (!IsActionModeActive)
                        DeselectAll();

                    OnIsActionModeActiveChange?.Invoke(oldValue, IsActionModeActive);
                }
            }
        }

        internal ActionModeEntityViewsAdapter(Activity activity) : base(activity)
        {
            IsActionModeEnabled = true;
        }


        internal override Bundle OnSaveInstanceState()
        {
            Bundle bundle = base.OnSaveInstanceState();
            bundle.PutBoolean("IsActionModeEnabled", IsActionModeEnabled);
            bundle.PutBoolean("IsActionModeActive", IsActionModeActive);

            return bundle;
        }

        internal override void OnRestoreInstanceState(Bundle bundle)
        {
            base.OnRestoreInstanceState(bundle);
            // Enabled is restored before active because the active setter throws when activating
            // on a disabled adapter.
            IsActionModeEnabled = bundle.GetBoolean("IsActionModeEnabled");
            IsActionModeActive = bundle.GetBoolean("IsActionModeActive");
        }

        protected override void OnEntityViewClick(EntityView<E> view, AdapterItem<E> item)
        {
            if (!IsActionModeActive)
            {
                base.OnEntityViewClick(view, item);
                return;
            }

            int index = IndexOf(item);
            Select(index, !item.Selected);
        }

        protected override void OnEntityViewLongClick(EntityView<E> view, AdapterItem<E> item)
        {
            if (IsActionModeEnabled)
            {
                int index = IndexOf(item);

                if (!IsActionModeActive)
                {
                    IsActionModeActive = true;
                    // The long-pressed item becomes the first selection of the newly started mode;
                    // a long click while the mode is disabled does nothing.
                    Select(index, true);
                    return;
                }

                Select(index, !item.Selected);
            }
        }
    }
}
