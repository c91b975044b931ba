// Stand-in for the Java class com.google.mms.pdu.CharacterSets: the IANA MIBenum numbers an encoded string names its charset by.
using System.Text;

namespace Com.Google.Mms.JavaSide.Pdu
{
	public static class CharacterSets
	{
		public const int AnyCharset = 0;
		public const int Utf8 = 106;
		public const int DefaultCharset = Utf8;

		static CharacterSets ()
		{
			// ISO-8859-2 to -9, Shift_JIS and Big5 come from the code page provider.
			Encoding.RegisterProvider (CodePagesEncodingProvider.Instance);
		}

		/// <summary>The encoding of a MIBenum number; null for one the library doesn't know.</summary>
		public static Encoding? GetEncoding (int mibEnumValue)
		{
			string? name = mibEnumValue switch {
				3 => "us-ascii",
				>= 4 and <= 12 => "iso-8859-" + (mibEnumValue - 3),
				17 => "shift_jis",
				Utf8 => "utf-8",
				// ISO-10646-UCS-2 and UTF-16 without a byte order mark are big-endian.
				1000 or 1015 => "utf-16BE",
				2026 => "big5",
				_ => null,
			};
			return name == null ? null : Encoding.GetEncoding (name);
		}
	}
}
