/*
 * Wraps a second Java GenericPdu subtype with the same date, read status, message id and recipient
 * members. Its public constructor fills the sender, message id, version, read status and
 * recipients in one Java call. As in the getters and setters, managed calls go out through the
 * cached peer members, and Java calls to overridable methods come back through the n_ callbacks
 * whose delegates the Register attributes name. Arrays passed across the boundary are copies, and
 * each path writes them back and deletes its local reference in a finally block.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']"
	[global::Android.Runtime.Register ("com/google/mms/pdu/ReadRecInd", DoNotGenerateAcw=true)]
	public class ReadRecInd : global::Com.Google.Mms.Pdu.GenericPdu {

		/// <summary>
		/// Keyed to this Java class name, so member lookups resolve against this class rather than
		/// GenericPdu.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/ReadRecInd", typeof (ReadRecInd));

		/// <summary>
		/// Raw JNI class reference taken from the cache, for code that needs the class handle
		/// directly.
		/// </summary>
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

		/// <summary>
		/// Used when a Java object already exists and only a managed peer is needed; no Java
		/// constructor runs.
		/// </summary>
		protected ReadRecInd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']/constructor[@name='ReadRecInd' and count(parameter)=5 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/google/mms/pdu/EncodedStringValue;[BII[Lcom/google/mms/pdu/EncodedStringValue;)V", "")]
		public unsafe ReadRecInd (global::Com.Google.Mms.Pdu.EncodedStringValue from, byte[] messageId, int mmsVersion, int readStatus, global::Com.Google.Mms.Pdu.EncodedStringValue[] to) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a handle is already attached, as when the Java side created the
			// object first. In that case the arguments are not marshaled at all.
			if (Handle != IntPtr.Zero)
				return;

			// Both arrays become Java copies; the finally block below frees them.
			IntPtr native_messageId = JNIEnv.NewArray (messageId);
			IntPtr native_to = JNIEnv.NewArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (to);
			try {
				// Five slots in the order of the JNI signature: sender, message id bytes, version,
				// read status, recipients.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// A null sender is passed to Java as a null reference; otherwise the existing Java
				// peer's handle is passed.
				__args [0] = new JniArgumentValue ((from == null) ? IntPtr.Zero : from.Handle);
				__args [1] = new JniArgumentValue (native_messageId);
				__args [2] = new JniArgumentValue (mmsVersion);
				__args [3] = new JniArgumentValue (readStatus);
				__args [4] = new JniArgumentValue (native_to);
				// This signature string must match both the Register attribute and the argument
				// layout exactly, or no matching Java constructor is found. The object is created
				// for the runtime type so a managed subclass gets its own Java counterpart.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/google/mms/pdu/EncodedStringValue;[BII[Lcom/google/mms/pdu/EncodedStringValue;)V", GetType (), __args);
				// The handle is attached before FinishCreateInstance, so this peer already owns
				// the reference when construction completes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/google/mms/pdu/EncodedStringValue;[BII[Lcom/google/mms/pdu/EncodedStringValue;)V", this, __args);
			} finally {
				// Copies Java-side changes into messageId, then frees the local array reference. A
				// null messageId needs neither step.
				if (messageId != null) {
					JNIEnv.CopyArray (native_messageId, messageId);
					JNIEnv.DeleteLocalRef (native_messageId);
				}
				// Same copy-back and release for the recipient array.
				if (to != null) {
					JNIEnv.CopyArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_to, to);
					JNIEnv.DeleteLocalRef (native_to);
				}
				// Keeps from, messageId and to reachable until the Java call is done, so the
				// handle passed for from stays valid during construction.
				GC.KeepAlive (from);
				GC.KeepAlive (messageId);
				GC.KeepAlive (to);
			}
		}

		/// <summary>
		/// Callback delegate for Java getDate calls, created lazily by GetGetDateHandler.
		/// </summary>
		static Delegate cb_getDate;
#pragma warning disable 0169
		static Delegate GetGetDateHandler ()
		{
			if (cb_getDate == null)
				cb_getDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetDate);
			return cb_getDate;
		}

		/// <summary>
		/// Resolves the managed peer of the Java object and returns its virtual Date, so a managed
		/// subclass override answers the Java caller.
		/// </summary>
		static long n_GetDate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Date;
		}
#pragma warning restore 0169

		static Delegate cb_setDate_J;
#pragma warning disable 0169
		static Delegate GetSetDate_JHandler ()
		{
			if (cb_setDate_J == null)
				cb_setDate_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetDate_J);
			return cb_setDate_J;
		}

		static void n_SetDate_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Date = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']/method[@name='getDate' and count(parameter)=0]"
		public virtual unsafe long Date {
			[global::Android.Runtime.Register ("getDate", "()J", "GetGetDateHandler")]
			get {
				// Reads the date as a Java long through the getDate method ID; the value is
				// returned unchanged.
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getDate.()J", this, null);
			}
			[global::Android.Runtime.Register ("setDate", "(J)V", "GetSetDate_JHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDate.(J)V", this, __args);
			}
		}


		static Delegate cb_getReadStatus;
#pragma warning disable 0169
		static Delegate GetGetReadStatusHandler ()
		{
			if (cb_getReadStatus == null)
				cb_getReadStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReadStatus);
			return cb_getReadStatus;
		}

		/// <summary>
		/// Java-side entry for getReadStatus; the int comes from the managed ReadStatus property.
		/// </summary>
		static int n_GetReadStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReadStatus;
		}
#pragma warning restore 0169

		static Delegate cb_setReadStatus_I;
#pragma warning disable 0169
		static Delegate GetSetReadStatus_IHandler ()
		{
			if (cb_setReadStatus_I == null)
				cb_setReadStatus_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetReadStatus_I);
			return cb_setReadStatus_I;
		}

		static void n_SetReadStatus_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReadStatus = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']/method[@name='getReadStatus' and count(parameter)=0]"
		public virtual unsafe int ReadStatus {
			[global::Android.Runtime.Register ("getReadStatus", "()I", "GetGetReadStatusHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getReadStatus.()I", this, null);
			}
			[global::Android.Runtime.Register ("setReadStatus", "(I)V", "GetSetReadStatus_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setReadStatus.(I)V", this, __args);
			}
		}


		static Delegate cb_getMessageId;
#pragma warning disable 0169
		static Delegate GetGetMessageIdHandler ()
		{
			if (cb_getMessageId == null)
				cb_getMessageId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessageId);
			return cb_getMessageId;
		}

		static IntPtr n_GetMessageId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is copied into a new Java byte array, which is returned as a
			// local reference.
			return JNIEnv.NewArray (__this.GetMessageId ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']/method[@name='getMessageId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getMessageId", "()[B", "GetGetMessageIdHandler")]
		public virtual unsafe byte[] GetMessageId ()
		{
			const string __id = "getMessageId.()[B";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Returns a new managed copy of the Java bytes. Editing it leaves the Java PDU's
			// message id as it was.
			return (byte[])JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_getTo;
#pragma warning disable 0169
		static Delegate GetGetToHandler ()
		{
			if (cb_getTo == null)
				cb_getTo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTo);
			return cb_getTo;
		}

		static IntPtr n_GetTo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed recipients to a Java array of their peers for the Java caller.
			return JNIEnv.NewArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (__this.GetTo ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']/method[@name='getTo' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getTo", "()[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetToHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetTo ()
		{
			const string __id = "getTo.()[Lcom/google/mms/pdu/EncodedStringValue;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Each element comes back as a managed EncodedStringValue peer for its Java object.
			return (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
		}

		static Delegate cb_setMessageId_arrayB;
#pragma warning disable 0169
		static Delegate GetSetMessageId_arrayBHandler ()
		{
			if (cb_setMessageId_arrayB == null)
				cb_setMessageId_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMessageId_arrayB);
			return cb_setMessageId_arrayB;
		}

		static void n_SetMessageId_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Java bytes are copied into a managed array before the override sees
			// them.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMessageId (value);
			// Writes any edits the override made back into the Java caller's array.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']/method[@name='setMessageId' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setMessageId", "([B)V", "GetSetMessageId_arrayBHandler")]
		public virtual unsafe void SetMessageId (byte[] value)
		{
			const string __id = "setMessageId.([B)V";
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back and release sit in finally, so they run even if the Java call throws.
				// Both are skipped for a null value.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

		static Delegate cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetSetTo_arrayLcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTo_arrayLcom_google_mms_pdu_EncodedStringValue_);
			return cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_;
		}

		static void n_SetTo_arrayLcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.ReadRecInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadRecInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps each Java element in its managed peer; the Java array reference stays owned by
			// the call.
			global::Com.Google.Mms.Pdu.EncodedStringValue[] value = (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			__this.SetTo (value);
			// Writes element changes from the override back into the Java array, unless Java
			// passed null.
			if (value != null)
				JNIEnv.CopyArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadRecInd']/method[@name='setTo' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[global::Android.Runtime.Register ("setTo", "([Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetTo_arrayLcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void SetTo (global::Com.Google.Mms.Pdu.EncodedStringValue[] value)
		{
			const string __id = "setTo.([Lcom/google/mms/pdu/EncodedStringValue;)V";
			// A Java array of the elements' peers is built for the call.
			IntPtr native_value = JNIEnv.NewArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps value and the Java array in step after the call and frees the array
				// reference promptly.
				if (value != null) {
					JNIEnv.CopyArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

	}
}
