/*
 * Lets managed code create the Java com/google/mms/pdu/Base64 class and call its static
 * decodeBase64 through JNI. Each call is resolved in the shared _members table by a
 * "name.signature" key. DecodeBase64 copies the input into a fresh Java array, calls Java, and
 * converts the returned array to managed bytes. It then copies the Java input back over the
 * caller's array before freeing it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='Base64']"
	[global::Android.Runtime.Register("com/google/mms/pdu/Base64", DoNotGenerateAcw = true)]
	public class Base64 : global::Java.Lang.Object
	{
		/// <summary>
		/// Shared lookup table for this Java class; every member below finds its JNI class and
		/// method through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/Base64", typeof (Base64));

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

		protected Base64 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='Base64']/constructor[@name='Base64' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Base64 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this wrapper already has a Java object, so creating another
			// is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Start, set handle, finish must stay in this order: FinishCreateInstance receives
			// this, which must already own the new object's handle.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='Base64']/method[@name='decodeBase64' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("decodeBase64", "([B)[B", "")]
		public unsafe static byte[] DecodeBase64 (byte[] base64Data)
		{
			var native_base64Data = JNIEnv.NewArray (base64Data);
			byte[] __rsval;
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_base64Data);
				// "([B)[B" is the JNI signature: one byte array in, one byte array out.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decodeBase64.([B)[B", __args);
				__rsval = (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (base64Data != null) {
					// Copies the Java array back over base64Data, so any change the Java method
					// made to its input shows in the caller's array; a null input skips the copy
					// and the release.
					JNIEnv.CopyArray (native_base64Data, base64Data);
					JNIEnv.DeleteLocalRef (native_base64Data);
				}
			}
			global::System.GC.KeepAlive (base64Data);
			return __rsval;
		}

	}
}
