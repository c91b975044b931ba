/*
 * Final step of the configuration editor: it lists each configuration section with its completion
 * state and offers saving once all of them are complete. SetComplete updates the adapter and
 * recomputes IsComplete. OnIsCompleteChange then calls RefreshViews, which switches the ready and
 * incomplete texts and the done button, and refreshes the Save menu item through
 * InvalidateOptionsMenu. Clicking a section raises OnSectionClick with the section matching its
 * index, and Save raises OnSaveClick.
 */
using Android.Views;
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using Taltedex.Android.Core.Recycling;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Configurations
{
	class EditConfigurationSaveFragment : EditConfigurationItemFragment
	{
		// Implementation

		#region Fields

		TextView readyView;
		TextView incompleteView;
		RecyclerView sectionsRecyclerView;

		ImageButton backButton;
		ImageButton doneButton;

		EditConfigurationDrawerAdapter sectionsAdapter;

		#endregion

		#region Events

		internal delegate void SectionClick(ConfigurationSection section);
		internal event SectionClick OnSectionClick;
		internal delegate void SaveClick();
		internal event SaveClick OnSaveClick;

		#endregion

		#region Properties

		protected override int ViewResourceLayout => Resource.Layout.EditConfigurationSaveFragment;
		protected override int? BackViewResourceId => Resource.Id.EditConfigurationSaveFragmentBack;
		protected override int DoneViewResourceId => Resource.Id.EditConfigurationSaveFragmentDone;

		/// <summary>
		/// Back follows the value directly, but done is enabled only while IsComplete is also true.
		/// </summary>
		internal override bool IsNavigationEnabled
		{
			get => backButton.Enabled;
			set
			{
				backButton.Enabled = value;

				if (IsComplete)
				{
					doneButton.Enabled = value;
				}
				else
				{
					doneButton.Enabled = false;
				}
			}
		}

		#endregion

		#region Lifecycle

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Without this the fragment gets no options-menu callbacks, so the Save item would
			// never appear.
			HasOptionsMenu = true;

			sectionsAdapter = new EditConfigurationDrawerAdapter(Activity);

			// The adapter's own saved state comes back from the bundle, and only a fresh start
			// calls Initialize.
			if (savedInstanceState != null)
			{
				var adapterBundle = savedInstanceState.GetBundle(nameof(sectionsAdapter));
				sectionsAdapter.OnRestoreInstanceState(adapterBundle);
			}
			else
			{
				// Init with save placeholder off (no need for a placeholder on this view)
				sectionsAdapter.Initialize(false);
			}

			sectionsAdapter.OnEntityTargeted += OnSectionItemClick;
			// Keeps the texts, the done button and the menu in step with every IsComplete change.
			OnIsCompleteChange += OnSaveSectionIsCompleteChange;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			readyView = view.FindViewById<TextView>(Resource.Id.EditConfigurationSaveFragmentReadyInstructions);
			incompleteView = view.FindViewById<TextView>(Resource.Id.EditConfigurationSaveFragmentErrorInstructions);
			sectionsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.EditConfigurationSaveFragmentSectionsRecyclerView);
			// BackViewResourceId is always set in this class, so reading Value cannot fail.
			backButton = view.FindViewById<ImageButton>(BackViewResourceId.Value);
			doneButton = view.FindViewById<ImageButton>(DoneViewResourceId);

			return view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			sectionsRecyclerView.HasFixedSize = true;
			sectionsRecyclerView.SetAdapter(sectionsAdapter);

			RefreshViews();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutBundle(nameof(sectionsAdapter), sectionsAdapter.OnSaveInstanceState());
		}

		#endregion

		#region Sections Management

		internal void SetComplete(ConfigurationSection section, bool complete)
		{
			sectionsAdapter.SetComplete(section, complete);

			RefreshIsComplete();
		}

		/// <summary>
		/// Every item must be complete, and an empty adapter counts as complete. Each index is cast
		/// to ConfigurationSection, so item order must match the enum order. With three items where
		/// index 1 is incomplete, the loop stops at i = 1 and IsComplete becomes false.
		/// </summary>
		void RefreshIsComplete()
		{
			bool value = true;

			int lastSectionIndex = sectionsAdapter.ItemCount;
			for (int i = 0; i < lastSectionIndex; i++)
			{
				var section = (ConfigurationSection)i;
				if (!sectionsAdapter.IsComplete(section))
				{
					value = false;
					break;
				}
			}

			IsComplete = value;
		}

		#endregion

		#region Action Bar Management

		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);

			// Re-run after each InvalidateOptionsMenu from RefreshViews, so Save is visible only
			// while IsComplete is true.
			menu.FindItem(Resource.Id.Save).SetVisible(IsComplete);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.ConfigurationSaveFragment, menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.Save)
			{
				OnSaveClicked();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		#endregion

		#region SectionsAdapter

		void OnSectionItemClick(EditConfigurationDrawerItem entity, int index)
		{
			// Uses the same index-to-section mapping as RefreshIsComplete.
			var section = (ConfigurationSection)index;
			OnSectionClick?.Invoke(section);
		}

		#endregion

		#region Event Handlers

		void OnSaveClicked()
		{
			OnSaveClick?.Invoke();
		}

		void OnSaveSectionIsCompleteChange(bool oldValue, bool newValue)
		{
			RefreshViews();

		}

		#endregion

		#region Presentation

		void RefreshViews()
		{
			if (!IsComplete)
			{
				readyView.Visibility = ViewStates.Gone;
				incompleteView.Visibility = ViewStates.Visible;

				doneButton.Enabled = false;
			}
			else
			{
				readyView.Visibility = ViewStates.Visible;
				incompleteView.Visibility = ViewStates.Gone;
				doneButton.Enabled = true;
			}

			// Makes the activity rebuild its menu, so OnPrepareOptionsMenu updates the Save
			// visibility.
			Activity.InvalidateOptionsMenu();
		}

		#endregion
	}
}
