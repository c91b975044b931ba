// Stand-in for the Java class com.google.mms.pdu.PduBody: the parts of a multipart message body, in order.
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/PduBody")]
	public class PduBody
	{
		readonly List<PduPart> parts = new List<PduPart> ();

		[JavaMember ("()V")]
		public PduBody () { }

		[JavaMember ("addPart.(Lcom/google/mms/pdu/PduPart;)Z")]
		public bool AddPart (PduPart part)
		{
			parts.Add (part ?? throw new ArgumentNullException (nameof (part)));
			return true;
		}

		[JavaMember ("getPart.(I)Lcom/google/mms/pdu/PduPart;")]
		public PduPart GetPart (int index) => parts [index];

		[JavaMember ("getPartsNum.()I")]
		public int GetPartsNum () => parts.Count;
	}
}
