/*
 * Exposes a Java class to managed code. The static DecodeQuotedPrintable copies a managed byte
 * array into a new Java array, invokes the Java static method through the shared peer-member
 * cache, and converts the returned Java byte array back into managed bytes. The parameterless
 * constructor creates a Java object only when no handle is attached yet.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='QuotedPrintable']"
	[global::Android.Runtime.Register ("com/google/mms/pdu/QuotedPrintable", DoNotGenerateAcw=true)]
	public class QuotedPrintable : global::Java.Lang.Object {

		/// <summary>
		/// Peer-member cache bound to this Java class name. Every call below looks up its Java
		/// method through it by a "name.signature" key.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/QuotedPrintable", typeof (QuotedPrintable));

		internal static IntPtr class_ref {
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

		protected QuotedPrintable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='QuotedPrintable']/constructor[@name='QuotedPrintable' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe QuotedPrintable () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance and FinishCreateInstance together create and construct the Java
			// object for the runtime type, which can be a managed subclass. The handle is attached
			// between the two calls, so this peer owns the reference by the time construction
			// completes.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='QuotedPrintable']/method[@name='decodeQuotedPrintable' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("decodeQuotedPrintable", "([B)[B", "")]
		public static unsafe byte[] DecodeQuotedPrintable (byte[] bytes)
		{
			const string __id = "decodeQuotedPrintable.([B)[B";
			IntPtr native_bytes = JNIEnv.NewArray (bytes);
			byte[] __ret;
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bytes);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to GetArray. GetArray copies
				// the Java bytes into a new managed array and releases the reference.
				__ret = (byte[])JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Copies the Java array back into the caller's array so any Java-side change is
				// visible, then frees the local reference. Both steps are skipped when bytes is
				// null.
				if (bytes != null) {
					JNIEnv.CopyArray (native_bytes, bytes);
					JNIEnv.DeleteLocalRef (native_bytes);
				}
			}
			GC.KeepAlive (bytes);
			return __ret;
		}

	}
}
