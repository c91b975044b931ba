// Stand-in for Mono.Android's Java.IO byte array streams, as peers of Java-side System.IO.MemoryStream values.
using Android.Runtime;

namespace Java.IO
{
	[Register ("java/io/ByteArrayInputStream", DoNotGenerateAcw = true)]
	public class ByteArrayInputStream : Java.Lang.Object
	{
		/// <summary>
		/// Copies buf; Java's stream reads the caller's array itself.
		/// </summary>
		public ByteArrayInputStream (byte[] buf) : base (JNIEnv.ToHandle (new System.IO.MemoryStream ((byte[]) buf.Clone (), false)), JniHandleOwnership.DoNotTransfer) { }
		protected ByteArrayInputStream (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("java/io/ByteArrayOutputStream", DoNotGenerateAcw = true)]
	public class ByteArrayOutputStream : Java.Lang.Object
	{
		public ByteArrayOutputStream () : base (JNIEnv.ToHandle (new System.IO.MemoryStream ()), JniHandleOwnership.DoNotTransfer) { }
		protected ByteArrayOutputStream (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public byte[] ToByteArray () => ((System.IO.MemoryStream) JNIEnv.FromHandle (Handle)!).ToArray ();
	}
}
