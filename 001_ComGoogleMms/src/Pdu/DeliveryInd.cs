/*
 * Binds the Java class com/google/mms/pdu/DeliveryInd, a GenericPdu, exposing its date, status,
 * message id and recipient list as virtual managed members. Calls from managed code go through
 * _members using "name.signature" keys. Calls from Java come back in through each member's cached
 * delegate and n_ callback: the callback finds the managed wrapper for the Java object and calls
 * the managed member, so a managed override is reached from either side. Array arguments are
 * copied into fresh Java arrays on the way in and copied back afterwards, so changes the callee
 * makes become visible in the caller's array.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']"
	[global::Android.Runtime.Register("com/google/mms/pdu/DeliveryInd", DoNotGenerateAcw = true)]
	public class DeliveryInd : global::Com.Google.Mms.Pdu.GenericPdu
	{

		/// <summary>
		/// Caches the delegate that Java's getDate is bound to when a managed subclass overrides
		/// Date; it is built on first request and then reused.
		/// </summary>
		static Delegate cb_getDate;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the Date getter names this method as its connector.
		/// </summary>
		static Delegate GetGetDateHandler ()
		{
			if (cb_getDate == null)
				cb_getDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetDate);
			return cb_getDate;
		}

		/// <summary>
		/// Entry point for Java calls to getDate: resolves the managed wrapper for the Java object
		/// and reads Date, which runs a managed override if one exists.
		/// </summary>
		static long n_GetDate (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the reference owned by the calling JNI frame; the callback must
			// not release it.
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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

		/// <summary>
		/// Same path as n_GetDate, but for setDate: the long from Java is passed straight to the
		/// Date setter.
		/// </summary>
		static void n_SetDate_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Date = value;
		}
#pragma warning restore 0169

		public virtual unsafe long Date {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']/method[@name='getDate' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDate", "()J", "GetGetDateHandler")]
			get {
				// In the key "getDate.()J", "()" means no parameters and "J" a Java long return.
				const string __id = "getDate.()J";
				try {
					// A virtual call, so an override of getDate in a Java subclass is the one that
					// runs.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setDate", "(J)V", "GetSetDate_JHandler")]
			set {
				// "(J)V" takes one long and returns void.
				const string __id = "setDate.(J)V";
				try {
					// One-slot argument buffer on the stack, valid only during this call.
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the getStatus callback, built the same way as cb_getDate.
		/// </summary>
		static Delegate cb_getStatus;
#pragma warning disable 0169
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetStatus);
			return cb_getStatus;
		}

		/// <summary>
		/// Java-to-managed path for getStatus; returns the managed Status, so a managed override
		/// answers Java's call.
		/// </summary>
		static int n_GetStatus (IntPtr jnienv, IntPtr native__this)
		{
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Status;
		}
#pragma warning restore 0169

		static Delegate cb_setStatus_I;
#pragma warning disable 0169
		static Delegate GetSetStatus_IHandler ()
		{
			if (cb_setStatus_I == null)
				cb_setStatus_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetStatus_I);
			return cb_setStatus_I;
		}

		static void n_SetStatus_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Status = value;
		}
#pragma warning restore 0169

		public virtual unsafe int Status {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']/method[@name='getStatus' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getStatus", "()I", "GetGetStatusHandler")]
			get {
				// "()I": no parameters, Java int result.
				const string __id = "getStatus.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setStatus", "(I)V", "GetSetStatus_IHandler")]
			set {
				// "(I)V": one int in, nothing back.
				const string __id = "setStatus.(I)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/DeliveryInd", typeof (DeliveryInd));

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

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says who owns
		/// javaReference.
		/// </summary>
		protected DeliveryInd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']/constructor[@name='DeliveryInd' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe DeliveryInd () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this wrapper is already tied to a Java object, so a second
			// one must not be made.
			if (Handle != IntPtr.Zero)
				return;

			// FinishCreateInstance is passed this, so SetHandle must run first to give it the new
			// object's handle.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_getMessageId;
#pragma warning disable 0169
		static Delegate GetGetMessageIdHandler ()
		{
			if (cb_getMessageId == null)
				cb_getMessageId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessageId);
			return cb_getMessageId;
		}

		/// <summary>
		/// Converts the managed GetMessageId result into a new Java byte array and hands its local
		/// reference back to Java as the return value.
		/// </summary>
		static IntPtr n_GetMessageId (IntPtr jnienv, IntPtr native__this)
		{
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetMessageId ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']/method[@name='getMessageId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getMessageId", "()[B", "GetGetMessageIdHandler")]
		public virtual unsafe byte[] GetMessageId ()
		{
			const string __id = "getMessageId.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the returned Java byte array into a managed array; TransferLocalRef lets
				// the conversion release the Java reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		static Delegate cb_getTo;
#pragma warning disable 0169
		static Delegate GetGetToHandler ()
		{
			if (cb_getTo == null)
				cb_getTo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTo);
			return cb_getTo;
		}

		/// <summary>
		/// Like n_GetMessageId, but builds a Java array of EncodedStringValue references from the
		/// managed result.
		/// </summary>
		static IntPtr n_GetTo (IntPtr jnienv, IntPtr native__this)
		{
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray<Com.Google.Mms.Pdu.EncodedStringValue> (__this.GetTo ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']/method[@name='getTo' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getTo", "()[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetToHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetTo ()
		{
			const string __id = "getTo.()[Lcom/google/mms/pdu/EncodedStringValue;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Each Java element becomes its managed EncodedStringValue wrapper.
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
			}
		}

		static Delegate cb_setMessageId_arrayB;
#pragma warning disable 0169
		static Delegate GetSetMessageId_arrayBHandler ()
		{
			if (cb_setMessageId_arrayB == null)
				cb_setMessageId_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMessageId_arrayB);
			return cb_setMessageId_arrayB;
		}

		/// <summary>
		/// Entry point for Java calls to setMessageId. The Java array is copied into a managed
		/// array and passed to SetMessageId. It is then copied back so that edits the managed code
		/// makes reach the Java caller; a null array skips the copy-back.
		/// </summary>
		static void n_SetMessageId_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMessageId (value);
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']/method[@name='setMessageId' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setMessageId", "([B)V", "GetSetMessageId_arrayBHandler")]
		public virtual unsafe void SetMessageId (byte[] value)
		{
			const string __id = "setMessageId.([B)V";
			// Copies the caller's bytes into a fresh Java array for the call.
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies the Java array back into value, so changes made on the Java side show in
				// the caller's array, then frees the local reference; both steps are skipped for
				// null.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				// Keeps value reachable until the call and the copy-back are done.
				global::System.GC.KeepAlive (value);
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

		/// <summary>
		/// Same round trip as n_SetMessageId, for arrays of EncodedStringValue.
		/// </summary>
		static void n_SetTo_arrayLcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			Com.Google.Mms.Pdu.DeliveryInd __this = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.DeliveryInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var value = (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			__this.SetTo (value);
			if (value != null)
				JNIEnv.CopyArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='DeliveryInd']/method[@name='setTo' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[global::Android.Runtime.Register ("setTo", "([Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetTo_arrayLcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void SetTo (global::Com.Google.Mms.Pdu.EncodedStringValue[] value)
		{
			const string __id = "setTo.([Lcom/google/mms/pdu/EncodedStringValue;)V";
			// Builds a Java array holding each element's Java object for the call.
			IntPtr native_value = JNIEnv.NewArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (value);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies the elements back and frees the Java array, so replacements the Java side
				// made in the array show in value; skipped for null.
				if (value != null) {
					JNIEnv.CopyArray<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				global::System.GC.KeepAlive (value);
			}
		}

	}
}
