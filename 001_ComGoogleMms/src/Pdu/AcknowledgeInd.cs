/*
 * Managed wrapper for the Java PDU class com/google/mms/pdu/AcknowledgeInd, derived from
 * GenericPdu, which carries an int ReportAllowed value and a byte-array transaction id. Calls go
 * two ways. The public members invoke the Java getters and setters through _members, while the
 * static n_ methods, reached through cached delegates named in the Register attributes, let Java
 * call into managed overrides. Byte arrays are marshalled into new Java arrays and copied back
 * after each call.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Google.Mms.Pdu {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='AcknowledgeInd']"
	[global::Android.Runtime.Register ("com/google/mms/pdu/AcknowledgeInd", DoNotGenerateAcw=true)]
	public class AcknowledgeInd : global::Com.Google.Mms.Pdu.GenericPdu {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hides GenericPdu's table so the constructor and the get/set lookups resolve against
		/// AcknowledgeInd's Java class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/AcknowledgeInd", typeof (AcknowledgeInd));
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected AcknowledgeInd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='AcknowledgeInd']/constructor[@name='AcknowledgeInd' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register (".ctor", "(I[B)V", "")]
		public unsafe AcknowledgeInd (int mmsVersion, byte[]? transactionId) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java peer is already attached; otherwise builds the Java
			// object from the MMS version and the transaction id.
			if (Handle != IntPtr.Zero)
				return;

			var native_transactionId = global::Android.Runtime.JNIEnv.NewArray (transactionId);
			const string __id = "(I[B)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (mmsVersion);
				__args [1] = new JniArgumentValue (native_transactionId);
				var __ret = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// After construction, the Java array's contents are copied back into
				// transactionId, so anything the Java constructor wrote into it appears in the
				// caller's array. With a null transactionId, no copy or release happens here.
				if (transactionId != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_transactionId, transactionId);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transactionId);
					// Keeps the managed array reachable until the copy back has finished.
					GC.KeepAlive (transactionId);
				}
			}
		}

		static Delegate cb_getReportAllowed;
		static Delegate GetGetReportAllowedHandler ()
		{
			// Builds the JNI callback delegate on first request and then reuses it. The Register
			// attribute on ReportAllowed's getter names this method as the handler Java uses to
			// reach a managed override.
			if (cb_getReportAllowed == null)
				cb_getReportAllowed = JNINativeWrapper.CreateDelegate ((Delegate) new Func<IntPtr, IntPtr, int> (n_GetReportAllowed));
			return cb_getReportAllowed;
		}

		static int n_GetReportAllowed (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed wrapper for the Java object without taking over the reference,
			// then reads the virtual property so that a managed subclass override supplies the
			// value.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.AcknowledgeInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReportAllowed;
		}

		static Delegate cb_setReportAllowed_I;
		static Delegate GetSetReportAllowed_IHandler ()
		{
			if (cb_setReportAllowed_I == null)
				cb_setReportAllowed_I = JNINativeWrapper.CreateDelegate ((Delegate) new Action<IntPtr, IntPtr, int> (n_SetReportAllowed_I));
			return cb_setReportAllowed_I;
		}

		static void n_SetReportAllowed_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.AcknowledgeInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReportAllowed = value;
		}

		/// <summary>
		/// Virtual so managed subclasses can override it; the getter and setter each call the Java
		/// method virtually on this object.
		/// </summary>
		public virtual unsafe int ReportAllowed {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='AcknowledgeInd']/method[@name='getReportAllowed' and count(parameter)=0]"
			[Register ("getReportAllowed", "()I", "GetGetReportAllowedHandler")]
			get {
				const string __id = "getReportAllowed.()I";


				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='AcknowledgeInd']/method[@name='setReportAllowed' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setReportAllowed", "(I)V", "GetSetReportAllowed_IHandler")]
			set {
				const string __id = "setReportAllowed.(I)V";


				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getTransactionId;
		static Delegate GetGetTransactionIdHandler ()
		{
			if (cb_getTransactionId == null)
				cb_getTransactionId = JNINativeWrapper.CreateDelegate ((Delegate) new Func<IntPtr, IntPtr, IntPtr> (n_GetTransactionId));
			return cb_getTransactionId;
		}

		static IntPtr n_GetTransactionId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.AcknowledgeInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is turned into a new Java byte array, and that array's reference
			// is returned to the Java caller.
			return JNIEnv.NewArray (__this.GetTransactionId ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='AcknowledgeInd']/method[@name='getTransactionId' and count(parameter)=0]"
		[Register ("getTransactionId", "()[B", "GetGetTransactionIdHandler")]
		public virtual unsafe byte[] GetTransactionId ()
		{
			const string __id = "getTransactionId.()[B";


			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// TransferLocalRef hands the returned Java array reference to GetArray, which produces
			// a managed byte[]. The cast relies on the ()[B signature, which says Java returns a
			// byte array.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_setTransactionId_arrayB;
		static Delegate GetSetTransactionId_arrayBHandler ()
		{
			if (cb_setTransactionId_arrayB == null)
				cb_setTransactionId_arrayB = JNINativeWrapper.CreateDelegate ((Delegate) new Action<IntPtr, IntPtr, IntPtr> (n_SetTransactionId_arrayB));
			return cb_setTransactionId_arrayB;
		}

		static void n_SetTransactionId_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.AcknowledgeInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java argument into a managed array without taking its reference and runs
			// the managed setter. It then copies the array back so that changes made by an
			// override reach the Java array.
			var value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetTransactionId (value);
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='AcknowledgeInd']/method[@name='setTransactionId' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setTransactionId", "([B)V", "GetSetTransactionId_arrayBHandler")]
		public virtual unsafe void SetTransactionId (byte[]? value)
		{
			const string __id = "setTransactionId.([B)V";

			// Example: a 3-byte value becomes a new 3-element Java array, and setTransactionId
			// runs on it. The finally then copies the 3 bytes back into value before releasing the
			// Java array.
			var native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

	}
}
