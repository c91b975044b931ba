// Stand-in for Android.OS.ParcelFileDescriptor and ParcelFileMode: an open file handed from a content provider to its reader or writer.
namespace Android.OS
{
	[Flags]
	public enum ParcelFileMode
	{
		Append = 0x02000000,
		Truncate = 0x04000000,
		Create = 0x08000000,
		ReadOnly = 0x10000000,
		WriteOnly = 0x20000000,
		ReadWrite = 0x30000000
	}

	public class ParcelFileDescriptor : Java.Lang.Object
	{
		ParcelFileDescriptor (System.IO.FileStream stream)
		{
			Stream = stream;
		}

		/// <summary>The open file; whoever the descriptor is handed to reads or writes it.</summary>
		internal System.IO.FileStream Stream { get; }

		/// <summary>Opens the file in the mode; a missing file throws unless the mode creates it.</summary>
		public static ParcelFileDescriptor Open (Java.IO.File file, ParcelFileMode mode)
		{
			var access = (mode & ParcelFileMode.ReadWrite) switch {
				ParcelFileMode.ReadOnly => System.IO.FileAccess.Read,
				ParcelFileMode.WriteOnly => System.IO.FileAccess.Write,
				_ => System.IO.FileAccess.ReadWrite
			};
			var create = mode.HasFlag (ParcelFileMode.Create);
			var fileMode = mode.HasFlag (ParcelFileMode.Truncate) ? (create ? System.IO.FileMode.Create : System.IO.FileMode.Truncate)
				: mode.HasFlag (ParcelFileMode.Append) ? System.IO.FileMode.Append
				: create ? System.IO.FileMode.OpenOrCreate : System.IO.FileMode.Open;
			if (!create && !System.IO.File.Exists (file.Path))
				throw new Java.IO.FileNotFoundException (file.Path);
			return new ParcelFileDescriptor (new System.IO.FileStream (file.Path, fileMode, access));
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing)
				Stream.Dispose ();
		}
	}
}
