// Stand-in for Android.Database.Sqlite.SQLiteDatabase: a real SQLite database file, through Microsoft.Data.Sqlite; as on Android, foreign keys are off and arguments are bound as text.
using System.Text;
using Android.Content;
using Microsoft.Data.Sqlite;

namespace Android.Database.Sqlite
{
	public sealed class SQLiteDatabase : Java.Lang.Object
	{
		public interface ICursorFactory { }

		readonly SqliteConnection connection;
		SqliteTransaction? transaction;

		internal SQLiteDatabase (string? path)
		{
			connection = new SqliteConnection (new SqliteConnectionStringBuilder { DataSource = path ?? ":memory:", Pooling = false, ForeignKeys = false }.ToString ());
			connection.Open ();
		}

		/// <summary>The schema version the app's helper keeps (PRAGMA user_version).</summary>
		internal int Version {
			get => (int) (long) Command ("pragma user_version", null).ExecuteScalar ()!;
			set => Command ($"pragma user_version = {value}", null).ExecuteNonQuery ();
		}

		internal void BeginTransaction () => transaction = connection.BeginTransaction ();

		internal void EndTransaction (bool successful)
		{
			if (successful)
				transaction!.Commit ();
			transaction!.Dispose ();
			transaction = null;
		}

		/// <summary>A command whose '?' placeholders (outside quotes) are numbered and bound to the arguments in order.</summary>
		SqliteCommand Command (string sql, IEnumerable<object?>? arguments)
		{
			var command = connection.CreateCommand ();
			command.Transaction = transaction;
			var text = new StringBuilder ();
			var quote = '\0';
			var count = 0;
			foreach (var c in sql) {
				text.Append (c);
				if (quote != '\0')
					quote = c == quote ? '\0' : quote;
				else if (c == '\'' || c == '"')
					quote = c;
				else if (c == '?')
					text.Append (++count);
			}
			command.CommandText = text.ToString ();
			var index = 0;
			foreach (var argument in arguments ?? Enumerable.Empty<object?> ())
				command.Parameters.AddWithValue ("?" + ++index, argument switch { null => DBNull.Value, bool b => b ? 1L : 0L, var value => value });
			return command;
		}

		public void ExecSQL (string sql)
		{
			lock (connection)
				Command (sql, null).ExecuteNonQuery ();
		}

		/// <summary>The whole result, read at once into a cursor.</summary>
		public ICursor RawQuery (string sql, string[]? selectionArgs)
		{
			lock (connection) {
				using var reader = Command (sql, selectionArgs).ExecuteReader ();
				var cursor = new MatrixCursor (Enumerable.Range (0, reader.FieldCount).Select (reader.GetName).ToArray ());
				while (reader.Read ())
					cursor.AddRow (Enumerable.Range (0, reader.FieldCount).Select (i => reader.IsDBNull (i) ? null : reader.GetValue (i)).ToArray ());
				return cursor;
			}
		}

		/// <summary>Inserts a row and gives its row id; a failed insert throws.</summary>
		public long InsertOrThrow (string table, string? nullColumnHack, ContentValues? initialValues)
		{
			var values = initialValues?.Values ?? new Dictionary<string, object?> ();
			var sql = values.Count == 0 ? $"insert into {table} ({nullColumnHack}) values (null)"
				: $"insert into {table} ({string.Join (", ", values.Keys)}) values ({string.Join (", ", values.Keys.Select (_ => "?"))})";
			lock (connection) {
				Command (sql, values.Values).ExecuteNonQuery ();
				return (long) Command ("select last_insert_rowid()", null).ExecuteScalar ()!;
			}
		}

		/// <summary>Updates the rows the clause selects; gives how many.</summary>
		public int Update (string table, ContentValues? values, string? whereClause, string[]? whereArgs)
		{
			var columns = values!.Values;
			var sql = $"update {table} set {string.Join (", ", columns.Keys.Select (key => key + " = ?"))}" + (string.IsNullOrEmpty (whereClause) ? "" : " where " + whereClause);
			lock (connection)
				return Command (sql, columns.Values.Concat (whereArgs ?? Array.Empty<string> ())).ExecuteNonQuery ();
		}

		/// <summary>Deletes the rows the clause selects (all when there is none); gives how many.</summary>
		public int Delete (string table, string? whereClause, string[]? whereArgs)
		{
			var sql = $"delete from {table}" + (string.IsNullOrEmpty (whereClause) ? "" : " where " + whereClause);
			lock (connection)
				return Command (sql, whereArgs).ExecuteNonQuery ();
		}
	}
}
