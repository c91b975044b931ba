// Stand-in for Android.OS.Parcel, IParcelable, IParcelableCreator and ParcelableWriteFlags: values written in order and read back in the same order.
using Android.Runtime;

namespace Android.OS
{
	public interface IParcelable : IJavaObject
	{
		void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
	}

	/// <summary>What Java looks up as a parcelable class's CREATOR to read it back from a parcel.</summary>
	public interface IParcelableCreator : IJavaObject
	{
		Java.Lang.Object? CreateFromParcel (Parcel? source);
		Java.Lang.Object[]? NewArray (int size);
	}

	[Flags]
	public enum ParcelableWriteFlags
	{
		None = 0,
		ReturnValue = 1
	}

	public sealed class Parcel : Java.Lang.Object
	{
		readonly Queue<object?> written = new Queue<object?> ();

		Parcel () { }

		public static Parcel Obtain () => new Parcel ();

		public void WriteBundle (Bundle? val) => Write (val);

		/// <summary>Where a parcelable writes itself.</summary>
		internal void Write (object? value) => written.Enqueue (value);

		public Bundle? ReadBundle () => (Bundle?) written.Dequeue ();
	}
}
