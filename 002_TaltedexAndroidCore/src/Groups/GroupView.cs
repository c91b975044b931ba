/*
 * Displays one group as a name line and a localized contact-count line, both inflated from a
 * layout. Assigning Group stores it and refreshes both texts right away. Each of the four
 * constructors inflates the layout first, so the text views exist before any assignment.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Groups
{
    public class GroupView : FrameLayout
    {
        private TextView nameView;
        private TextView numContactsView;

        private Group group;
        internal Group Group
        {
            get { return group; }
            set
            {
                group = value;
                PopulateViews();
            }
        }

        public GroupView(Context context) : base(context)
        {
            Initialize();
        }

        public GroupView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public GroupView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public GroupView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        private void Initialize()
        {
            LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            View view = layoutInflater.Inflate(Resource.Layout.GroupView, this);

            nameView = view.FindViewById<TextView>(Resource.Id.GroupViewName);
            numContactsView = view.FindViewById<TextView>(Resource.Id.GroupViewNumContacts);
        }

        private void PopulateViews()
        {
            nameView.Text = Group.Name;

            int numContacts = group.NumContacts;
            // The count is passed twice, once to choose the plural form and once as the format
            // argument. So 1 selects the singular wording, and 5 selects the plural wording
            // showing 5.
            numContactsView.Text = Resources.GetQuantityString(Resource.Plurals.NumContactsGroupLabelFormat, numContacts, numContacts);
        }
    }
}
