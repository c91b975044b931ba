// Stand-in for AndroidX.Work.Data: the typed key-value input, output and progress of work; a getter gives its default when the key holds another type.
namespace AndroidX.Work
{
	public sealed class Data : Java.Lang.Object
	{
		readonly Dictionary<string, object?> values;

		Data (Dictionary<string, object?> values) { this.values = values; }

		internal static Data Empty { get; } = new Data (new Dictionary<string, object?> ());

		T Get<T> (string key, T defaultValue) => values.TryGetValue (key, out var value) && value is T typed ? typed : defaultValue;

		public bool GetBoolean (string key, bool defaultValue) => Get (key, defaultValue);
		public int GetInt (string key, int defaultValue) => Get (key, defaultValue);
		public long GetLong (string key, long defaultValue) => Get (key, defaultValue);
		public string? GetString (string key) => Get<string?> (key, null);
		public string []? GetStringArray (string key) => (string []?) Get<string?[]?> (key, null)?.Clone ();
		public byte []? GetByteArray (string key) => (byte []?) Get<byte []?> (key, null)?.Clone ();

		public sealed class Builder : Java.Lang.Object
		{
			readonly Dictionary<string, object?> values = new Dictionary<string, object?> ();

			public Builder () { }

			Builder Put (string key, object? value)
			{
				values [key] = value;
				return this;
			}

			public Builder PutBoolean (string key, bool value) => Put (key, value);
			public Builder PutInt (string key, int value) => Put (key, value);
			public Builder PutLong (string key, long value) => Put (key, value);
			public Builder PutString (string key, string? value) => Put (key, value);
			public Builder PutStringArray (string key, string? [] value) => Put (key, value.Clone ());
			public Builder PutByteArray (string key, byte [] value) => Put (key, value.Clone ());

			/// <summary>
			/// Builds any size; WorkManager throws when the serialized data exceeds its limit.
			/// </summary>
			public Data Build () => new Data (new Dictionary<string, object?> (values));
		}
	}
}
