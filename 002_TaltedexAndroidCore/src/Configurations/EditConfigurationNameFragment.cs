/*
 * Edits the configuration name and validates it on every text change. A blank name shows an
 * empty-name error, and a name already used by a different configuration in the repository shows a
 * conflict error. Validation drives the error line and IsComplete, and each change raises
 * OnNameChange with the current text. There is no back button, so the base class wires only the
 * done view.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Storage;
using Java.Lang;
using System;

namespace Taltedex.Android.Core.Configurations;

internal class EditConfigurationNameFragment : EditConfigurationItemFragment, ITextWatcher
{
#region UI

        private TextView? errorView;

        private EditText? nameView;

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationNameFragment;

        /// <summary>
        /// Null tells the base class to skip finding and wiring a back view.
        /// </summary>
        protected override int? BackViewResourceId => default(int?);

        protected override int DoneViewResourceId => Resource.Id.EditConfigurationNameFragmentNext;

#endregion

#region UI 2

        public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
                View view = base.OnCreateView(inflater, container, savedInstanceState)!;

                nameView = view.FindViewById<EditText>(Resource.Id.EditConfigurationNameFragmentName);
                errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationNameFragmentError);

                return view;
        }

        public override void OnViewCreated(View view, Bundle? savedInstanceState)
        {
                base.OnViewCreated(view, savedInstanceState);

                nameView!.AddTextChangedListener(this);

                // Sets the initial error line and IsComplete for the text already in the field.
                RefreshErrorView();
        }

#endregion

#region Miscellaneous

        public void AfterTextChanged(IEditable? s)
        {
        }

        public void BeforeTextChanged(ICharSequence? s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Called for every edit, including programmatic ones such as LoadResult setting the text.
        /// </summary>
        public void OnTextChanged(ICharSequence? s, int start, int before, int count)
        {
                RefreshErrorView();

                OnNameChange?.Invoke(nameView!.Text!);
        }

        /// <summary>
        /// The repository lookup runs only for non-blank names. A match whose Id equals
        /// ConfigurationId is the configuration being edited, so it keeps its name, while with
        /// ConfigurationId null any match conflicts. Example: editing configuration 5 and typing a
        /// name owned by configuration 8 shows the conflict error and sets IsComplete false.
        /// </summary>
        private void RefreshErrorView()
        {
                string name = nameView!.Text!;

                bool errored = false;

                if (string.IsNullOrWhiteSpace(name))
                {
                        errorView!.SetText(Resource.String.ConfigurationNameEmptyError);
                        errored = true;
                }

                if (!errored)
                {
                        Storage.Configuration? existingConfiguration = Repository.GetInstance().FindConfiguration(name);

                        if (existingConfiguration != null && existingConfiguration.Id != ConfigurationId)
                        {
                                errorView!.SetText(Resource.String.ConfigurationNameConflictError);
                                errored = true;
                        }
                }

                errorView!.Visibility = errored ? ViewStates.Visible : ViewStates.Gone;

                IsComplete = !errored;
        }

        internal string FetchResult()
        {
                return nameView!.Text!;
        }

        /// <summary>
        /// Setting Text fires the text watcher, so validation, IsComplete and OnNameChange follow.
        /// </summary>
        internal void LoadResult(string result)
        {
                nameView!.Text = result;
        }

        internal delegate void NameChange(string name);

        internal event NameChange? OnNameChange;

#endregion
}
