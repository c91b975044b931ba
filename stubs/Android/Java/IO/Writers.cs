// Stand-in for Java.IO.Writer, OutputStreamWriter and BufferedWriter: text written through a charset into a stream.
namespace Java.IO
{
	public abstract class Writer : Java.Lang.Object
	{
		public Writer Append (string? csq)
		{
			WriteText (csq ?? "null");
			return this;
		}

		private protected abstract void WriteText (string text);

		public abstract void Close ();

		protected override void Dispose (bool disposing)
		{
			if (disposing)
				Close ();
		}
	}

	public class OutputStreamWriter : Writer
	{
		readonly System.IO.StreamWriter writer;

		public OutputStreamWriter (System.IO.Stream @out, Java.Nio.Charset.Charset cs)
		{
			writer = new System.IO.StreamWriter (@out, cs.Encoding);
		}

		private protected override void WriteText (string text) => writer.Write (text);

		/// <summary>Flushes and closes the stream; closing again does nothing.</summary>
		public override void Close () => writer.Dispose ();
	}

	public class BufferedWriter : Writer
	{
		readonly Writer @out;
		readonly System.Text.StringBuilder buffer = new System.Text.StringBuilder ();

		public BufferedWriter (Writer @out)
		{
			this.@out = @out;
		}

		private protected override void WriteText (string text) => buffer.Append (text);

		/// <summary>Android's line separator.</summary>
		public void NewLine () => buffer.Append ('\n');

		/// <summary>Hands the buffered text on, then closes the writer underneath.</summary>
		public override void Close ()
		{
			if (buffer.Length > 0) {
				@out.Append (buffer.ToString ());
				buffer.Clear ();
			}
			@out.Close ();
		}
	}
}
