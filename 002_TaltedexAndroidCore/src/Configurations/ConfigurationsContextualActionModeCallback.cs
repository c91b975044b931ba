/*
 * Supplies the contextual action bar's menu resource and the id of its delete item.
 */
using Taltedex.Android.Core.ActionMode;

namespace Taltedex.Android.Core.Configurations {
    class ConfigurationsContextualActionModeCallback : ContextualActionModeCallback {

        protected override int MenuResourceId => Resource.Menu.ConfigurationsFragmentContextual;

        protected override int DeleteActionItemId => Resource.Id.Delete;

    }
}
