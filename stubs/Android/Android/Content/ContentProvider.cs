// Stand-in for Android.Content.ContentProvider and its [ContentProvider] attribute: the app's providers, reached through ContentResolver by authority.
using Android.Database;
using Android.OS;

namespace Android.Content
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ContentProviderAttribute : Attribute
	{
		public ContentProviderAttribute (string[] authorities)
		{
			Authorities = authorities;
		}

		public string[] Authorities { get; }

		public bool GrantUriPermissions { get; set; }
	}

	public abstract class ContentProvider : Java.Lang.Object
	{
		/// <summary>The app's context: one app runs on the device.</summary>
		public Context? Context => global::Android.Host.Device.Application;

		public abstract bool OnCreate ();

		/// <summary>A provider that serves no files says so, as Android's default does.</summary>
		public virtual ParcelFileDescriptor? OpenFile (global::Android.Net.Uri uri, string? mode)
			=> throw new Java.IO.FileNotFoundException ("No files supported by provider at " + uri);

		public abstract string? GetType (global::Android.Net.Uri uri);

		public abstract global::Android.Net.Uri? Insert (global::Android.Net.Uri uri, ContentValues? values);

		public abstract ICursor? Query (global::Android.Net.Uri uri, string[]? projection, string? selection, string[]? selectionArgs, string? sortOrder);

		public abstract int Update (global::Android.Net.Uri uri, ContentValues? values, string? selection, string[]? selectionArgs);

		public abstract int Delete (global::Android.Net.Uri uri, string? selection, string[]? selectionArgs);
	}
}
