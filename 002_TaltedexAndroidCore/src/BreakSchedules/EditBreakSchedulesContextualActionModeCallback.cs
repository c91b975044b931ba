/*
 * Points the base ContextualActionModeCallback at the break-schedule contextual menu resource and
 * at Resource.Id.Delete as its delete item.
 */
using Taltedex.Android.Core.ActionMode;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.BreakSchedules
{
    class EditBreakSchedulesContextualActionModeCallback : ContextualActionModeCallback
    {
        protected override int MenuResourceId => Resource.Menu.BreakSchedulesFragmentContextual;

        protected override int DeleteActionItemId => Resource.Id.Delete;
    }
}
