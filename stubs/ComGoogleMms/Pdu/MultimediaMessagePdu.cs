// Stand-in for the Java class com.google.mms.pdu.MultimediaMessagePdu: a PDU with recipients, subject, date and a multipart body.
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/MultimediaMessagePdu")]
	public class MultimediaMessagePdu : GenericPdu
	{
		PduBody? body;

		public MultimediaMessagePdu (PduHeaders headers, PduBody? body) : base (headers)
		{
			this.body = body;
		}

		protected MultimediaMessagePdu (int messageType) : base (messageType) { }

		[JavaMember ("getBody.()Lcom/google/mms/pdu/PduBody;")]
		public PduBody? GetBody () => body;

		[JavaMember ("setBody.(Lcom/google/mms/pdu/PduBody;)V")]
		public void SetBody (PduBody? value) => body = value;

		[JavaMember ("getTo.()[Lcom/google/mms/pdu/EncodedStringValue;")]
		public EncodedStringValue[]? GetTo () => Headers.GetEncodedStringValues (PduHeaders.To);

		[JavaMember ("addTo.(Lcom/google/mms/pdu/EncodedStringValue;)V")]
		public void AddTo (EncodedStringValue value) => Headers.AppendEncodedStringValue (value, PduHeaders.To);

		public EncodedStringValue? GetSubject () => Headers.GetEncodedStringValue (PduHeaders.Subject);

		public void SetSubject (EncodedStringValue value) => Headers.SetEncodedStringValue (value, PduHeaders.Subject);

		/// <summary>Seconds since 1970; -1 when unset.</summary>
		public long GetDate () => Headers.GetLongInteger (PduHeaders.Date);

		public void SetDate (long value) => Headers.SetLongInteger (value, PduHeaders.Date);
	}
}
