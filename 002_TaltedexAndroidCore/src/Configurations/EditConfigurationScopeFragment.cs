/*
 * Edits one configuration step that asks whether a setting applies to some people or to everyone,
 * with wording that depends on whether messages, calls or both are involved. OnCreateView finds
 * the instruction text and the two radio buttons. OnViewCreated then restores or defaults the
 * actions mode, which rewrites the texts through RefreshState, and only afterwards hooks both
 * buttons to raise OnIsEveryoneSelectedChange. ActionsMode must not be set before OnCreateView has
 * found the views, since RefreshState writes to them. LoadResult and FetchResult move the everyone
 * choice in and out, and the mode survives recreation through the saved-state bundle.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using static Taltedex.Android.Core.Configurations.EditConfigurationScopeFragment;

using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Configurations
{
    internal class EditConfigurationScopeFragment : EditConfigurationItemFragment
    {
        /// <summary>
        /// Raised with the current everyone state after either radio button changes, so one user
        /// choice may raise it once per button whose state flips.
        /// </summary>
        internal delegate void IsEveryoneSelectedChange(bool newValue);
        internal event IsEveryoneSelectedChange OnIsEveryoneSelectedChange;

        private ConfigurationActionsMode actionsMode;
        private TextView instructionsView;
        private RadioButton someView, everyoneView;

        protected override int ViewResourceLayout
        {
            get
            {
                return Resource.Layout.EditConfigurationScopeFragment;
            }
        }

        protected override int? BackViewResourceId
        {
            get
            {
                return Resource.Id.EditConfigurationScopeFragmentBack;
            }
        }

        protected override int DoneViewResourceId
        {
            get
            {
                return Resource.Id.EditConfigurationScopeFragmentNext;
            }
        }

        internal bool IsEveryoneSelected
        {
            get
            {
                return everyoneView.Checked;
            }
        }

        internal ConfigurationActionsMode ActionsMode
        {
            get
            {
                return actionsMode;
            }
            set
            {
                // The setter redraws the texts at once, so any change of mode is shown without a
                // separate call.
                actionsMode = value;
                RefreshState();
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Marked complete from the start, because this step has no required input.
            IsComplete = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationScopeFragmentInstructions);
            someView = view.FindViewById<RadioButton>(Resource.Id.EditConfigurationScopeFragmentSome);
            everyoneView = view.FindViewById<RadioButton>(Resource.Id.EditConfigurationScopeFragmentEveryone);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // A recreated fragment gets back its saved mode, which was stored as an int.
            if (savedInstanceState != null)
            {
                ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt("ActionsMode");
            }
            else
            {
                // With no saved state, both flags are set, so RefreshState picks the combined
                // messages-and-calls wording.
                ActionsMode= ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
            }

            // Handlers are attached only after the mode is applied, and setting the mode changes
            // only texts, not checked states.
            someView.CheckedChange += OnCheckedChange;
            everyoneView.CheckedChange += OnCheckedChange;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("ActionsMode", (int)ActionsMode);
        }

        private void OnCheckedChange(object sender, RadioButton.CheckedChangeEventArgs e)
        {
            OnIsEveryoneSelectedChange?.Invoke(IsEveryoneSelected);
        }

        private void RefreshState()
        {
            ConfigurationActionsMode actionsMode = ActionsMode;
            bool messages = actionsMode.HasFlag(ConfigurationActionsMode.Messages);
            bool calls = actionsMode.HasFlag(ConfigurationActionsMode.Calls);

            // Messages alone gives the messages-only texts and Calls alone gives the calls-only
            // texts. Both flags, or neither, fall through to the combined texts.
            if (messages && !calls)
            {
                instructionsView.SetText(Resource.String.ConfigurationScopeInstructionsMessagesOnly);
                someView.SetText(Resource.String.ConfigurationScopeSomeMessagesOnly);
                everyoneView.SetText(Resource.String.ConfigurationScopeEveryoneMessagesOnly);
            }
            else if (!messages && calls)
            {
                instructionsView.SetText(Resource.String.ConfigurationScopeInstructionsCallsOnly);
                someView.SetText(Resource.String.ConfigurationScopeSomeCallsOnly);
                everyoneView.SetText(Resource.String.ConfigurationScopeEveryoneCallsOnly);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationScopeInstructionsMessagesAndCalls);
                someView.SetText(Resource.String.ConfigurationScopeSomeMessagesAndCalls);
                everyoneView.SetText(Resource.String.ConfigurationScopeEveryoneMessagesAndCalls);
            }
        }

        internal bool FetchResult()
        {
            return IsEveryoneSelected;
        }

        /// <summary>
        /// Both buttons are set explicitly, so exactly one is checked afterwards, whatever their
        /// previous state.
        /// </summary>
        internal void LoadResult(bool result)
        {
            everyoneView.Checked = result;
            someView.Checked = !result;
        }
    }
}
