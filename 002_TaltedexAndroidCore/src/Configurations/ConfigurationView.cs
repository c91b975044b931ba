/*
 * Shows one configuration in a list row: the constructor inflates the ConfigurationView layout
 * into this view and keeps its icon and name children, and OnEntityChanged copies the entity's
 * active flag and name into them. Initialize must run before OnEntityChanged, since both fields
 * are null until then.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Configurations {
    class ConfigurationView : EntityView<Configuration> {

        ConfigurationIconView iconView;
        TextView nameView;

        public ConfigurationView(Context context) : base(context) {
            Initialize();
        }

        void Initialize() {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            var view = inflater.Inflate(Resource.Layout.ConfigurationView, this);
            iconView = view.FindViewById<ConfigurationIconView>(Resource.Id.ConfigurationViewIcon);
            nameView = view.FindViewById<TextView>(Resource.Id.ConfigurationViewName);
        }

        internal override void OnEntityChanged(Configuration entity) {
            iconView.IsActive = entity.IsActive;
            nameView.Text = entity.Name;
        }

    }
}
