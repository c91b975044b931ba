// Stand-in for Java.IO.FileInputStream and FileOutputStream: byte streams over a file on the device's disk.
namespace Java.IO
{
	public class FileInputStream : Java.Lang.Object
	{
		readonly System.IO.FileStream stream;

		public FileInputStream (File file)
		{
			stream = new System.IO.FileStream (file.Path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		}

		/// <summary>Reads up to the buffer's length; -1 at the end of the file.</summary>
		public int Read (byte[] b)
		{
			var count = stream.Read (b, 0, b.Length);
			return count == 0 && b.Length > 0 ? -1 : count;
		}

		public void Close () => stream.Dispose ();

		protected override void Dispose (bool disposing)
		{
			if (disposing)
				Close ();
		}
	}

	public class FileOutputStream : Java.Lang.Object
	{
		readonly System.IO.FileStream stream;

		/// <summary>Creates the file or empties it, as Java does.</summary>
		public FileOutputStream (File file)
		{
			stream = new System.IO.FileStream (file.Path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
		}

		public void Write (byte[] b) => stream.Write (b, 0, b.Length);

		public void Close () => stream.Dispose ();

		protected override void Dispose (bool disposing)
		{
			if (disposing)
				Close ();
		}
	}
}
