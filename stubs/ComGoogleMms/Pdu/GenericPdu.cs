// Stand-in for the Java class com.google.mms.pdu.GenericPdu: a PDU's headers, with what every message type has (type, MMS version, From).
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/GenericPdu")]
	public class GenericPdu
	{
		public GenericPdu (PduHeaders headers)
		{
			Headers = headers;
		}

		/// <summary>A new PDU of a message type, at the current MMS version.</summary>
		protected GenericPdu (int messageType) : this (new PduHeaders ())
		{
			Headers.SetOctet (messageType, PduHeaders.MessageType);
			Headers.SetOctet (PduHeaders.CurrentMmsVersion, PduHeaders.MmsVersion);
		}

		public PduHeaders Headers { get; }

		[JavaMember ("getFrom.()Lcom/google/mms/pdu/EncodedStringValue;")]
		public EncodedStringValue? GetFrom () => Headers.GetEncodedStringValue (PduHeaders.From);

		public void SetFrom (EncodedStringValue value) => Headers.SetEncodedStringValue (value, PduHeaders.From);
	}
}
