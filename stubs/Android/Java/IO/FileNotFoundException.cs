// Stand-in for Java.IO.FileNotFoundException: a file that could not be opened.
namespace Java.IO
{
	public class FileNotFoundException : Java.Lang.Exception
	{
		public FileNotFoundException (string? message) : base (message) { }
	}
}
