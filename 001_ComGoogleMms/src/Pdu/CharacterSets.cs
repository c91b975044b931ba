using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']"
	[global::Android.Runtime.Register("com/google/mms/pdu/CharacterSets", DoNotGenerateAcw = true)]
	public class CharacterSets : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ANY_CHARSET']"
		[Register ("ANY_CHARSET")]
		public const int AnyCharset = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='BIG5']"
		[Register ("BIG5")]
		public const int Big5 = (int) 2026;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='DEFAULT_CHARSET']"
		[Register ("DEFAULT_CHARSET")]
		public const int DefaultCharset = (int) 106;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='DEFAULT_CHARSET_NAME']"
		[Register ("DEFAULT_CHARSET_NAME")]
		public const string DefaultCharsetName = (string) "utf-8";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_1']"
		[Register ("ISO_8859_1")]
		public const int Iso88591 = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_2']"
		[Register ("ISO_8859_2")]
		public const int Iso88592 = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_3']"
		[Register ("ISO_8859_3")]
		public const int Iso88593 = (int) 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_4']"
		[Register ("ISO_8859_4")]
		public const int Iso88594 = (int) 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_5']"
		[Register ("ISO_8859_5")]
		public const int Iso88595 = (int) 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_6']"
		[Register ("ISO_8859_6")]
		public const int Iso88596 = (int) 9;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_7']"
		[Register ("ISO_8859_7")]
		public const int Iso88597 = (int) 10;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_8']"
		[Register ("ISO_8859_8")]
		public const int Iso88598 = (int) 11;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='ISO_8859_9']"
		[Register ("ISO_8859_9")]
		public const int Iso88599 = (int) 12;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ANY_CHARSET']"
		[Register ("MIMENAME_ANY_CHARSET")]
		public const string MimenameAnyCharset = (string) "*";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_BIG5']"
		[Register ("MIMENAME_BIG5")]
		public const string MimenameBig5 = (string) "big5";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_1']"
		[Register ("MIMENAME_ISO_8859_1")]
		public const string MimenameIso88591 = (string) "iso-8859-1";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_2']"
		[Register ("MIMENAME_ISO_8859_2")]
		public const string MimenameIso88592 = (string) "iso-8859-2";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_3']"
		[Register ("MIMENAME_ISO_8859_3")]
		public const string MimenameIso88593 = (string) "iso-8859-3";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_4']"
		[Register ("MIMENAME_ISO_8859_4")]
		public const string MimenameIso88594 = (string) "iso-8859-4";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_5']"
		[Register ("MIMENAME_ISO_8859_5")]
		public const string MimenameIso88595 = (string) "iso-8859-5";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_6']"
		[Register ("MIMENAME_ISO_8859_6")]
		public const string MimenameIso88596 = (string) "iso-8859-6";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_7']"
		[Register ("MIMENAME_ISO_8859_7")]
		public const string MimenameIso88597 = (string) "iso-8859-7";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_8']"
		[Register ("MIMENAME_ISO_8859_8")]
		public const string MimenameIso88598 = (string) "iso-8859-8";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_ISO_8859_9']"
		[Register ("MIMENAME_ISO_8859_9")]
		public const string MimenameIso88599 = (string) "iso-8859-9";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_SHIFT_JIS']"
		[Register ("MIMENAME_SHIFT_JIS")]
		public const string MimenameShiftJis = (string) "shift_JIS";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_UCS2']"
		[Register ("MIMENAME_UCS2")]
		public const string MimenameUcs2 = (string) "iso-10646-ucs-2";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_US_ASCII']"
		[Register ("MIMENAME_US_ASCII")]
		public const string MimenameUsAscii = (string) "us-ascii";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_UTF_16']"
		[Register ("MIMENAME_UTF_16")]
		public const string MimenameUtf16 = (string) "utf-16";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='MIMENAME_UTF_8']"
		[Register ("MIMENAME_UTF_8")]
		public const string MimenameUtf8 = (string) "utf-8";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='SHIFT_JIS']"
		[Register ("SHIFT_JIS")]
		public const int ShiftJis = (int) 17;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='UCS2']"
		[Register ("UCS2")]
		public const int Ucs2 = (int) 1000;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='US_ASCII']"
		[Register ("US_ASCII")]
		public const int UsAscii = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='UTF_16']"
		[Register ("UTF_16")]
		public const int Utf16 = (int) 1015;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/field[@name='UTF_8']"
		[Register ("UTF_8")]
		public const int Utf8 = (int) 106;
		/// <summary>
		/// Both static lookups resolve through this peer table for
		/// "com/google/mms/pdu/CharacterSets". The class is never constructed from managed code,
		/// because the only constructor wraps an existing handle.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/CharacterSets", typeof (CharacterSets));

		internal
		static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected CharacterSets (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/method[@name='getMibEnumValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getMibEnumValue", "(Ljava/lang/String;)I", "")]
		public unsafe static int GetMibEnumValue (string mimeName)
		{
			// The Java string is a local reference, and it must be freed on every path, even when
			// the call throws.
			IntPtr native_mimeName = global::Android.Runtime.JNIEnv.NewString (mimeName);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mimeName);
				// Turns a MIME name into its numeric code. For example, "utf-8" should give 106,
				// matching Utf8 and DefaultCharset above. Behaviour for unknown or null names is
				// decided by the Java method.
				int __rm = _members.StaticMethods.InvokeInt32Method ("getMibEnumValue.(Ljava/lang/String;)I", __args);
			// The value is returned inside the try block, so the finally block still frees the
			// string after the result is taken.
			return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mimeName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='CharacterSets']/method[@name='getMimeName' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getMimeName", "(I)Ljava/lang/String;", "")]
		public unsafe static string GetMimeName (int mibEnumValue)
		{
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (mibEnumValue);
			// Turns a numeric code into its MIME name. Both Utf8 and DefaultCharset are 106, so a
			// round trip through either one leads to the same name.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getMimeName.(I)Ljava/lang/String;", __args);
			// The returned local reference is owned here and freed after conversion. A null Java
			// result gives a null managed string.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
