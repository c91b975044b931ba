// Stand-in for Java.Nio.Charset.Charset and StandardCharsets: a named text encoding.
namespace Java.Nio.Charset
{
	public class Charset : Java.Lang.Object
	{
		internal Charset (System.Text.Encoding encoding)
		{
			Encoding = encoding;
		}

		internal System.Text.Encoding Encoding { get; }
	}

	public static class StandardCharsets
	{
		public static Charset Utf8 { get; } = new Charset (new System.Text.UTF8Encoding (false));
	}
}
