// Stand-in for the Java class com.google.mms.pdu.NotificationInd: m-notification-ind, the WAP push telling where an MMS waits.
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/NotificationInd")]
	public class NotificationInd : GenericPdu
	{
		public NotificationInd () : base (PduHeaders.MessageTypeNotificationInd) { }

		public NotificationInd (PduHeaders headers) : base (headers) { }

		[JavaMember ("getContentLocation.()[B")]
		public byte[]? GetContentLocation () => Headers.GetTextString (PduHeaders.ContentLocation);

		public void SetContentLocation (byte[] value) => Headers.SetTextString (value, PduHeaders.ContentLocation);

		/// <summary>Seconds since 1970 (a relative expiry is counted from its parsing); -1 when unset.</summary>
		[JavaMember ("getExpiry.()J")]
		public long GetExpiry () => Headers.GetLongInteger (PduHeaders.Expiry);

		public void SetExpiry (long value) => Headers.SetLongInteger (value, PduHeaders.Expiry);

		public void SetMessageSize (long value) => Headers.SetLongInteger (value, PduHeaders.MessageSize);

		/// <summary>"personal", "advertisement", "informational", "auto" or a token of its own.</summary>
		public void SetMessageClass (byte[] value) => Headers.SetTextString (value, PduHeaders.MessageClass);

		public void SetTransactionId (byte[] value) => Headers.SetTextString (value, PduHeaders.TransactionId);
	}
}
