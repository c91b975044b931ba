/*
 * Configuration step that lists break schedules in a hosted EditBreakSchedulesFragment.
 * OnCreateFragment creates that fragment, and it is placed in the container named by
 * FragmentContainerId. An options menu provides an Add action that opens the child's break
 * schedule dialog. The host sets ActionsMode to choose which of three instruction texts is shown,
 * and the mode is kept across recreation in the saved-state bundle.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.BreakSchedules;

namespace Taltedex.Android.Core.Configurations
{
    internal class EditConfigurationBreaksFragment : EditConfigurationEntitiesFragment<EditBreakSchedulesFragment, BreakSchedule>
    {
        private ConfigurationActionsMode actionsMode;

        private TextView instructionsView;

        protected override int FragmentContainerId => Resource.Id.EditConfigurationBreaksFragmentContainer;

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationBreaksFragment;

        protected override int? BackViewResourceId => Resource.Id.EditConfigurationBreaksFragmentBack;

        protected override int DoneViewResourceId => Resource.Id.EditConfigurationBreaksFragmentNext;

        /// <summary>
        /// Each assignment re-runs RefreshState, which writes to instructionsView, so the view must
        /// already have been found in OnCreateView.
        /// </summary>
        internal ConfigurationActionsMode ActionsMode
        {
            get { return actionsMode; }
            set
            {
                actionsMode = value;
                RefreshState();
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Android calls OnCreateOptionsMenu only when this flag is set, so without it the Add
            // item would never be inflated.
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View result = base.OnCreateView(inflater, container, savedInstanceState);

            instructionsView = result.FindViewById<TextView>(Resource.Id.EditConfigurationBreaksFragmentInstructions);

            return result;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Restores a saved mode on recreation. Otherwise it starts with both messages and
            // calls, the same default the other steps use.
            if (savedInstanceState != null)
            {
                ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt("ActionsMode");
            }
            else
            {
                ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("ActionsMode", (int)ActionsMode);
        }

        protected override EditBreakSchedulesFragment OnCreateFragment()
        {
            return new EditBreakSchedulesFragment();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.ConfigurationBreaksFragment, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the Add item is handled here and consumed by returning true; every other item
            // goes to the base implementation.
            if (item.ItemId == Resource.Id.Add)
            {
                OnAddSchedule();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void OnAddSchedule()
        {
            EntitiesFragment.LaunchEditBreakScheduleDialog();
        }

        /// <summary>
        /// Messages alone and Calls alone each get their own instructions; both flags, or neither,
        /// fall through to the combined text.
        /// </summary>
        private void RefreshState()
        {
            ConfigurationActionsMode actionsMode = ActionsMode;

            bool messages = actionsMode.HasFlag(ConfigurationActionsMode.Messages);
            bool calls = actionsMode.HasFlag(ConfigurationActionsMode.Calls);

            if (messages && !calls)
            {
                instructionsView.SetText(Resource.String.ConfigurationBreaksInstructionsMessagesOnly);
            }
            else if (!messages & calls)
            {
                instructionsView.SetText(Resource.String.ConfigurationBreaksInstructionsCallsOnly);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationBreaksInstructionsMessagesAndCalls);
            }
        }
    }
}
