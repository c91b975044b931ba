// Stand-in for Android's contacts provider (authority com.android.contacts): answers the app's queries from the device's address book; the device registers it with ContentResolver.
using System.Text.RegularExpressions;
using Android.Content;
using Android.Database;
using Android.Telephony;

namespace Android.Host
{
	public sealed class ContactsProvider : ContentProvider
	{
		public const string Authority = "com.android.contacts";

		public override bool OnCreate () => true;

		public override string? GetType (global::Android.Net.Uri uri) => null;

		/// <summary>
		/// Rows of "contacts" (one a contact: _id, display_name), "phone_lookup/&lt;number&gt;" (the
		/// contacts with a number that compares equal) or "data/&lt;id&gt;" (one number or address:
		/// _id, contact_id, display_name, data1), with the projection's columns, filtered by a
		/// "column = ?" selection. Needs READ_CONTACTS, as on Android, or a picker's grant of the URI.
		/// </summary>
		public override ICursor? Query (global::Android.Net.Uri uri, string []? projection, string? selection, string []? selectionArgs, string? sortOrder)
		{
			if (!Device.GrantedUris.Contains (uri))
				Device.EnforcePermission (global::Android.Manifest.Permission.ReadContacts, "Reading contacts");
			var segments = (uri.Path ?? "").Split ('/', StringSplitOptions.RemoveEmptyEntries);
			IEnumerable<Device.Contact> entries = segments.FirstOrDefault () switch {
				"contacts" => Device.Contacts.DistinctBy (c => c.Id),
				"phone_lookup" => Device.Contacts.Where (c => !c.Address.Contains ('@') && PhoneNumberUtils.Compare (Context!, c.Address, uri.LastPathSegment)).DistinctBy (c => c.Id),
				"data" => Device.Contacts.Where (c => c.DataId.ToString () == segments.ElementAtOrDefault (1)),
				_ => throw new NotSupportedException ("Unknown contacts URI " + uri),
			};
			var isData = segments [0] == "data";
			object? Column (Device.Contact contact, string column) => column switch {
				"_id" => isData ? contact.DataId : contact.Id,
				"contact_id" => contact.Id,
				"display_name" => contact.Name,
				"data1" => contact.Address,
				_ => throw new ArgumentException ("Invalid column " + column),
			};
			if (selection != null) {
				var match = Regex.Match (selection, @"^\s*(\w+)\s*=\s*\?\s*$");
				if (!match.Success)
					throw new NotSupportedException ("Unsupported selection " + selection);
				entries = entries.Where (c => Convert.ToString (Column (c, match.Groups [1].Value)) == selectionArgs! [0]);
			}
			var columns = projection ?? new [] { "_id", "display_name" };
			var cursor = new MatrixCursor (columns);
			foreach (var entry in entries)
				cursor.AddRow (columns.Select (column => Column (entry, column)).ToArray ());
			return cursor;
		}

		public override global::Android.Net.Uri? Insert (global::Android.Net.Uri uri, ContentValues? values) => throw new NotSupportedException ();

		public override int Update (global::Android.Net.Uri uri, ContentValues? values, string? selection, string []? selectionArgs) => throw new NotSupportedException ();

		public override int Delete (global::Android.Net.Uri uri, string? selection, string []? selectionArgs) => throw new NotSupportedException ();
	}
}
