// Stand-in for Android.Views.AbsSavedState: a view's saved state that carries its base class's state along; kept as an object, its super state is not parcelled.
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/AbsSavedState", DoNotGenerateAcw = true)]
	public abstract class AbsSavedState : Java.Lang.Object, IParcelable
	{
		/// <summary>The state of a view with nothing to save.</summary>
		public static readonly AbsSavedState EmptyState = new EmptySavedState ();

		AbsSavedState () { }

		/// <summary>The empty state stands for "nothing", so it comes back as a null super state, as on Android.</summary>
		protected AbsSavedState (IParcelable superState)
		{
			if (superState == null)
				throw new ArgumentNullException (nameof (superState), "superState must not be null");
			SuperState = superState != EmptyState ? superState : null;
		}

		/// <summary>The stand-in Parcel does not carry parcelables, so a state read from one has an empty super state.</summary>
		protected AbsSavedState (Parcel source) { SuperState = EmptyState; }

		public IParcelable? SuperState { get; }

		public virtual void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) { }

		sealed class EmptySavedState : AbsSavedState
		{
		}
	}
}
