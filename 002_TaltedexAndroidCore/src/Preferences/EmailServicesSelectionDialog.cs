/*
 * Shows a list of proxy email services (Google and Outlook) in a dialog, and reports the row the
 * user taps as a ProxyEmailAccount.ServiceProvider before closing the dialog. Each row is an
 * EmailServiceSelection that holds only resource ids, and it is saved to and read from a Bundle.
 * The adapter's indexer stores each entity at the list position equal to its provider's integer
 * value. The dialog casts the tapped position back to the provider, so positions and enum values
 * must stay aligned. On a first creation the adapter is filled with the two entries; on recreation
 * its contents come from the "servicesAdapter" bundle written in OnSaveInstanceState.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using System;
using static Taltedex.Android.Core.Preferences.EmailServicesSelectionDialog;

namespace Taltedex.Android.Core.Preferences
{
    /// <summary>
    /// Holds only Android resource ids, one drawable and two strings, so bundling it is cheap and
    /// the actual image and text are resolved when a row is bound.
    /// </summary>
    internal class EmailServiceSelection : BundleableEntity
    {
        internal int ImageResource { get; set; }
        internal int NameResource { get; set; }
        internal int DescriptionResource { get; set; }

        /// <summary>
        /// Leaves all three ids at 0 until the setters or FromBundle fill them.
        /// </summary>
        public EmailServiceSelection() { }
        internal EmailServiceSelection(int imageResource, int nameResource, int descriptionResource)
        {
            ImageResource = imageResource;
            NameResource = nameResource;
            DescriptionResource = descriptionResource;
        }

        /// <summary>
        /// The keys must match those written by ToBundle; Bundle.GetInt returns 0 for a missing
        /// key, so an incomplete bundle gives zero ids rather than an exception.
        /// </summary>
        internal override void FromBundle(Bundle bundle)
        {
            ImageResource = bundle.GetInt("ImageResource");
            NameResource = bundle.GetInt("NameResource");
            DescriptionResource = bundle.GetInt("DescriptionResource");
        }

        internal override Bundle ToBundle()
        {
            Bundle bundle = new Bundle();
            bundle.PutInt("ImageResource", ImageResource);
            bundle.PutInt("NameResource", NameResource);
            bundle.PutInt("DescriptionResource", DescriptionResource);
            return bundle;
        }
    }

    internal class EmailServiceSelectionView : EntityView<EmailServiceSelection>
    {
        private ImageView iconView;
        private TextView nameView;
        private TextView descriptionView;

        internal EmailServiceSelectionView(Context context) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// Inflates with this view as the root, so the layout's children attach directly to it; the
        /// three children are cached for OnEntityChanged.
        /// </summary>
        private void Initialize()
        {
            LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            View view = inflater.Inflate(Resource.Layout.EmailServiceSelectionView, this);
            this.iconView = view.FindViewById<ImageView>(Resource.Id.EmailServiceSelectionViewIcon);
            this.nameView = view.FindViewById<TextView>(Resource.Id.EmailServiceSelectionViewName);
            this.descriptionView = view.FindViewById<TextView>(Resource.Id.EmailServiceSelectionViewDescription);
        }

        /// <summary>
        /// SetText with an int resolves a string resource id, so the entity never carries literal
        /// text.
        /// </summary>
        internal override void OnEntityChanged(EmailServiceSelection entity)
        {
            this.iconView.SetImageResource(entity.ImageResource);
            this.nameView.SetText(entity.NameResource);
            this.descriptionView.SetText(entity.DescriptionResource);
        }
    }

    internal class EmailServicesSelectionAdapter : EntityViewsAdapter<EmailServiceSelection>
    {
        internal EmailServicesSelectionAdapter(Activity activity) : base(activity) { }

        /// <summary>
        /// Each provider's item is inserted at the position equal to its enum value, which is what
        /// lets OnEmailServiceTargeted map a tapped index straight back to a provider. The dialog
        /// calls this only when there is no saved state, so restored contents are not added to a
        /// second time.
        /// </summary>
        internal void Initialize()
        {
            this[ProxyEmailAccount.ServiceProvider.Google] = new EmailServiceSelection(Resource.Drawable.Google,
                Resource.String.GoogleServiceName, Resource.String.GoogleServiceDescription);

            this[ProxyEmailAccount.ServiceProvider.Outlook] = new EmailServiceSelection(Resource.Drawable.Outlook,
                Resource.String.OutlookServiceName, Resource.String.OutlookServiceDescription);
        }

        /// <summary>
        /// Indexes the adapter by provider instead of by position, using the provider's integer
        /// value as the position for both reads and inserts.
        /// </summary>
        internal EmailServiceSelection this[ProxyEmailAccount.ServiceProvider serviceProvider]
        {
            get
            {
                int index = (int)serviceProvider;
                return base[index].Entity;
            }
            private set
            {
                int index = (int)serviceProvider;
                // The three ids are copied into the entity the new item already holds, rather than
                // storing the passed value itself.
                AdapterItem<EmailServiceSelection> item = new AdapterItem<EmailServiceSelection>();
                item.Entity.ImageResource = value.ImageResource;
                item.Entity.NameResource = value.NameResource;
                item.Entity.DescriptionResource = value.DescriptionResource;
                Insert(index, item);
            }
        }

        /// <summary>
        /// The context argument is not used; the view is built from the adapter's Activity.
        /// </summary>
        protected override EntityViewHolder<EmailServiceSelection> OnCreateViewHolder(Context context)
        {
            EmailServiceSelectionView serviceSelectionView = new EmailServiceSelectionView(Activity);
            serviceSelectionView.LayoutParameters = new AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Converts 4 dp to pixels for the padding on every side; the int cast drops any
            // fractional pixel.
            int paddings = (int)Miscellaneous.DpToPx(Activity, 4);
            serviceSelectionView.SetPadding(paddings, paddings, paddings, paddings);
            return new EntityViewHolder<EmailServiceSelection>(serviceSelectionView);
        }
    }

    /// <summary>
    /// Dialog which allows the user to select a proxy email service to configure.
    /// </summary>
    internal class EmailServicesSelectionDialog : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        AndroidX.RecyclerView.Widget.RecyclerView servicesRecyclerView;

        EmailServicesSelectionAdapter servicesAdapter;

        /// <summary>
        /// Raised with the chosen provider just before the dialog dismisses itself; ?.Invoke covers
        /// the case where nobody has subscribed.
        /// </summary>
        internal event EmailServiceSelected OnEmailServiceSelected;

        internal delegate void EmailServiceSelected(ProxyEmailAccount.ServiceProvider serviceProvider);

        /// <summary>
        /// The adapter is created here so that it already exists when OnCreateDialog fills or
        /// restores it.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            servicesAdapter = new EmailServicesSelectionAdapter(Activity);
        }

        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            global::Android.App.AlertDialog.Builder builder = new global::Android.App.AlertDialog.Builder(Activity);
            // Inflated with no parent because the AlertDialog supplies the container through
            // SetView.
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.EmailServicesSelectionDialog, null);
            this.servicesRecyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.EmailServicesSelectionDialogRecyclerView);

            // A fresh start inserts the two entries; a recreation takes the adapter contents from
            // the saved bundle instead.
            if (savedInstanceState == null)
            {
                InitializeInstanceState();
            }
            else
            {
                RestoreInstanceState(savedInstanceState);
            }

            servicesAdapter.OnEntityTargeted += OnEmailServiceTargeted;

            servicesRecyclerView.SetAdapter(servicesAdapter);
            // Tells RecyclerView that content changes don't alter its own size, so it can skip a
            // full relayout when items change.
            servicesRecyclerView.HasFixedSize = true;

            builder.SetView(view);
            return builder.Create();
        }

        private void InitializeInstanceState()
        {
            this.servicesAdapter.Initialize();
        }

        private void RestoreInstanceState(Bundle savedInstanceState)
        {
            // The "servicesAdapter" key must match the one used in OnSaveInstanceState.
            Bundle servicesAdapterBundle = savedInstanceState.GetBundle("servicesAdapter");
            this.servicesAdapter.OnRestoreInstanceState(servicesAdapterBundle);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            Bundle servicesAdapterBundle = this.servicesAdapter.OnSaveInstanceState();
            outState.PutBundle("servicesAdapter", servicesAdapterBundle);
        }

        private void OnEmailServiceTargeted(EmailServiceSelection entity, int index)
        {
            // Relies on the positions set in EmailServicesSelectionAdapter.Initialize: the row
            // stored at Outlook's enum value casts back to Outlook.
            ProxyEmailAccount.ServiceProvider targetedProvider = (ProxyEmailAccount.ServiceProvider)index;
            OnEmailServiceSelected?.Invoke(targetedProvider);
            Dismiss();
        }
    }
}
