// Stand-in for the Java class com.google.mms.pdu.PduPart: one body part, its content type, names, charset, headers and data.
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/PduPart")]
	public class PduPart
	{
		// Well-known parameter codes (WAP-230 table 38), with the high bit set; "Dep" ones are the WSP 1.1-1.3 codes.
		public const int PCharset = 0x81;
		public const int PDepName = 0x85;
		public const int PDepFilename = 0x86;
		public const int PCtMrType = 0x89;
		public const int PName = 0x97;
		public const int PFilename = 0x98;

		// Well-known part header codes (WAP-230 table 39), with the high bit set.
		public const int PContentLocation = 0x8E;
		public const int PDepContentDisposition = 0xAE;
		public const int PContentId = 0xC0;
		public const int PContentDisposition = 0xC5;

		public const int PDispositionAttachment = 0x81;

		/// <summary>The Content-Disposition values, coded from 0x80 on.</summary>
		public static readonly string[] Dispositions = { "from-data", "attachment", "inline" };

		int charset;
		byte[]? contentType, name, filename, contentLocation, contentId, contentDisposition, data;

		[JavaMember ("()V")]
		public PduPart () { }

		/// <summary>The MIBenum charset of a text part's data; 0 when unset.</summary>
		public int GetCharset () => charset;

		public void SetCharset (int value) => charset = value;

		[JavaMember ("getContentType.()[B")]
		public byte[]? GetContentType () => contentType;

		[JavaMember ("setContentType.([B)V")]
		public void SetContentType (byte[]? value) => contentType = value;

		public byte[]? GetName () => name;

		[JavaMember ("setName.([B)V")]
		public void SetName (byte[]? value) => name = value;

		[JavaMember ("getFilename.()[B")]
		public byte[]? GetFilename () => filename;

		[JavaMember ("setFilename.([B)V")]
		public void SetFilename (byte[]? value) => filename = value;

		public byte[]? GetContentLocation () => contentLocation;

		public void SetContentLocation (byte[]? value) => contentLocation = value;

		public byte[]? GetContentId () => contentId;

		public void SetContentId (byte[]? value) => contentId = value;

		/// <summary>"from-data", "attachment", "inline" or a token of its own.</summary>
		public byte[]? GetContentDisposition () => contentDisposition;

		public void SetContentDisposition (byte[]? value) => contentDisposition = value;

		[JavaMember ("getData.()[B")]
		public byte[]? GetData () => data;

		[JavaMember ("setData.([B)V")]
		public void SetData (byte[]? value) => data = value;
	}
}
