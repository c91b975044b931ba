/*
 * Base for one step of the configuration editor. It inflates the layout a subclass names, finds an
 * optional back view and a required done view, and turns their clicks into OnBackClick and
 * OnDoneClick. Subclasses report validity through IsComplete, whose protected setter raises
 * OnIsCompleteChange only on a change. ConfigurationId, IsComplete and the navigation enabled
 * state are saved with the instance state and restored in OnCreate and OnViewCreated. Subclass
 * OnCreateView overrides call this one first and find their own views in the returned view.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using System;

namespace Taltedex.Android.Core.Configurations;

internal abstract class EditConfigurationItemFragment : Fragment
{
        private View? backView;

        private View? doneView;

        protected abstract int ViewResourceLayout { get; }
        protected abstract int? BackViewResourceId { get; }
        protected abstract int DoneViewResourceId { get; }

        private bool isComplete;

        /// <summary>
        /// Example: going from false to true raises (false, true); assigning true again raises
        /// nothing.
        /// </summary>
        internal bool IsComplete
        {
                get
                {
                        return isComplete;
                }
                
                private protected set
                {
                        bool isCompleteOld = IsComplete;
                        isComplete = value;

                        if (isCompleteOld != value)
                        {
                                OnIsCompleteChange?.Invoke(isCompleteOld, value);
                        }
                }
        }

        /// <summary>
        /// A missing back view counts as enabled, so the result is then the done view's state
        /// alone. The getter and setter both dereference doneView, which is found in OnCreateView.
        /// </summary>
        internal virtual bool IsNavigationEnabled
        {
                get
                {
                        bool result = backView?.Enabled ?? true;
                        result &= doneView!.Enabled;

                        return result;
                }

                set
                {
                        if (backView != null)
                        {
                                backView!.Enabled = value;
                        }

                        doneView!.Enabled = value;
                }
        }

        /// <summary>
        /// Subclasses override this; the base step reports enabled.
        /// </summary>
        internal virtual bool IsEnabled => true;

        /// <summary>
        /// Null by default. EditConfigurationNameFragment compares it with a same-named
        /// configuration's Id so a configuration can keep its own name.
        /// </summary>
        internal long? ConfigurationId
        {
                get; 
                set;
        } = null;

        public override void OnCreate(Bundle? savedInstanceState)
        {
                base.OnCreate(savedInstanceState);

                if (savedInstanceState != null)
                {
                        ConfigurationId = Core.Miscellaneous.GetNullableLong(savedInstanceState, "ConfigurationId");
                        // Restored in OnCreate, before the subclass view exists.
                        IsComplete = savedInstanceState.GetBoolean("IsComplete");
                }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
                View view = inflater.Inflate(ViewResourceLayout, container, false)!;

                if (BackViewResourceId != null)
                {
                        backView = view.FindViewById(BackViewResourceId!.Value);
                }

                doneView = view.FindViewById(DoneViewResourceId)!;

                return view;
        }

        public override void OnViewCreated(View view, Bundle? savedInstanceState)
        {
                base.OnViewCreated(view, savedInstanceState);

                if (backView != null)
                {
                        backView!.Click += OnBackViewClick;
                }

                doneView!.Click += OnDoneViewClick;

                // The key is absent when the state was saved without a done view, and nothing is
                // restored then.
                if (savedInstanceState != null && savedInstanceState.ContainsKey("IsNavigationEnabled"))
                {
                        IsNavigationEnabled = savedInstanceState.GetBoolean("IsNavigationEnabled");
                }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
                base.OnSaveInstanceState(outState);

                Core.Miscellaneous.PutNullableLong(outState, "ConfigurationId", ConfigurationId);

                outState.PutBoolean("IsComplete", IsComplete);
                // Skipped when no view was created, because the IsNavigationEnabled getter
                // dereferences doneView.
                if (doneView != null)
                {
                        outState.PutBoolean("IsNavigationEnabled", IsNavigationEnabled);
                }
        }

        private void OnDoneViewClick(object? sender, EventArgs e)
        {
                OnDoneClick?.Invoke();
        }

        private void OnBackViewClick(object? sender, EventArgs e)
        {
                OnBackClick?.Invoke();
        }

        internal delegate void BackClick();

        internal delegate void DoneClick();

        internal delegate void IsCompleteChange(bool oldValue, bool newValue);

        internal event BackClick? OnBackClick;

        internal event DoneClick? OnDoneClick;

        internal event IsCompleteChange? OnIsCompleteChange;
}
