/*
 * Shared base for editor sections that host a list fragment F of entities E as a child.
 * OnCreateView reuses the child found by tag in the child fragment manager, or adds a new one.
 * OnViewCreated hooks the child's count, entity and action-mode events, which this class raises
 * again as its own events. FetchResult and LoadResult move whole entity arrays out of and into the
 * child.
 */
using View = Android.Views.View;
using Bundle = Android.OS.Bundle;
using ViewGroup = Android.Views.ViewGroup;
using LayoutInflater = Android.Views.LayoutInflater;

namespace Taltedex.Android.Core.Configurations;

using ActionMode;

using Recycling;

using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

internal abstract class EditConfigurationEntitiesFragment<F, E> : EditConfigurationItemFragment where F : ActionModeFragment<E> where E : BundleableEntity, new() {
    internal delegate void ItemCountChange(int oldCount, int newCount);

    internal delegate void EntityChange(int index);

    internal delegate void ActionModeActiveChange(bool oldValue, bool newValue);

    private const string EntitiesFragmentTag = "entitiesFragment";

    protected abstract int FragmentContainerId { get; }

    /// <summary>
    /// This is null until OnCreateView runs, and ItemCount, the action-mode properties and the
    /// result methods read it directly.
    /// </summary>
    protected F EntitiesFragment { get; private set; }

    internal int ItemCount => EntitiesFragment.ItemCount;

    internal bool IsActionModeActive {
        get => EntitiesFragment.IsActionModeActive;
        set => EntitiesFragment.IsActionModeActive = value;
    }

    internal bool IsActionModeEnabled {
        get => EntitiesFragment.IsActionModeEnabled;
        set => EntitiesFragment.IsActionModeEnabled = value;
    }

    internal event ItemCountChange OnItemCountChange;

    internal event EntityChange OnEntityChange;

    internal event ActionModeActiveChange OnActionModeActiveChange;

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
        View root = base.OnCreateView(inflater, container, savedInstanceState);

        // After recreation the child fragment manager may already hold the child under this tag,
        // and reusing it avoids adding a second list. CommitNow attaches a newly added child
        // before the view is returned.
        EntitiesFragment = Core.Miscellaneous.FindFragmentByTag<F>(ChildFragmentManager, EntitiesFragmentTag);

        if (EntitiesFragment is null) {
            EntitiesFragment = OnCreateFragment();

            using (FragmentTransaction transaction = ChildFragmentManager.BeginTransaction()) {
                transaction.Add(FragmentContainerId, EntitiesFragment, EntitiesFragmentTag);
                transaction.CommitNow();
            }
        }

        return root;
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState) {
        base.OnViewCreated(view, savedInstanceState);

        // Removing the handlers first leaves one subscription each when the view is created again
        // for the same child; removing a handler that is not attached does nothing.
        EntitiesFragment.OnItemCountChange -= OnItemsCountChange;
        EntitiesFragment.OnEntityChange -= OnEntityChanged;
        EntitiesFragment.OnActionModeActiveChange -= OnEntitiesFragmentActionModeActiveChange;
        EntitiesFragment.OnItemCountChange += OnItemsCountChange;
        EntitiesFragment.OnEntityChange += OnEntityChanged;
        EntitiesFragment.OnActionModeActiveChange += OnEntitiesFragmentActionModeActiveChange;
    }

    protected abstract F OnCreateFragment();

    private void OnItemsCountChange(int oldCount, int newCount) {
        OnItemCountChange?.Invoke(oldCount, newCount);
    }

    private void OnEntityChanged(int index) {
        OnEntityChange?.Invoke(index);
    }

    /// <summary>
    /// While the child is in action mode, navigation is disabled and the activity action mode is
    /// started; navigation is enabled again when it ends.
    /// </summary>
    private void OnEntitiesFragmentActionModeActiveChange(bool oldValue, bool newValue) {
        if (newValue) {
            StartActivityActionMode();
        }

        IsNavigationEnabled = !newValue;
        OnActionModeActiveChange?.Invoke(oldValue, newValue);
    }

    internal void StartActivityActionMode() {
        EntitiesFragment.StartActivityActionMode();
    }

    internal E[] FetchResult() {
        return EntitiesFragment.ToArray();
    }

    /// <summary>
    /// Replaces the list: existing entities are cleared, then the array is added in its order.
    /// </summary>
    internal void LoadResult(E[] entities) {
        EntitiesFragment.Clear();
        EntitiesFragment.AddRange(entities);
    }
}
