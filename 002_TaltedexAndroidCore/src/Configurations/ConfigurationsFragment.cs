/*
 * Lists configurations in a selectable recycler and handles their editing, activation toggling,
 * copying and export. Item taps and the create button open EditConfigurationActivity for a result,
 * and a successful result raises OnConfigurationEdited with the returned id. The repository's
 * saved event updates or appends list entries, so saves made here or elsewhere reach the list
 * without a reload. Export takes two steps: the selected ids are held in a field while the system
 * document picker runs, and they are written to the chosen URI when the result arrives.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.ImportExport;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using Java.Lang;
using System.Collections.Generic;
using System.Linq;

namespace Taltedex.Android.Core.Configurations {
    public class ConfigurationsFragment : ActionModeFragment<Configuration> {

        /// <summary>
        /// These request codes tell apart the two activities whose results return through
        /// OnActivityResult, so they must stay different.
        /// </summary>
        const int EditConfigurationRequestCode = 1;
        const int ExportConfigurationsRequestCode = 2;

        Repository repository;
        /// <summary>
        /// Holds the ids chosen for export between launching the document picker and receiving its
        /// result. It is saved with instance state so a recreated fragment can still finish the
        /// export, and it is set to null once any export result arrives.
        /// </summary>
        long[] exportConfigurationIds;

        internal delegate void ConfigurationEdited(long configurationId);
        internal event ConfigurationEdited OnConfigurationEdited;

        protected override int ViewResourceLayout => Resource.Layout.ConfigurationsFragment;
        protected override int RecyclerViewResourceId => Resource.Id.ConfigurationsFragmentRecyclerView;
        protected override int NoItemsViewResourceId => Resource.Id.ConfigurationsFragmentNoConfigurationsView;
        protected override int? CreateItemViewResourceId => Resource.Id.ConfigurationsFragmentAdd;

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            repository = Repository.GetInstance();

            if (savedInstanceState != null) {
                RestoreInstanceState(savedInstanceState);
            }

            // Subscribed here and removed in OnDestroy, so the repository stops calling back into
            // this fragment after it is destroyed.
            repository.OnConfigurationSaved += OnConfigurationSaved;
        }

        internal override ActionModeEntityViewsAdapter<Configuration> OnCreateActionModeAdapter() {
            return new ConfigurationViewsAdapter(Activity);
        }

        public override void OnSaveInstanceState(Bundle outState) {
            base.OnSaveInstanceState(outState);

            outState.PutLongArray("exportConfigurationIds", exportConfigurationIds);
        }

        void RestoreInstanceState(Bundle savedInstanceState) {
            exportConfigurationIds = savedInstanceState.GetLongArray("exportConfigurationIds");
        }

        protected override void OnCreateItemViewClick() {
            base.OnCreateItemViewClick();

            LaunchEditConfigurationActivity();
        }

        /// <summary>
        /// Converts each configuration into a new AdapterItem and adds the items one at a time. The
        /// nested initializer fills the Entity that the AdapterItem already holds rather than
        /// replacing it, and only Id, Name and IsActive are copied.
        /// </summary>
        internal override void AddRange(params Configuration[] entities) {
            foreach (var entity in entities) {
                var item = new AdapterItem<Configuration> {
                    Entity = {
                            Id = entity.Id,
                            Name = entity.Name,
                            IsActive = entity.IsActive
                        }
                };
                AddRange(item);
            }
        }

        protected override void OnEntityTargeted(Configuration entity, int index) {
            base.OnEntityTargeted(entity, index);

            LaunchEditConfigurationActivity(entity.Id);
        }

        internal void LaunchEditConfigurationActivity() {
            Intent intent = new Intent(Activity, typeof(EditConfigurationActivity));
            StartActivityForResult(intent, EditConfigurationRequestCode);
        }

        /// <summary>
        /// Differs from the parameterless overload only by adding the configurationId extra.
        /// </summary>
        void LaunchEditConfigurationActivity(long configurationId) {
            Intent intent = new Intent(Activity, typeof(EditConfigurationActivity));
            intent.PutExtra("configurationId", configurationId);
            StartActivityForResult(intent, EditConfigurationRequestCode);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results for other request codes are ignored. A cancelled picker still clears
            // exportConfigurationIds, so a later export never reuses stale ids.
            switch (requestCode) {
                case EditConfigurationRequestCode:
                    if (resultCode == (int)Result.Ok) {
                        OnEditConfigurationActivityComplete(data);
                    }
                    break;
                case ExportConfigurationsRequestCode:
                    if (resultCode == (int)Result.Ok) {
                        OnExportConfigurationsActivityResult(exportConfigurationIds, data);
                    }
                    exportConfigurationIds = null;
                    break;
            }
        }

        void OnEditConfigurationActivityComplete(Intent data) {
            // Reads the id that the editor returned under configurationId in its result extras.
            var configurationId = data.Extras.GetLong("configurationId");
            OnConfigurationEdited?.Invoke(configurationId);
        }

        void OnExportConfigurationsActivityResult(long[] configurationIds, Intent data) {
            var provider = new ConfigurationsFileProvider(Context);
            provider.Export(configurationIds, data.Data);
            Toast.MakeText(Context, Resource.String.ExportConfigurationsSuccess, ToastLength.Long).Show();
        }

        void OnConfigurationSaved(Storage.Configuration configuration) {
            // SingleOrDefault throws if two list entries share an id. An id that is not in the
            // list, such as a newly created configuration with id 7, goes to the else branch and
            // is appended. Id.Value throws if the saved configuration has no id.
            var entity = ToArray().SingleOrDefault(e => e.Id == configuration.Id.Value);

            if (entity != null) {
                entity.Id = configuration.Id.Value;
                entity.Name = configuration.Name;
                entity.IsActive = configuration.IsActive;
                // The entity is changed in place, so the adapter only has to be told which item
                // changed.
                NotifyItemChanged(entity);
            } else {
                var adapterItem = new AdapterItem<Configuration>();
                adapterItem.Entity.Id = configuration.Id.Value;
                adapterItem.Entity.Name = configuration.Name;
                adapterItem.Entity.IsActive = configuration.IsActive;
                AddRange(adapterItem);
            }
        }

        /// <summary>
        /// Returns true for every item id, including ids not matched here, so the click is always
        /// reported as handled.
        /// </summary>
        protected override bool OnActionModeItemClick(int itemId, params Configuration[] selected) {
            if (itemId == Resource.Id.ToggleActivate) {
                ToggleConfigurationsIsActive(selected);
            } else if (itemId == Resource.Id.Copy) {
                CopyConfigurations(selected);
            } else if (itemId == Resource.Id.Export) {
                ExportConfigurations(selected);
            }

            return true;
        }

        /// <summary>
        /// Each new state is the inverse of the list entity's IsActive, not of the stored record,
        /// and each configuration is saved separately. The counters record the state before the
        /// toggle. For 2 active and 1 inactive selected, active=2 and inactive=1, which selects the
        /// combined two-argument message.
        /// </summary>
        void ToggleConfigurationsIsActive(Configuration[] configurations) {
            int active = 0;
            int inactive = 0;

            foreach (var entity in configurations) {
                var configuration = repository.GetConfiguration(entity.Id);
                configuration.IsActive = !entity.IsActive;
                repository.SaveConfiguration(configuration);

                if (entity.IsActive) {
                    active++;
                } else {
                    inactive++;
                }
            }

            string message;

            // Both counts are zero only when the selection is empty.
            if (active == 0 && inactive == 0) {
                message = GetString(Resource.String.ToggleNoneActiveMessage);
            } else if (active != 0 && inactive != 0) {
                message = GetString(Resource.String.ToggleToFromActiveMessage, active, inactive);
            } else {
                if (active != 0) {
                    // The count is passed twice: once to pick the plural form and once as the
                    // format argument.
                    message = Resources.GetQuantityString(Resource.Plurals.ToggleToActiveMessageFormat, active, active);
                } else {
                    message = Resources.GetQuantityString(Resource.Plurals.ToggleFromActiveMessageFormat, inactive, inactive);
                }
            }

            Toast.MakeText(Activity, message, ToastLength.Long).Show();
        }

        void CopyConfigurations(Configuration[] configurations) {
            int configurationsCount = configurations.Length;

            // copies starts with every stored configuration and gains each new copy. A second copy
            // in the same batch is therefore named against the first copy as well as the
            // originals.
            var storageConfigurations = repository.GetConfigurations();
            var copies = new List<Storage.Configuration>(storageConfigurations);

            for (int i = 0; i < configurationsCount; i++) {
                var configurationUi = configurations[i];

                // Single throws if a selected id is no longer in storage.
                var configuration = storageConfigurations.Single(sc => sc.Id == configurationUi.Id);
                var copyName = Miscellaneous.ConflictFreeName(GetString(Resource.String.ConfigurationCopyNameFormat, configurationUi.Name), copies);
                var configurationCopy = Copy(configuration);
                // Clearing Id keeps the copy from carrying the source configuration's id into
                // SaveConfiguration.
                configurationCopy.Id = null;
                configurationCopy.Name = copyName;

                repository.SaveConfiguration(configurationCopy);
                copies.Add(configurationCopy);
            }
        }

        /// <summary>
        /// Builds a new Storage.Configuration with every listed property assigned from the source,
        /// including Id, which CopyConfigurations then overwrites.
        /// </summary>
        static Storage.Configuration Copy(Storage.Configuration configuration) {
            return new Storage.Configuration() {
                Id = configuration.Id,
                IsActive = configuration.IsActive,
                Name = configuration.Name,
                Targets = configuration.Targets,
                IncomingSubscriptionIds = configuration.IncomingSubscriptionIds,
                ForwardFromEveryone = configuration.ForwardFromEveryone,
                FromContacts = configuration.FromContacts,
                FromGroupIds = configuration.FromGroupIds,
                ContactMatches = configuration.ContactMatches,
                BounceToSender = configuration.BounceToSender,
                ToContacts = configuration.ToContacts,
                ToGroupIds = configuration.ToGroupIds,
                OutgoingSubscriptionId = configuration.OutgoingSubscriptionId,
                FixedMessage = configuration.FixedMessage,
                CallNotificationContent = configuration.CallNotificationContent,
                Substrings = configuration.Substrings,
                SenderInfoToAppend = configuration.SenderInfoToAppend,
                BreakSchedules = configuration.BreakSchedules
            };
        }

        void ExportConfigurations(Configuration[] selected) {
            exportConfigurationIds = selected.Select(c => c.Id).ToArray();
            // ACTION_CREATE_DOCUMENT with the openable category asks the system picker for a new
            // document of the provider's content type, with the default file name filled in. The
            // chosen URI comes back as data.Data.
            var intent = new Intent(Intent.ActionCreateDocument);
            intent.AddCategory(Intent.CategoryOpenable);
            intent.SetType(ConfigurationsFileProvider.FileContentType);
            var fileName = GetString(Resource.String.DefaultConfigurationsFileName);
            intent.PutExtra(Intent.ExtraTitle, fileName);
            StartActivityForResult(intent, ExportConfigurationsRequestCode);
        }

        internal override ContextualActionModeCallback OnCreateContextualActionModeCallback() {
            return new ConfigurationsContextualActionModeCallback();
        }

        public override void OnDestroy() {
            repository.OnConfigurationSaved -= OnConfigurationSaved;

            base.OnDestroy();
        }

    }
}
