// Stand-in for Android.Database.MatrixCursor: a cursor over rows held in memory; query results of the SQLite stand-in come as one.
using System.Globalization;

namespace Android.Database
{
	public class MatrixCursor : Java.Lang.Object, ICursor
	{
		readonly string[] columnNames;
		readonly List<object?[]> rows = new List<object?[]> ();
		int position = -1;

		public MatrixCursor (string[] columnNames)
		{
			this.columnNames = columnNames;
		}

		public void AddRow (object?[] columnValues) => rows.Add (columnValues);

		public int Count => rows.Count;

		/// <summary>Moves to a row, or before the first or after the last one; true when on a row.</summary>
		public bool MoveToPosition (int position)
		{
			this.position = Math.Clamp (position, -1, rows.Count);
			return this.position >= 0 && this.position < rows.Count;
		}

		public bool MoveToNext () => MoveToPosition (position + 1);

		public bool MoveToFirst () => MoveToPosition (0);

		/// <summary>The column's index ignoring case, as SQLite names are; -1 when absent.</summary>
		public int GetColumnIndex (string? columnName)
			=> Array.FindIndex (columnNames, name => string.Equals (name, columnName, StringComparison.OrdinalIgnoreCase));

		object? Value (int columnIndex)
		{
			if (position < 0 || position >= rows.Count)
				throw new IndexOutOfRangeException ("The cursor is not on a row.");
			return rows [position] [columnIndex];
		}

		public bool IsNull (int columnIndex) => Value (columnIndex) == null;

		/// <summary>Numbers as SQLite converts them: null reads 0, text is parsed.</summary>
		public long GetLong (int columnIndex) => Value (columnIndex) switch {
			null => 0,
			string text => long.TryParse (text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : 0,
			byte[] => 0,
			var number => Convert.ToInt64 (number, CultureInfo.InvariantCulture)
		};

		public int GetInt (int columnIndex) => (int) GetLong (columnIndex);

		public string? GetString (int columnIndex) => Value (columnIndex) switch {
			null => null,
			byte[] blob => System.Text.Encoding.UTF8.GetString (blob),
			var value => Convert.ToString (value, CultureInfo.InvariantCulture)
		};

		public byte[]? GetBlob (int columnIndex) => Value (columnIndex) switch {
			null => null,
			byte[] blob => blob,
			var value => System.Text.Encoding.UTF8.GetBytes (Convert.ToString (value, CultureInfo.InvariantCulture)!)
		};

		public void Close () => rows.Clear ();
	}
}
