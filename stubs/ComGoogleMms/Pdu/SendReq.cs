// Stand-in for the Java class com.google.mms.pdu.SendReq: m-send-req, an MMS the phone sends.
using System.Text;
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/SendReq")]
	public class SendReq : MultimediaMessagePdu
	{
		/// <summary>A new m-send-req: a multipart/related body, From left for the carrier to insert, and a new transaction id.</summary>
		[JavaMember ("()V")]
		public SendReq () : base (PduHeaders.MessageTypeSendReq)
		{
			Headers.SetTextString (Encoding.ASCII.GetBytes ("application/vnd.wap.multipart.related"), PduHeaders.ContentType);
			SetFrom (new EncodedStringValue (Encoding.ASCII.GetBytes (PduHeaders.FromInsertAddressTokenStr)));
			Headers.SetTextString (Encoding.ASCII.GetBytes (Guid.NewGuid ().ToString ("N")), PduHeaders.TransactionId);
		}

		public SendReq (PduHeaders headers, PduBody? body) : base (headers, body) { }
	}
}
