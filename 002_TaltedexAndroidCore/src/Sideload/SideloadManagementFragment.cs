/*
 * Runs the screen that checks for a sideloaded update, downloads it and starts its installation.
 * It does this by watching WorkManager work-info LiveData and mapping each work state onto one of
 * six screen states. Two observer classes read the last WorkInfo of each emitted list and call the
 * fragment's On* handlers. Those handlers call Set*State methods, which store the state and
 * manifest and then redraw every view through RefreshStateViews. The order is fixed: OnCreate
 * fetches the LiveData, OnCreateView binds the views, and OnViewCreated wires the buttons and
 * restores any saved state. Only after that can CheckDownloadAvailable, Download, Downloading or
 * Install drive the flow.
 */
using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.Work;
using Taltedex.Android.Core.Notifications;
using System;
using System.Collections;
using System.Linq;
using System.Text.Json.Nodes;

namespace Taltedex.Android.Core.Sideload
{
    public class SideloadManagementFragment : Fragment
    {
        /// <summary>
        /// Error is always paired with erroredState, which records the step that failed so that
        /// retry can restart that same step.
        /// </summary>
        private enum State
        {
            CheckingDownloadAvailable,
            DownloadUnavailable,
            DownloadAvailable,
            Downloading,
            InstallReady,
            Error
        }

        /// <summary>
        /// Maps the check worker's WorkInfo list onto fragment calls. It holds a strong reference
        /// to the fragment for as long as it stays registered.
        /// </summary>
        private class CheckDownloadAvailableObserver : Java.Lang.Object, IObserver
        {
            private SideloadManagementFragment host;

            internal CheckDownloadAvailableObserver(SideloadManagementFragment host)
            {
                this.host = host;
            }

            public void OnChanged(Java.Lang.Object? eventObject)
            {
                // An empty list is ignored, and otherwise only the last entry is read. The cast
                // assumes LiveData always delivers a list.
                IList list = (IList)eventObject;
                int size = list.Count;
                if (size != 0)
                {
                    WorkInfo workInfo = (WorkInfo)list[size - 1];
                    WorkInfo.State state = workInfo.GetState();

                    // Queued, Processing
                    if (state == WorkInfo.State.Enqueued ||
                        state == WorkInfo.State.Running)
                    {
                        // Both Enqueued and Running show the same indeterminate checking screen,
                        // because the check reports no progress.
                        host.SetCheckingDownloadAvailableState();
                        return;
                    }

                    // Cancelled
                    if (state == WorkInfo.State.Cancelled)
                    {
                        // A cancelled check closes the whole activity rather than showing an
                        // error.
                        host.OnCancelled();
                        return;
                    }

                    // Failed
                    if (state == WorkInfo.State.Failed)
                    {
                        host.OnCheckDownloadAvailableError();
                        return;
                    }

                    // Completed
                    if (state == WorkInfo.State.Succeeded)
                    {
                        (bool isDownloadAvailable, long localVersionNumber, SideloadManifest manifest) = CheckDownloadAvailableWorker.FromData(workInfo.OutputData);
                        // The worker's output data is unpacked into the availability flag, the
                        // installed version number and the fetched manifest.
                        host.OnCheckDownloadAvailableResult(isDownloadAvailable, localVersionNumber, manifest);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the check observer, this one treats Enqueued and Running separately, because only
        /// a running download carries progress data.
        /// </summary>
        private class DownloadObserver : Java.Lang.Object, IObserver
        {
            private SideloadManagementFragment host;

            internal DownloadObserver(SideloadManagementFragment host)
            {
                this.host = host;
            }

            public void OnChanged(Java.Lang.Object? eventObject)
            {
                IList list = (IList)eventObject;
                int size = list.Count;
                if (size != 0)
                {
                    WorkInfo workInfo = (WorkInfo)list[size - 1];
                    WorkInfo.State state = workInfo.GetState();

                    // Queued
                    if (state == WorkInfo.State.Enqueued)
                    {
                        // No manifest is known while the work is queued, so the downloading state
                        // is set with a null manifest and shows the generic label.
                        host.SetDownloadingState();
                        return;
                    }

                    // Processing
                    if (state == WorkInfo.State.Running)
                    {
                        (SideloadManifest manifest, int progress) = DownloadWorker.FromData(workInfo.Progress);
                        // Each progress update carries the manifest and a progress value. Every
                        // update rewrites the state and views, and then moves the bar.
                        host.OnDownloadProgress(manifest, progress);
                        return;
                    }

                    // Cancelled
                    if (state == WorkInfo.State.Cancelled)
                    {
                        host.OnCancelled();
                        return;
                    }

                    // Failed
                    if (state == WorkInfo.State.Failed)
                    {
                        host.OnDownloadError();
                        return;
                    }

                    // Completed
                    if (state == WorkInfo.State.Succeeded)
                    {
                        (SideloadManifest manifest, _) = DownloadWorker.FromData(workInfo.OutputData);
                        // The final output uses the same FromData layout as progress data, and its
                        // progress part is discarded.
                        host.OnDownloadSuccess(manifest);
                        return;
                    }
                }
            }
        }

        private TextView informationTextView;
        private TextView errorTextView;
        private ProgressBar progressBar;
        private TextView notesTextView;
        private Button cancelButton;
        private Button retryButton;
        private Button downloadButton;
        private Button installButton;
        /// <summary>
        /// Defaults to CheckingDownloadAvailable (enum value 0) until a handler or
        /// RestoreInstanceState sets it.
        /// </summary>
        private State state;
        /// <summary>
        /// Read only by OnRetryButtonClick, to choose which step to rerun.
        /// </summary>
        private State erroredState;
        /// <summary>
        /// Set only when the check reports no download available. It is compared with the
        /// manifest's version number to decide whether notes are shown.
        /// </summary>
        private long localVersionNumber;
        /// <summary>
        /// Can be null in the Downloading state until the first progress report arrives. The
        /// refresh methods for the other states dereference it.
        /// </summary>
        private SideloadManifest manifest;
        private LiveData checkDownloadAvailableLiveData;
        private LiveData downloadLiveData;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Both LiveData objects are fetched once per fragment instance. The Observe helpers
            // test HasObservers on these same objects so that they never attach a second observer.
            checkDownloadAvailableLiveData = CheckDownloadAvailableWorker.GetExpeditedWorkInfosLiveData(Context);
            downloadLiveData = DownloadWorker.GetWorkInfosLiveData(Context);
        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            // attachToRoot is false, so the fragment manager attaches the view itself.
            View view = inflater.Inflate(Resource.Layout.SideloadManagementFragment, container, false);

            informationTextView = view.FindViewById<TextView>(Resource.Id.SideloadManagementFragmentInformation);
            errorTextView = view.FindViewById<TextView>(Resource.Id.SideloadManagementFragmentError);
            progressBar = view.FindViewById<ProgressBar>(Resource.Id.SideloadManagementFragmentProgress);
            notesTextView = view.FindViewById<TextView>(Resource.Id.SideloadManagementFragmentNotes);
            cancelButton = view.FindViewById<Button>(Resource.Id.SideloadManagementFragmentCancel);
            retryButton = view.FindViewById<Button>(Resource.Id.SideloadManagementFragmentRetry);
            downloadButton = view.FindViewById<Button>(Resource.Id.SideloadManagementFragmentDownload);
            installButton = view.FindViewById<Button>(Resource.Id.SideloadManagementFragmentInstall);
            return view;
        }

        public override void OnViewCreated(View view, Bundle? savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Handlers are attached only here, after OnCreateView has bound the button fields.
            cancelButton.Click += OnCancelButtonClick;
            retryButton.Click += OnRetryButtonClick;
            downloadButton.Click += OnDownloadButtonClick;
            installButton.Click += OnInstallButtonClick;

            // On first creation nothing is refreshed here, and the views keep their layout
            // defaults until an external caller starts an action.
            if (savedInstanceState is not null)
                RestoreInstanceState(savedInstanceState);
        }

        private void RestoreInstanceState(Bundle savedInstanceState)
        {
            // Enums are stored as ints. A missing key reads as 0, which maps to
            // CheckingDownloadAvailable.
            state = (State)savedInstanceState.GetInt("state");
            erroredState = (State)savedInstanceState.GetInt("erroredState");
            localVersionNumber = savedInstanceState.GetLong("localVersionNumber");

            // The key is absent when no manifest existed at save time, so the field then stays
            // null.
            string? manifestJsonString = savedInstanceState.GetString("manifest");
            if (!string.IsNullOrWhiteSpace(manifestJsonString))
            {
                // Parses the string that OnSaveInstanceState wrote from SideloadManifest.ToJson.
                JsonObject manifestJson = JsonNode.Parse(manifestJsonString).AsObject();
                SideloadManifest loadedManifest = new();
                loadedManifest.FromJson(manifestJson);
                manifest = loadedManifest;
            }

            // Views are redrawn from the saved state first. The observers attached next then get
            // LiveData's current value, which overwrites that view with the live work state.
            RefreshStateViews();
            // Only the two in-progress states reattach observers. For the other states the screen
            // is rebuilt purely from saved fields.
            RefreshObservers();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Paired with RestoreInstanceState, and the same key strings must be used in both
            // places.
            outState.PutInt("state", (int)state);
            outState.PutInt("erroredState", (int)erroredState);
            outState.PutLong("localVersionNumber", localVersionNumber);

            // The manifest is null before the check completes and while a download is only queued.
            if (manifest is not null)
            {
                JsonObject manifestJson = manifest.ToJson();
                string manifestJsonString = manifestJson.ToJsonString();
                outState.PutString("manifest", manifestJsonString);
            }
        }

        #region State Changing

        private void SetCheckingDownloadAvailableState()
        {
            state = State.CheckingDownloadAvailable;
            RefreshStateViews();
        }

        private void SetDownloadUnavailableState(long localVersionNumber, SideloadManifest manifest)
        {
            state = State.DownloadUnavailable;
            this.localVersionNumber = localVersionNumber;
            this.manifest = manifest;
            RefreshStateViews();
        }

        private void SetDownloadAvailableState(SideloadManifest manifest)
        {
            state = State.DownloadAvailable;
            this.manifest = manifest;
            RefreshStateViews();
        }

        private void SetDownloadingState(SideloadManifest manifest = null)
        {
            state = State.Downloading;
            // This always overwrites the field, so entering Downloading from Enqueued clears a
            // manifest kept from an earlier state.
            this.manifest = manifest;
            RefreshStateViews();
        }

        private void SetInstallReadyState(SideloadManifest manifest)
        {
            state = State.InstallReady;
            this.manifest = manifest;
            RefreshStateViews();
        }

        private void SetErrorState()
        {
            // Remembers which step was running so that the retry button can restart it.
            erroredState = state;
            state = State.Error;
            RefreshStateViews();
        }

        #endregion

        #region State Views

        /// <summary>
        /// Every branch sets the visibility of all eight views, so the screen never keeps leftovers
        /// from the previous state.
        /// </summary>
        private void RefreshStateViews()
        {
            if (state == State.CheckingDownloadAvailable)
                RefreshCheckingDownloadAvailableStateViews();
            else if (state == State.DownloadUnavailable)
                RefreshDownloadUnavailableStateViews();
            else if (state == State.DownloadAvailable)
                RefreshDownloadAvailableStateViews();
            else if (state == State.Downloading)
                RefreshDownloadingStateViews();
            else if (state == State.InstallReady)
                RefreshInstallReadyStateViews();
            else if (state == State.Error)
                RefreshErrorStateViews();
            else
                throw new InvalidOperationException("Invalid state");
        }

        /// <summary>
        /// Completed states need no observer, because their screen is fully described by the saved
        /// fields.
        /// </summary>
        private void RefreshObservers()
        {
            if (state == State.CheckingDownloadAvailable)
                ObserveCheckDownloadAvailable();
            else if (state == State.Downloading)
                ObserveDownload();
        }

        /// <summary>
        /// Returns the notes for the first preferred system locale whose language matches, ignoring
        /// case, and otherwise the locale marked default. For example, with preferences fr-FR then
        /// en-US and locales en (default) and de, fr finds nothing and en matches. SingleOrDefault
        /// throws if two locales share a language code. Single throws unless exactly one locale is
        /// marked default.
        /// </summary>
        private SideloadManifest.Application.Notes.Locale FilterSideloadManifestApplicationNotesLocale()
        {
            // Returns the user's preferred locales in priority order, adjusted so that the default
            // locale comes first.
            LocaleList preferredLocales = LocaleList.AdjustedDefault;
            SideloadManifest.Application.Notes.Locale[] locales = manifest.App.VersionNotes.Locales;

            int systemLocalesLength = preferredLocales.Size();
            for (int i = 0; i < systemLocalesLength; ++i)
            {
                Java.Util.Locale systemLocale = preferredLocales.Get(i);
                SideloadManifest.Application.Notes.Locale filteredLocale = locales.SingleOrDefault(l
                    => string.Equals(l.LanguageCode, systemLocale.Language, StringComparison.InvariantCultureIgnoreCase));
                if (filteredLocale is not null)
                    return filteredLocale;
            }

            return locales.Single(l => l.IsDefault);
        }

        private void RefreshCheckingDownloadAvailableStateViews()
        {
            informationTextView.SetText(Resource.String.SideloadManagementFragmentCheckingDownloadAvailableLabel);
            informationTextView.Visibility = ViewStates.Visible;
            errorTextView.Visibility = ViewStates.Gone;
            progressBar.Visibility = ViewStates.Visible;
            // Indeterminate, because the check worker reports no progress.
            progressBar.Indeterminate = true;
            notesTextView.Visibility = ViewStates.Gone;
            cancelButton.Visibility = ViewStates.Visible;
            retryButton.Visibility = ViewStates.Gone;
            downloadButton.Visibility = ViewStates.Gone;
            installButton.Visibility = ViewStates.Gone;
        }

        private void RefreshDownloadUnavailableStateViews()
        {
            informationTextView.SetText(Resource.String.SideloadManagementFragmentDownloadUnavailableLabel);

            // Notes are shown only when the installed version equals the manifest's version. For
            // example, local 12 and manifest 12 show the current notes, while local 13 and
            // manifest 12 hide them.
            if (localVersionNumber == manifest.App.VersionNumber)
            {
                SideloadManifest.Application.Notes.Locale locale = FilterSideloadManifestApplicationNotesLocale();
                // Notes content is treated as HTML, and compact mode puts less spacing between
                // block elements.
                notesTextView.TextFormatted = Html.FromHtml(locale.Content, FromHtmlOptions.ModeCompact);
                notesTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                notesTextView.Visibility = ViewStates.Gone;
            }

            informationTextView.Visibility = ViewStates.Visible;
            errorTextView.Visibility = ViewStates.Gone;
            progressBar.Visibility = ViewStates.Gone;
            cancelButton.Visibility = ViewStates.Gone;
            retryButton.Visibility = ViewStates.Gone;
            downloadButton.Visibility = ViewStates.Gone;
            installButton.Visibility = ViewStates.Gone;
        }

        private void RefreshDownloadAvailableStateViews()
        {
            // The label format takes the version name as its only argument.
            string informationText = GetString(Resource.String.SideloadManagementFragmentDownloadAvailableLabelFormat, manifest.App.VersionName);
            informationTextView.Text = informationText;
            informationTextView.Visibility = ViewStates.Visible;
            errorTextView.Visibility = ViewStates.Gone;
            progressBar.Visibility = ViewStates.Gone;

            SideloadManifest.Application.Notes.Locale locale = FilterSideloadManifestApplicationNotesLocale();
            notesTextView.TextFormatted = Html.FromHtml(locale.Content, FromHtmlOptions.ModeCompact);
            notesTextView.Visibility = ViewStates.Visible;

            cancelButton.Visibility = ViewStates.Gone;
            retryButton.Visibility = ViewStates.Gone;
            downloadButton.Visibility = ViewStates.Visible;
            installButton.Visibility = ViewStates.Gone;
        }

        private void RefreshDownloadingStateViews()
        {
            // The manifest is null while the work is only queued, so no version name or notes can
            // be shown yet.
            if (manifest is null)
            {
                informationTextView.Text = GetString(Resource.String.SideloadManagementFragmentDownloadingLabel);
                notesTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                informationTextView.Text = GetString(Resource.String.SideloadManagementFragmentDownloadingLabelFormat, manifest.App.VersionName);

                SideloadManifest.Application.Notes.Locale locale = FilterSideloadManifestApplicationNotesLocale();
                notesTextView.TextFormatted = Html.FromHtml(locale.Content, FromHtmlOptions.ModeCompact);
                notesTextView.Visibility = ViewStates.Visible;
            }

            informationTextView.Visibility = ViewStates.Visible;
            errorTextView.Visibility = ViewStates.Gone;
            progressBar.Visibility = ViewStates.Visible;
            // Determinate, because OnDownloadProgress sets the value after each refresh.
            progressBar.Indeterminate = false;
            cancelButton.Visibility = ViewStates.Visible;
            retryButton.Visibility = ViewStates.Gone;
            downloadButton.Visibility = ViewStates.Gone;
            installButton.Visibility = ViewStates.Gone;
        }

        private void RefreshInstallReadyStateViews()
        {
            string informationText = GetString(Resource.String.SideloadManagementFragmentInstallReadyLabelFormat, manifest.App.VersionName);
            informationTextView.Text = informationText;

            SideloadManifest.Application.Notes.Locale locale = FilterSideloadManifestApplicationNotesLocale();
            notesTextView.TextFormatted = Html.FromHtml(locale.Content, FromHtmlOptions.ModeCompact);

            informationTextView.Visibility = ViewStates.Visible;
            errorTextView.Visibility = ViewStates.Gone;
            progressBar.Visibility = ViewStates.Gone;
            notesTextView.Visibility = ViewStates.Visible;
            cancelButton.Visibility = ViewStates.Gone;
            retryButton.Visibility = ViewStates.Gone;
            downloadButton.Visibility = ViewStates.Gone;
            installButton.Visibility = ViewStates.Visible;
        }

        private void RefreshErrorStateViews()
        {
            // The error text is not set here, so whatever the layout or an earlier assignment
            // holds is shown.
            informationTextView.Visibility = ViewStates.Gone;
            errorTextView.Visibility = ViewStates.Visible;
            progressBar.Visibility = ViewStates.Gone;
            notesTextView.Visibility = ViewStates.Gone;
            cancelButton.Visibility = ViewStates.Gone;
            retryButton.Visibility = ViewStates.Visible;
            downloadButton.Visibility = ViewStates.Gone;
            installButton.Visibility = ViewStates.Gone;
        }

        #endregion

        #region State Change Handling

        /// <summary>
        /// Only the unavailable path stores localVersionNumber. The available path leaves the
        /// previous value in place.
        /// </summary>
        private void OnCheckDownloadAvailableResult(bool isDownloadAvailable, long localVersionNumber, SideloadManifest manifest)
        {
            if (!isDownloadAvailable)
                SetDownloadUnavailableState(localVersionNumber, manifest);
            else
                SetDownloadAvailableState(manifest);
        }

        private void OnCheckDownloadAvailableError()
        {
            SetErrorState();
        }

        private void OnDownloadProgress(SideloadManifest manifest, int progress)
        {
            SetDownloadingState(manifest);
            // Set after the refresh, because the Refresh* methods never touch the bar's value.
            progressBar.Progress = progress;
        }

        private void OnDownloadSuccess(SideloadManifest manifest)
        {
            SetInstallReadyState(manifest);
        }

        private void OnDownloadError()
        {
            SetErrorState();
        }

        private void OnCancelled()
        {
            // Used by both observers, so cancelling either the check or the download closes the
            // host activity.
            Activity.Finish();
        }

        #endregion

        #region Events

        /// <summary>
        /// The cancel button is visible only in the two in-progress states, and any other state
        /// throws. The button is disabled so that it cannot send a second cancel, and the screen
        /// closes once the cancellation is observed.
        /// </summary>
        private void OnCancelButtonClick(object? sender, EventArgs e)
        {
            if (state == State.CheckingDownloadAvailable)
                CheckDownloadAvailableWorker.CancelExpedited(Context);
            else if (state == State.Downloading)
                DownloadWorker.Cancel(Context);
            else
                throw new ArgumentException("Unexpected state");
            cancelButton.Enabled = false;
        }

        /// <summary>
        /// Restarts the step recorded in erroredState. Any other recorded state throws.
        /// </summary>
        private void OnRetryButtonClick(object? sender, EventArgs e)
        {
            if (erroredState == State.CheckingDownloadAvailable)
                CheckDownloadAvailable();
            else if (erroredState == State.Downloading)
                Download();
            else
                throw new InvalidOperationException("Invalid error state");
        }

        private void OnDownloadButtonClick(object? sender, EventArgs e)
        {
            Download();
        }

        private void OnInstallButtonClick(object? sender, EventArgs e)
        {
            Install();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Enqueues the expedited check and then ensures an observer is attached. Calling it again,
        /// for example on retry, reuses the existing observer.
        /// </summary>
        internal void CheckDownloadAvailable()
        {
            CheckDownloadAvailableWorker.EnqueueExpedited(Context);
            ObserveCheckDownloadAvailable();
        }

        private void ObserveCheckDownloadAvailable()
        {
            // Guards against stacking observers on repeated calls from retry, restore or external
            // callers.
            if (!checkDownloadAvailableLiveData.HasObservers)
            {
                CheckDownloadAvailableObserver observer = new(this);
                // The fragment is the lifecycle owner, so callbacks stop when it is destroyed and
                // arrive only while it is started.
                checkDownloadAvailableLiveData.Observe(this, observer);
            }
        }

        internal void Download()
        {
            DownloadWorker.Enqueue(Context);
            ObserveDownload();
        }

        /// <summary>
        /// For callers that know a download is already in progress: it sets the state directly and
        /// observes, without enqueuing new work.
        /// </summary>
        internal void Downloading(SideloadManifest manifest = null)
        {
            SetDownloadingState(manifest);
            ObserveDownload();
        }

        private void ObserveDownload()
        {
            if (!downloadLiveData.HasObservers)
            {
                DownloadObserver observer = new(this);
                downloadLiveData.Observe(this, observer);
            }
        }

        /// <summary>
        /// Clears the three sideload notifications before handing off to the package installer,
        /// then closes the activity.
        /// </summary>
        internal void Install()
        {
            NotificationsManager notificationsManager = new(Context);
            notificationsManager.DismissSideloadAvailableNotification();
            notificationsManager.DismissSideloadDownloadProgressNotification();
            notificationsManager.DismissSideloadDownloadStatusNotification();

            SideloadContentProvider.LaunchPackageInstallation(Context);

            Activity.Finish();
        }
        #endregion
    }
}
