/*
 * Configuration step for the list of contact matches, edited in a hosted
 * EditContactMatchesFragment, which together with other inputs decides whether the configuration
 * targets anyone. Completeness combines values the host pushes in (everyone mode, actions mode,
 * and the counts of contacts and groups picked in other steps) with the hosted list's item count.
 * It fails whenever two matches conflict. Every setter, every list change and the view-creation
 * path lead to RefreshState, which rewrites the instructions, the error text and IsComplete
 * together. All four host values are written to and read back from the saved-state bundle.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.ContactMatches;

namespace Taltedex.Android.Core.Configurations
{
    internal class EditConfigurationContactMatchesFragment : EditConfigurationEntitiesFragment<EditContactMatchesFragment, ContactMatch>
    {
        /// <summary>
        /// Inputs supplied by the host, each exposed through a property whose setter triggers
        /// RefreshState; the actions mode starts with both flags set.
        /// </summary>
        private bool _isEveryoneModeEnabled;
        private ConfigurationActionsMode _actionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
        private int _fromContactsCount;
        private int _fromGroupsCount;

        private TextView instructionsView;

        private TextView errorView;

        protected override int FragmentContainerId => Resource.Id.EditConfigurationContactMatchesFragmentContainer;

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationContactMatchesFragment;

        protected override int? BackViewResourceId => Resource.Id.EditConfigurationContactMatchesFragmentBack;

        protected override int DoneViewResourceId => Resource.Id.EditConfigurationContactMatchesFragmentNext;

        /// <summary>
        /// The setters below rewrite views through RefreshState, so they need the views that
        /// OnCreateView finds.
        /// </summary>
        internal bool IsEveryoneModeEnabled
        {
            get { return _isEveryoneModeEnabled; }
            set
            {
                _isEveryoneModeEnabled = value;
                RefreshState();
            }
        }

        internal ConfigurationActionsMode ActionsMode
        {
            get { return _actionsMode; }
            set
            {
                _actionsMode = value;
                RefreshState();
            }
        }

        internal int FromContactsCount
        {
            get { return _fromContactsCount; }
            set
            {
                _fromContactsCount = value;
                RefreshState();
            }
        }

        internal int FromGroupsCount
        {
            get { return _fromGroupsCount; }
            set
            {
                _fromGroupsCount = value;
                RefreshState();
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HasOptionsMenu = true;
            // Both list events go to RefreshState, so editing, adding or removing a match
            // re-checks conflicts and emptiness.
            OnEntityChange += OnContactMatchChange;
            OnItemCountChange += OnContactMatchesCountChange;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View result = base.OnCreateView(inflater, container, savedInstanceState);

            instructionsView = result.FindViewById<TextView>(Resource.Id.EditConfigurationContactMatchesFragmentInstructions);
            errorView = result.FindViewById<TextView>(Resource.Id.EditConfigurationContactMatchesFragmentError);

            return result;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // All four values come back from the saved state, so a rotation keeps the counts
            // supplied by earlier steps. Otherwise they keep what the host set, starting at
            // defaults.
            if (savedInstanceState != null)
            {
                IsEveryoneModeEnabled = savedInstanceState.GetBoolean("IsEveryoneModeEnabled");
                ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt("ActionsMode");
                FromContactsCount = savedInstanceState.GetInt("FromContactsCount");
                FromGroupsCount = savedInstanceState.GetInt("FromGroupsCount");
            }

            // Without saved state no setter ran above, so this call computes the instructions, the
            // error and IsComplete for the current values now that the views exist.
            RefreshState();
        }

        protected override EditContactMatchesFragment OnCreateFragment()
        {
            return new EditContactMatchesFragment();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean("IsEveryoneModeEnabled", IsEveryoneModeEnabled);
            outState.PutInt("ActionsMode", (int)ActionsMode);
            outState.PutInt("FromContactsCount", FromContactsCount);
            outState.PutInt("FromGroupsCount", FromGroupsCount);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            // The Add item is shown only while the base IsEnabled is true; Android calls this
            // method each time the menu is prepared.
            menu.FindItem(Resource.Id.Add).SetVisible(IsEnabled);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.ConfigurationContactMatchesFragment, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.Add)
            {
                OnAddContactMatch();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void OnAddContactMatch()
        {
            EntitiesFragment.LaunchEditContactMatchDialog();
        }

        private void OnContactMatchesCountChange(int oldCount, int newCount)
        {
            RefreshState();
        }

        private void OnContactMatchChange(int index)
        {
            RefreshState();
        }

        /// <summary>
        /// Example: with everyone mode off, both counts at 0 and no list items, IsComplete is false
        /// and the empty error shows. One contact from an earlier step (FromContactsCount 1) makes
        /// it true unless two list items conflict. A conflict always makes the step incomplete,
        /// even in everyone mode.
        /// </summary>
        private void RefreshState()
        {
            RefreshInstructions();
            RefreshErrorView();

            bool conflict = ContactMatchesConflict();
            IsComplete = !conflict && (IsEveryoneModeEnabled || FromContactsCount != 0 || FromGroupsCount != 0 || ItemCount != 0);
        }

        /// <summary>
        /// Six texts: the actions mode picks the messages-only, calls-only or combined group
        /// (neither flag counts as combined), and everyone mode picks the text within that group.
        /// </summary>
        private void RefreshInstructions()
        {
            ConfigurationActionsMode actionsMode = ActionsMode;

            bool messages = actionsMode.HasFlag(ConfigurationActionsMode.Messages);
            bool calls = actionsMode.HasFlag(ConfigurationActionsMode.Calls);

            if (messages && !calls)
            {
                if (IsEveryoneModeEnabled)
                {
                    instructionsView.SetText(Resource.String.ConfigurationContactMatchesInstructionsEveyoneMessagesOnly);
                }
                else
                {
                    instructionsView.SetText(Resource.String.ConfigurationContactMatchesInstructionsSomeMessagesOnly);
                }
            }
            else if (!messages & calls)
            {
                if (IsEveryoneModeEnabled)
                {
                    instructionsView.SetText(Resource.String.ConfigurationContactMatchesInstructionsEveyoneCallsOnly);
                }
                else
                {
                    instructionsView.SetText(Resource.String.ConfigurationContactMatchesInstructionsSomeCallsOnly);
                }
            }
            else
            {
                if (IsEveryoneModeEnabled)
                {
                    instructionsView.SetText(Resource.String.ConfigurationContactMatchesInstructionsEveyoneMessagesAndCalls);
                }
                else
                {
                    instructionsView.SetText(Resource.String.ConfigurationContactMatchesInstructionsSomeMessagesAndCalls);
                }
            }
        }

        /// <summary>
        /// The conflict message takes priority over the empty message, so at most one shows; the
        /// view is hidden when neither applies.
        /// </summary>
        private void RefreshErrorView()
        {
            if (ContactMatchesConflict())
            {
                errorView.SetText(Resource.String.ConfigurationContactMatchesConflict);
                errorView.Visibility = ViewStates.Visible;
            }
            else if (!IsEveryoneModeEnabled && FromContactsCount == 0 && FromGroupsCount == 0 && ItemCount == 0)
            {
                ConfigurationActionsMode actionsMode = ActionsMode;

                bool messages = actionsMode.HasFlag(ConfigurationActionsMode.Messages);
                bool calls = actionsMode.HasFlag(ConfigurationActionsMode.Calls);

                if (messages && !calls)
                {
                    errorView.SetText(Resource.String.ConfigurationContactMatchesEmptyErrorMessagesOnly);
                }
                else if (!messages & calls)
                {
                    errorView.SetText(Resource.String.ConfigurationContactMatchesEmptyErrorCallsOnly);
                }
                else
                {
                    errorView.SetText(Resource.String.ConfigurationContactMatchesEmptyErrorMessagesAndCalls);
                }

                errorView.Visibility = ViewStates.Visible;
            }
            else
            {
                errorView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Compares each unordered pair once, so n items cost n(n-1)/2 checks; 4 items give 6
        /// comparisons. Two matches conflict when one's text contains the other's, ignoring case,
        /// and their Positions share at least one bit. For example, "Bob" and "bobby" with
        /// overlapping positions conflict, while the same texts with disjoint Positions do not. An
        /// empty Match is contained in every other text, so it conflicts with any item whose
        /// Positions overlap.
        /// </summary>
        private bool ContactMatchesConflict()
        {
            int count = ItemCount;

            for (int index = 0; index < count; index++)
            {
                ContactMatch thisItem = EntitiesFragment[index];

                for (int otherIndex = index + 1; otherIndex < count; otherIndex++)
                {
                    ContactMatch otherItem = EntitiesFragment[otherIndex];
                    string thisMatch = thisItem.Match.ToLowerInvariant();
                    string otherMatch = otherItem.Match.ToLowerInvariant();
                    bool contains = thisMatch.Contains(otherMatch) || otherMatch.Contains(thisMatch);
                    bool overlaps = (thisItem.Positions & otherItem.Positions) != 0;

                    if (contains && overlaps)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
