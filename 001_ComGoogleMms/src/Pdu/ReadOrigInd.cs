/*
 * Wraps a Java PDU type that derives from GenericPdu and exposes its date, read status, message id
 * and recipient list as managed members. Each Java getter and setter is reached in two directions.
 * Managed callers go through the property or method, which invokes the Java method via the
 * peer-member cache. Java callers reach managed overrides through the n_ callbacks, whose
 * delegates are built lazily by the Get...Handler methods named in each Register attribute. Array
 * values cross the boundary as copies, so the setters and callbacks copy array contents back after
 * the call to keep both sides in step.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']"
	[global::Android.Runtime.Register ("com/google/mms/pdu/ReadOrigInd", DoNotGenerateAcw=true)]
	public class ReadOrigInd : global::Com.Google.Mms.Pdu.GenericPdu {

		/// <summary>
		/// Resolves method IDs against the Java class named here. The constructor and every member
		/// below look up their Java method through this cache.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/ReadOrigInd", typeof (ReadOrigInd));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the binding runtime which class these virtual
		/// invocations belong to. When the object is a managed subclass, this class's Java method
		/// is then called non-virtually, so a base call from an override does not loop back into
		/// the override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object, for example one handed back from Java, without creating a
		/// new one. The transfer value says whether this peer takes over the JNI reference.
		/// </summary>
		protected ReadOrigInd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']/constructor[@name='ReadOrigInd' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ReadOrigInd () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the object is being created from the Java side, so no
			// second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed getDate callback. It is built once on first
		/// request and reused afterwards.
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
		/// Runs when Java calls getDate on an object with a managed peer. GetObject finds the peer
		/// without taking the JNI reference, which belongs to the call. It then reads the virtual
		/// Date property, so a managed override is used.
		/// </summary>
		static long n_GetDate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Date = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']/method[@name='getDate' and count(parameter)=0]"
		public virtual unsafe long Date {
			// The third Register argument names the handler method the runtime calls to get the
			// callback delegate for subclass overrides.
			[global::Android.Runtime.Register ("getDate", "()J", "GetGetDateHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getDate.()J", this, null);
			}
			[global::Android.Runtime.Register ("setDate", "(J)V", "GetSetDate_JHandler")]
			set {
				// One argument slot per Java parameter, in order; the long maps to the J in the
				// signature.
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

		static int n_GetReadStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReadStatus = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']/method[@name='getReadStatus' and count(parameter)=0]"
		public virtual unsafe int ReadStatus {
			[global::Android.Runtime.Register ("getReadStatus", "()I", "GetGetReadStatusHandler")]
			get {
				// The value is whatever Java getReadStatus returns; no range is checked here.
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
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is copied into a new Java byte array, which is returned to the
			// Java caller as a local reference.
			return JNIEnv.NewArray (__this.GetMessageId ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']/method[@name='getMessageId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getMessageId", "()[B", "GetGetMessageIdHandler")]
		public virtual unsafe byte[] GetMessageId ()
		{
			const string __id = "getMessageId.()[B";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The returned local reference is handed to GetArray, which copies the elements into a
			// new managed array. Changing that array therefore does not change the Java PDU.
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
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a Java EncodedStringValue array holding each element's Java peer.
			return JNIEnv.NewArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (__this.GetTo ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']/method[@name='getTo' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getTo", "()[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetToHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetTo ()
		{
			const string __id = "getTo.()[Lcom/google/mms/pdu/EncodedStringValue;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Each Java element is wrapped as a managed EncodedStringValue peer in a new managed
			// array.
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
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java array into a managed array. DoNotTransfer leaves the incoming
			// reference owned by the JNI call.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMessageId (value);
			// After the override runs, its changes to the managed copy are written back into the
			// caller's Java array. This is skipped when Java passed null.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']/method[@name='setMessageId' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setMessageId", "([B)V", "GetSetMessageId_arrayBHandler")]
		public virtual unsafe void SetMessageId (byte[] value)
		{
			const string __id = "setMessageId.([B)V";
			// The Java method receives a copy of value, not the managed array itself.
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Writing back keeps value in step with anything the Java method changed in its
				// copy. The local reference is freed at once rather than left in the current JNI
				// frame.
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
			global::Com.Google.Mms.Pdu.ReadOrigInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.ReadOrigInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each Java element is wrapped as its managed peer. The incoming reference stays owned
			// by the call.
			global::Com.Google.Mms.Pdu.EncodedStringValue[] value = (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			__this.SetTo (value);
			if (value != null)
				JNIEnv.CopyArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='ReadOrigInd']/method[@name='setTo' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[global::Android.Runtime.Register ("setTo", "([Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetTo_arrayLcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void SetTo (global::Com.Google.Mms.Pdu.EncodedStringValue[] value)
		{
			const string __id = "setTo.([Lcom/google/mms/pdu/EncodedStringValue;)V";
			// Each element's Java peer goes into a new Java array; the managed array itself is not
			// passed.
			IntPtr native_value = JNIEnv.NewArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					// Copies Java-side element changes back into value before freeing the
					// reference. GC.KeepAlive holds value reachable until this point.
					JNIEnv.CopyArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

	}
}
