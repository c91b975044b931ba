// Stand-in for the saved-state part of Android.Views.View: OnSaveInstanceState/OnRestoreInstanceState and View.BaseSavedState.
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
	public partial class View
	{
		/// <summary>A plain view has nothing to save.</summary>
		protected virtual IParcelable? OnSaveInstanceState () => AbsSavedState.EmptyState;

		protected virtual void OnRestoreInstanceState (IParcelable? state)
		{
			if (state != null && state is not AbsSavedState)
				throw new ArgumentException ($"Wrong state class, expecting View State but received {state.GetType ()} instead.", nameof (state));
		}

		[Register ("android/view/View$BaseSavedState", DoNotGenerateAcw = true)]
		public class BaseSavedState : AbsSavedState
		{
			public BaseSavedState (IParcelable superState) : base (superState) { }

			public BaseSavedState (Parcel source) : base (source) { }
		}
	}
}
