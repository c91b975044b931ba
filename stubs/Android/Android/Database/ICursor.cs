// Stand-in for Android.Database.ICursor: rows of a query read one position at a time.
namespace Android.Database
{
	public interface ICursor : Android.Runtime.IJavaObject
	{
		int Count { get; }

		bool MoveToNext ();

		bool MoveToFirst ();

		bool MoveToPosition (int position);

		int GetColumnIndex (string? columnName);

		bool IsNull (int columnIndex);

		int GetInt (int columnIndex);

		long GetLong (int columnIndex);

		string? GetString (int columnIndex);

		byte[]? GetBlob (int columnIndex);

		void Close ();
	}
}
