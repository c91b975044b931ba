// Stand-in for Android.OS.Bundle: a map from keys to values of the kinds the app puts in it (nested bundles, arrays, parcelables).
using Android.Runtime;

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object, IParcelable
	{
		readonly Dictionary<string, object?> values = new Dictionary<string, object?> ();

		public Bundle () { }

		public bool ContainsKey (string? key) => key != null && values.ContainsKey (key);

		public ICollection<string> KeySet () => values.Keys.ToList ();

		public void Remove (string? key)
		{
			if (key != null)
				values.Remove (key);
		}

		/// <summary>The value under the key if it is of the asked kind, else the default, as Android's getters do.</summary>
		internal T Get<T> (string? key, T defaultValue)
			=> key != null && values.TryGetValue (key, out var value) && value is T typed ? typed : defaultValue;

		/// <summary>
		/// A null key is dropped here, while Android's bundle stores a value under the null key.
		/// </summary>
		internal void Put (string? key, object? value)
		{
			if (key != null)
				values [key] = value;
		}

		public void PutBoolean (string? key, bool value) => Put (key, value);
		public bool GetBoolean (string? key) => Get (key, false);
		public bool GetBoolean (string? key, bool defaultValue) => Get (key, defaultValue);

		public void PutInt (string? key, int value) => Put (key, value);
		public int GetInt (string? key) => Get (key, 0);
		public int GetInt (string? key, int defaultValue) => Get (key, defaultValue);

		public void PutLong (string? key, long value) => Put (key, value);
		public long GetLong (string? key) => Get (key, 0L);
		public long GetLong (string? key, long defaultValue) => Get (key, defaultValue);

		public void PutString (string? key, string? value) => Put (key, value);
		public string? GetString (string? key) => Get<string?> (key, null);

		public void PutBundle (string? key, Bundle? value) => Put (key, value);
		public Bundle? GetBundle (string? key) => Get<Bundle?> (key, null);

		public void PutIntArray (string? key, int[]? value) => Put (key, value);
		public int[]? GetIntArray (string? key) => Get<int[]?> (key, null);

		public void PutLongArray (string? key, long[]? value) => Put (key, value);
		public long[]? GetLongArray (string? key) => Get<long[]?> (key, null);

		public void PutStringArray (string? key, string[]? value) => Put (key, value);
		public string[]? GetStringArray (string? key) => Get<string[]?> (key, null);

		public void PutParcelableArray (string? key, IParcelable[]? value) => Put (key, value);
		public IParcelable[]? GetParcelableArray (string? key) => Get<IParcelable[]?> (key, null);

		/// <summary>Adds every value of another bundle, as Intent.PutExtras does.</summary>
		internal void PutAll (Bundle bundle)
		{
			foreach (var pair in bundle.values)
				values [pair.Key] = pair.Value;
		}

		public void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) => dest.WriteBundle (this);
	}
}
