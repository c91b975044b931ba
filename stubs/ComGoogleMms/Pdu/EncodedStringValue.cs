// Stand-in for the Java class com.google.mms.pdu.EncodedStringValue: a text's bytes and the MIBenum charset they are in (WAP-230 Encoded-string-value).
using System.Text;
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/EncodedStringValue")]
	public class EncodedStringValue
	{
		byte[] data;
		readonly int characterSet;

		[JavaMember ("(I[B)V")]
		public EncodedStringValue (int charset, byte[] data)
		{
			this.data = (byte[]) (data ?? throw new ArgumentNullException (nameof (data))).Clone ();
			characterSet = charset;
		}

		[JavaMember ("([B)V")]
		public EncodedStringValue (byte[] data) : this (CharacterSets.DefaultCharset, data) { }

		[JavaMember ("(Ljava/lang/String;)V")]
		public EncodedStringValue (string data) : this (CharacterSets.DefaultCharset, Encoding.UTF8.GetBytes (data)) { }

		public int GetCharacterSet () => characterSet;

		[JavaMember ("getTextString.()[B")]
		public byte[] GetTextString () => (byte[]) data.Clone ();

		public void SetTextString (byte[] textString) => data = (byte[]) textString.Clone ();

		/// <summary>The text in its charset; any charset means the platform's (UTF-8), an unknown one ISO-8859-1.</summary>
		[JavaMember ("getString.()Ljava/lang/String;")]
		public string GetString ()
		{
			var encoding = CharacterSets.GetEncoding (characterSet) ?? (characterSet == CharacterSets.AnyCharset ? Encoding.UTF8 : Encoding.Latin1);
			return encoding.GetString (data);
		}
	}
}
