// Stand-in for the Java class com.google.mms.pdu.RetrieveConf: m-retrieve-conf, the MMS itself as the carrier serves it.
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/RetrieveConf")]
	public class RetrieveConf : MultimediaMessagePdu
	{
		public RetrieveConf () : base (PduHeaders.MessageTypeRetrieveConf) { }

		public RetrieveConf (PduHeaders headers, PduBody? body) : base (headers, body) { }
	}
}
