/*
 * Abstract base for steps that edit a list of contacts in a hosted EditContactsFragment;
 * subclasses supply the layout and container ids. It enables an options menu whose Add item opens
 * the child's contact dialog, and it passes every other item to the base handler.
 */
using Android.OS;
using Android.Views;
using Taltedex.Android.Core.Contacts;

namespace Taltedex.Android.Core.Configurations
{
    internal abstract class EditConfigurationContactsFragment : EditConfigurationEntitiesFragment<EditContactsFragment, Contact>
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without this flag Android never calls OnCreateOptionsMenu, so the Add item would not
            // appear.
            HasOptionsMenu = true;
        }

        protected override EditContactsFragment OnCreateFragment()
        {
            return new EditContactsFragment();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.ConfigurationContactsFragment, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.Add)
            {
                OnAddContact();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void OnAddContact()
        {
            EntitiesFragment.LaunchEditContactDialog();
        }
    }
}
