/*
 * Wraps the Java exception class InvalidHeaderValueException, a subclass of MmsException, so
 * managed code can create or catch it. Both constructors build the Java object through this
 * class's own _members table and then attach it to the wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Google.Mms {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms']/class[@name='InvalidHeaderValueException']"
	[global::Android.Runtime.Register ("com/google/mms/InvalidHeaderValueException", DoNotGenerateAcw=true)]
	public class InvalidHeaderValueException : global::Com.Google.Mms.MmsException {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Declared new to hide MmsException's table, so the ()V and (Ljava/lang/String;)V lookups
		/// below run against com/google/mms/InvalidHeaderValueException rather than the base Java
		/// class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/InvalidHeaderValueException", typeof (InvalidHeaderValueException));
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected InvalidHeaderValueException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms']/class[@name='InvalidHeaderValueException']/constructor[@name='InvalidHeaderValueException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe InvalidHeaderValueException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor call passes IntPtr.Zero, so Handle is normally still zero here.
			// A non-zero handle means a peer is already attached, and no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				var __ret = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms']/class[@name='InvalidHeaderValueException']/constructor[@name='InvalidHeaderValueException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe InvalidHeaderValueException (string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The message becomes a Java string local reference and is passed as the single
			// constructor argument. The finally releases it after construction, whether or not
			// construction succeeded.
			var native_message = global::Android.Runtime.JNIEnv.NewString (message);
			const string __id = "(Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __ret = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

	}
}
