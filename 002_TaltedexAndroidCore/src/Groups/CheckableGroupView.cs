/*
 * A list row that shows a checkbox beside a nested group view, binds a CheckableGroup to both, and
 * writes checkbox toggles back into the bound entity. The layout is inflated into this view in the
 * constructor, so both child views exist before any entity is bound.
 */
using Android.Content;
using Android.Widget;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Groups
{
	class CheckableGroupView : EntityView<CheckableGroup>, CompoundButton.IOnCheckedChangeListener
	{
		private CheckBox checkedView;
		private GroupView groupView;

		internal bool IsCheckVisible
		{
			get
			{
				return checkedView.Visibility == global::Android.Views.ViewStates.Visible;
			}
			set
			{
				// Gone rather than Invisible, so a hidden checkbox takes no layout space.
				checkedView.Visibility = value ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
			}
		}

		public CheckableGroupView(Context context) :
			base(context)
		{
			Initialize();
		}

		private void Initialize()
		{
			var views = ((global::Android.Views.LayoutInflater)Context!.GetSystemService("layout_inflater")!)!.Inflate(Resource.Layout.CheckableGroupView, this)!;

			checkedView = views.FindViewById<CheckBox>(Resource.Id.CheckableGroupViewChecked)!;
			groupView = views.FindViewById<GroupView>(Resource.Id.CheckableGroupViewGroup)!;

			checkedView.SetOnCheckedChangeListener(this);
		}

		internal override void OnEntityChanged(CheckableGroup entity)
		{
			checkedView.Checked = entity.IsChecked;
			groupView.Group = entity.Group;
		}

		public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
		{
			// Writes into the bound entity object itself, so whatever holds that object sees the
			// toggle.
			Entity.IsChecked = isChecked;
		}
	}
}
