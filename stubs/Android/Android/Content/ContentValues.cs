// Stand-in for Android.Content.ContentValues: the column values of one row to insert or update.
namespace Android.Content
{
	public sealed class ContentValues : Java.Lang.Object
	{
		readonly Dictionary<string, object?> values = new Dictionary<string, object?> ();

		public ContentValues () { }

		public void Put (string key, string? value) => values [key] = value;
		public void Put (string key, int value) => values [key] = value;
		public void Put (string key, long value) => values [key] = value;
		public void Put (string key, bool value) => values [key] = value;
		public void Put (string key, byte[]? value) => values [key] = value;
		public void PutNull (string key) => values [key] = null;

		/// <summary>The columns and their values, in the order they were put.</summary>
		internal IReadOnlyDictionary<string, object?> Values => values;
	}
}
