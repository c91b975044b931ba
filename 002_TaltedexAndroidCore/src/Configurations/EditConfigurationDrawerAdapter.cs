/*
 * Builds and drives the list of sections shown in the configuration editor's drawer, one row per
 * ConfigurationSection. Initialize creates each row with its icon, label and default completion
 * state. The section indexer maps a section to a row by its integer value, so each row must sit at
 * the position equal to its section's numeric value. Select, SetComplete, IsComplete and Enable
 * read or change rows through that mapping. Rows are drawn by EditConfigurationDrawerItemView
 * inside holders created here.
 */
using Android.App;
using Android.Content;
using Taltedex.Android.Core.Recycling;
using Activity = Android.App.Activity;

namespace Taltedex.Android.Core.Configurations;

using AndroidX.RecyclerView.Widget;

internal class EditConfigurationDrawerAdapter : EntityViewsAdapter<EditConfigurationDrawerItem> {
    internal EditConfigurationDrawerAdapter(Activity activity) : base(activity) { }

    /// <summary>
    /// Meant for an empty adapter: each assignment goes through the private setter, which calls
    /// Insert at the section's integer value, and later lookups read that same position back. The
    /// assignments run in a fixed order, and each row's starting completion comes from
    /// Miscellaneous.DefautCompleteStatus for its section.
    /// </summary>
    internal void Initialize(bool includeSave = false) {
        this[ConfigurationSection.Name] =
            new(Resource.Drawable.Name, Resource.String.ConfigurationDrawerItemNameLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Name));
        this[ConfigurationSection.Actions] =
            new(Resource.Drawable.Actions, Resource.String.ConfigurationDrawerItemActionsLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Actions));
        this[ConfigurationSection.IncomingSubscriptions] =
            new(Resource.Drawable.FromSim, Resource.String.ConfigurationDrawerItemIncomingSubscriptionsLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.IncomingSubscriptions));
        this[ConfigurationSection.Scope] =
            new(Resource.Drawable.Scope, Resource.String.ConfigurationDrawerItemScopeLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Scope));
        this[ConfigurationSection.FromContacts] =
            new(Resource.Drawable.FromContact, Resource.String.ConfigurationDrawerItemFromContactsLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.FromContacts));
        this[ConfigurationSection.FromGroups] =
            new(Resource.Drawable.FromGroup, Resource.String.ConfigurationDrawerItemFromGroupsLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.FromGroups));
        this[ConfigurationSection.ContactMatches] =
            new(Resource.Drawable.FromContactMatch, Resource.String.ConfigurationDrawerItemContactMatchesLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.ContactMatches));
        this[ConfigurationSection.ToSender] =
            new(Resource.Drawable.ToSender, Resource.String.ConfigurationDrawerItemToSenderLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.ToSender));
        this[ConfigurationSection.ToContacts] =
            new(Resource.Drawable.ToContact, Resource.String.ConfigurationDrawerItemToContactsLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.ToContacts));
        this[ConfigurationSection.ToGroups] =
            new(Resource.Drawable.ToGroup, Resource.String.ConfigurationDrawerItemToGroupsLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.ToGroups));
        this[ConfigurationSection.OutgoingSubscription] =
            new(Resource.Drawable.ToSim, Resource.String.ConfigurationDrawerItemOutgoingSubscriptionLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.OutgoingSubscription));
        this[ConfigurationSection.StaticContent] =
            new(Resource.Drawable.StaticContent, Resource.String.ConfigurationDrawerItemStaticContentLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.StaticContent));
        this[ConfigurationSection.DynamicContent] =
            new(Resource.Drawable.DynamicContent, Resource.String.ConfigurationDrawerItemSubstringsLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.DynamicContent));
        this[ConfigurationSection.CallNotificationContent] = new(Resource.Drawable.CallNotificationContent, Resource.String.ConfigurationDrawerItemCallNotificationContentLabel,
            Miscellaneous.DefautCompleteStatus(ConfigurationSection.CallNotificationContent));
        this[ConfigurationSection.SenderInfo] =
            new(Resource.Drawable.PersonBox, Resource.String.ConfigurationDrawerItemSenderInfoLabel,
                Miscellaneous.DefautCompleteStatus(ConfigurationSection.SenderInfo));
        this[ConfigurationSection.Breaks] =
            new(Resource.Drawable.BlockTime, Resource.String.ConfigurationDrawerItemBlockTimesLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Breaks));
        this[ConfigurationSection.Simulation] =
            new(Resource.Drawable.Simulate, Resource.String.ConfigurationDrawerItemSimulateLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Simulation));

        // The Save row exists only when includeSave is true, so Select, SetComplete or IsComplete
        // with ConfigurationSection.Save need Initialize(true).
        if (includeSave) {
            this[ConfigurationSection.Save] = new(Resource.Drawable.Save, Resource.String.ConfigurationDrawerItemSaveLabel, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Save));
        }
    }

    /// <summary>
    /// The getter hands back the stored entity itself, so edits made to it show on screen only
    /// after the adapter is notified, as SetComplete and Enable do.
    /// </summary>
    internal EditConfigurationDrawerItem this[ConfigurationSection section] {
        get {
            var index = (int)section;
            return this[index].Entity;
        }
        // Only icon, title and completion are copied from value into a new adapter item; value
        // itself is not stored, and its IsEnabled is not copied.
        private set {
            var index = (int)section;

            AdapterItem<EditConfigurationDrawerItem> item = new();
            item.Entity.IconResourceId = value.IconResourceId;
            item.Entity.TitleResourceId = value.TitleResourceId;
            item.Entity.IsComplete = value.IsComplete;

            Insert(index, item);
        }
    }

    /// <summary>
    /// Each row gets a new EditConfigurationDrawerItemView built on the adapter's Activity rather
    /// than on the context argument. The view fills the list's width and takes its content's
    /// height, with 4 dp of padding on every side converted to pixels by DpToPx.
    /// </summary>
    protected override EntityViewHolder<EditConfigurationDrawerItem> OnCreateViewHolder(Context context) {
        var view = new EditConfigurationDrawerItemView(Activity);
 
        var layoutParams = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.MatchParent, RecyclerView.LayoutParams.WrapContent);

        view.LayoutParameters = layoutParams;
        var padding = (int)Core.Miscellaneous.DpToPx(Activity, 4);

        view.SetPadding(padding, padding, padding, padding);

        return new(view);
    }

    /// <summary>
    /// Every selection is cleared first, so at most one section is highlighted after this call.
    /// </summary>
    internal void Select(ConfigurationSection section) {
        DeselectAll();

        var index = (int)section;
        Select(index, true);
    }

    /// <summary>
    /// The shared entity is changed in place, then every row is rebound so the changed section's
    /// status icon is redrawn.
    /// </summary>
    internal void SetComplete(ConfigurationSection section, bool complete) {
        this[section].IsComplete = complete;
        NotifyDataSetChanged();
    }

    internal bool IsComplete(ConfigurationSection section) {
        return this[section].IsComplete;
    }

    /// <summary>
    /// Sets the flag on every row, including Save when present, and notifies the list once after
    /// the loop rather than once per row.
    /// </summary>
    internal void Enable(bool enable) {
        var itemCount = ItemCount;

        for (var i = 0; i < itemCount; i++) {
            this[i].Entity.IsEnabled = enable;
        }

        NotifyDataSetChanged();
    }
}
