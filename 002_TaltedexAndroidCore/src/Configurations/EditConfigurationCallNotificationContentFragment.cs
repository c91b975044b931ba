/*
 * Configuration step for the text of the call notification, which is required only when
 * ActionsMode includes Calls. The fragment watches its own EditText as an ITextWatcher: after each
 * edit it recomputes IsComplete and raises OnContentChange with the new text. Changes of
 * IsComplete, reported through the base OnIsCompleteChange event, show or hide the error view.
 * When calls are off, the input is hidden and the text is no longer required.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using static Taltedex.Android.Core.Storage.Configuration;

namespace Taltedex.Android.Core.Configurations
{
    internal class EditConfigurationCallNotificationContentFragment : EditConfigurationItemFragment, ITextWatcher
    {
        private TextView instructionsView;

        private TextView errorView;

        private View containerView;

        private EditText contentView;

        private ConfigurationActionsMode actionsMode;

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationCallNotificationContentFragment;

        protected override int? BackViewResourceId => Resource.Id.EditConfigurationCallNotificationContentFragmentBack;

        protected override int DoneViewResourceId => Resource.Id.EditConfigurationCallNotificationContentFragmentNext;

        internal delegate void ContentChange(string content);

        internal event ContentChange OnContentChange;

        internal ConfigurationActionsMode ActionsMode
        {
            get { return actionsMode; }
            set
            {
                actionsMode = value;
                RefreshState();
            }
        }

        /// <summary>
        /// Tied to the Calls flag, so a messages-only configuration skips this content entirely.
        /// </summary>
        internal override bool IsEnabled => ActionsMode.HasFlag(ConfigurationActionsMode.Calls);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Subscribed before any view exists, so the error view follows every later change of
            // completeness, whichever path caused it.
            OnIsCompleteChange += OnContentIsCompleteChange;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View result = base.OnCreateView(inflater, container, savedInstanceState);

            instructionsView = result.FindViewById<TextView>(Resource.Id.EditConfigurationCallNotificationContentFragmentInstructions);
            errorView = result.FindViewById<TextView>(Resource.Id.EditConfigurationCallNotificationContentFragmentError);
            containerView = result.FindViewById<View>(Resource.Id.EditConfigurationCallNotificationContentFragmentContainer);
            contentView = result.FindViewById<EditText>(Resource.Id.EditConfigurationCallNotificationContentFragmentContent);

            return result;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            if (savedInstanceState != null)
            {
                ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt("ActionsMode");
            }
            else
            {
                ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
            }

            // Registers this fragment as the watcher. Only AfterTextChanged does work; the other
            // two callbacks are required by ITextWatcher and are left empty.
            contentView.AddTextChangedListener(this);

            RefreshErrorViewVisibility();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("ActionsMode", (int)ActionsMode);
        }

        /// <summary>
        /// Completeness is updated before listeners hear the new text, so a handler that reads
        /// IsComplete sees the current state.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            RefreshIsComplete();
            OnContentChange?.Invoke(contentView.Text);
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
        }

        private void OnContentIsCompleteChange(bool oldValue, bool newValue)
        {
            RefreshErrorViewVisibility();
        }

        private void RefreshState()
        {
            // When calls are off, the input container is Gone and the disabled instructions are
            // shown. RefreshIsComplete then counts the step as complete whatever the text holds.
            if (IsEnabled)
            {
                instructionsView.SetText(Resource.String.ConfigurationCallNotificationContentEnabledInstructions);
                containerView.Visibility = ViewStates.Visible;
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationCallNotificationContentDisabledInstructions);
                containerView.Visibility = ViewStates.Gone;
            }

            RefreshIsComplete();
            RefreshErrorViewVisibility();
        }

        private void RefreshErrorViewVisibility()
        {
            bool visible = !IsComplete;
            errorView.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Complete when the step is disabled or the text has at least one non-whitespace
        /// character. For example, "  " with calls on is incomplete, while any text, even empty,
        /// with calls off is complete.
        /// </summary>
        private void RefreshIsComplete()
        {
            string content = contentView.Text;
            IsComplete = !IsEnabled || !string.IsNullOrWhiteSpace(content);
        }

        internal string FetchResult()
        {
            return contentView.Text;
        }

        /// <summary>
        /// Recomputes completeness from the loaded text: an empty or blank value with calls on
        /// leaves the step incomplete.
        /// </summary>
        internal void LoadResult(string result)
        {
            contentView.Text = result;
            RefreshIsComplete();
        }
    }
}
