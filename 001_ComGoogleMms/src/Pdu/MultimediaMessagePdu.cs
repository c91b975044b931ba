/*
 * Wraps a Java MMS PDU object so managed code can read and write its body, date, priority, subject
 * and recipient list, and so Java code can reach managed overrides of those members. Each public
 * member forwards to the matching Java method through the shared _members table, naming the method
 * by its name plus JNI signature. The static n_ methods run the other way: they resolve the Java
 * receiver to its managed peer and call the virtual member, so an override in a managed subclass
 * runs even when Java makes the call. Each Get...Handler method creates the delegate for its n_
 * method on first use and caches it in a cb_ field, and the Register attributes name these
 * handlers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {
	/// <summary>
	/// <para>each M-Notification.ind, M-Send.req, M-Retrieve.conf and M-Delivery.ind should contain Date field. </para>
	/// </summary>
	/// <java-name>
	/// com/google/mms/pdu/MultimediaMessagePdu
	/// </java-name>
	[global::Android.Runtime.Register ("com/google/mms/pdu/MultimediaMessagePdu", DoNotGenerateAcw=true)]
	public partial class MultimediaMessagePdu : global::Com.Google.Mms.Pdu.GenericPdu {
		/// <summary>
		/// Cached callback delegates, one per overridable Java method; each stays null until its
		/// Get...Handler first runs and is then reused for later registrations.
		/// </summary>
		static Delegate cb_getBody;
		static Delegate cb_setBody_Lcom_google_mms_pdu_PduBody_;
		static Delegate cb_getDate;
		static Delegate cb_setDate_J;
		static Delegate cb_getPriority;
		static Delegate cb_setPriority_I;
		static Delegate cb_getSubject;
		static Delegate cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_;
		static Delegate cb_addTo_Lcom_google_mms_pdu_EncodedStringValue_;
		static Delegate cb_getTo;
		/// <summary>
		/// Hides the base class's class_ref so the handle is this Java class, not GenericPdu's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's own table makes calls from base-class code resolve against
		/// MultimediaMessagePdu's Java class rather than the parent's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle the runtime compares against when it decides how to dispatch calls
		/// for this type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass, taken from the same _members table.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer tells the wrapper whether it now owns that
		/// reference and must release it.
		/// </summary>
		protected MultimediaMessagePdu (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// <init>
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public MultimediaMessagePdu ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor runs with IntPtr.Zero, so a non-zero Handle here means a peer
			// was already attached; creating a second Java object would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() rather than the static type lets a managed subclass get its own Java
			// class; SetHandle must take the local reference before FinishCreateInstance runs the
			// Java constructor on this peer.
			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// <para>Constructor of MultimediaMessagePdu, construct the PDU_HEADER and PDU_BODY</para>
		/// </summary>
		/// <java-name>
		/// <init>
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "(Lcom/google/mms/pdu/PduHeaders;Lcom/google/mms/pdu/PduBody;)V", "")]
		public unsafe MultimediaMessagePdu (global::Com.Google.Mms.Pdu.PduHeaders header, global::Com.Google.Mms.Pdu.PduBody body)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Two argument slots on the stack, one for header and one for body, in the order of
			// the JNI signature.
			global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [2];
			// A null managed argument becomes IntPtr.Zero, which Java sees as null.
			__a [0] = new global::Java.Interop.JniArgumentValue (((object) header) == null ? IntPtr.Zero : ((global::Java.Lang.Object) header).Handle);
			__a [1] = new global::Java.Interop.JniArgumentValue (((object) body) == null ? IntPtr.Zero : ((global::Java.Lang.Object) body).Handle);
			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/google/mms/pdu/PduHeaders;Lcom/google/mms/pdu/PduBody;)V", GetType (), __a);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/google/mms/pdu/PduHeaders;Lcom/google/mms/pdu/PduBody;)V", this, __a);
			// Keeps header and body reachable until the Java constructor has returned, so their
			// handles cannot be released while they are in use.
			GC.KeepAlive (header);
			GC.KeepAlive (body);
		}

		/// <summary>
		/// Called through the Register attribute on the Body getter; builds the delegate once and
		/// returns the cached one afterward.
		/// </summary>
		static Delegate GetGetBodyHandler ()
		{
			if (cb_getBody == null)
				cb_getBody = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBody);
			return cb_getBody;
		}

		/// <summary>
		/// Entry from Java into managed code: the receiver reference belongs to JNI, so
		/// DoNotTransfer leaves it alone, and ToLocalJniHandle hands back a fresh local reference
		/// for the Java caller (IntPtr.Zero when Body is null).
		/// </summary>
		static IntPtr n_GetBody (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Body);
		}

		static Delegate GetSetBody_Lcom_google_mms_pdu_PduBody_Handler ()
		{
			if (cb_setBody_Lcom_google_mms_pdu_PduBody_ == null)
				cb_setBody_Lcom_google_mms_pdu_PduBody_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBody_Lcom_google_mms_pdu_PduBody_);
			return cb_setBody_Lcom_google_mms_pdu_PduBody_;
		}

		static void n_SetBody_Lcom_google_mms_pdu_PduBody_ (IntPtr jnienv, IntPtr native__this, IntPtr native_body)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This lookup passes no jnienv; a zero native_body yields a null body, which is
			// assigned as is.
			global::Com.Google.Mms.Pdu.PduBody body = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (native_body, JniHandleOwnership.DoNotTransfer);
			__this.Body = body;
		}

		/// <summary>
		/// Both accessors are virtual, so a subclass override is what n_GetBody and n_SetBody reach
		/// from Java.
		/// </summary>
		public virtual unsafe global::Com.Google.Mms.Pdu.PduBody Body {
			[global::Android.Runtime.Register ("getBody", "()Lcom/google/mms/pdu/PduBody;", "GetGetBodyHandler")]
			get {
				const string __id = "getBody.()Lcom/google/mms/pdu/PduBody;";
				
			try {
				// The returned reference is local, so TransferLocalRef makes the wrapper own and
				// free it, and a null result maps to a null PduBody.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			[global::Android.Runtime.Register ("setBody", "(Lcom/google/mms/pdu/PduBody;)V", "GetSetBody_Lcom_google_mms_pdu_PduBody_Handler")]
			set {
				const string __id = "setBody.(Lcom/google/mms/pdu/PduBody;)V";
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same null-to-IntPtr.Zero mapping as the constructor.
					__args [0] = new JniArgumentValue (((object) value) == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// In finally so value stays alive through the Java call even if that call
					// throws.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Handler for getDate; the delegate returns a long directly because the Java signature is
		/// ()J.
		/// </summary>
		static Delegate GetGetDateHandler ()
		{
			if (cb_getDate == null)
				cb_getDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetDate);
			return cb_getDate;
		}

		static long n_GetDate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Date;
		}

		static Delegate GetSetDate_JHandler ()
		{
			if (cb_setDate_J == null)
				cb_setDate_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetDate_J);
			return cb_setDate_J;
		}

		/// <summary>
		/// The long arrives by value from Java, so no reference lookup is needed for it.
		/// </summary>
		static void n_SetDate_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Date = value;
		}

		/// <summary>
		/// Maps to Java getDate/setDate with signature J (a 64-bit long). The managed property adds
		/// no unit conversion or range check.
		/// </summary>
		public virtual unsafe long Date {
			[global::Android.Runtime.Register ("getDate", "()J", "GetGetDateHandler")]
			get {
				const string __id = "getDate.()J";
				
			try {
				// A primitive result carries no JNI reference, so there is nothing to take
				// ownership of or release.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
			[global::Android.Runtime.Register ("setDate", "(J)V", "GetSetDate_JHandler")]
			set {
				const string __id = "setDate.(J)V";
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Primitives go into the slot by value, so the setter needs no KeepAlive.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate GetGetPriorityHandler ()
		{
			if (cb_getPriority == null)
				cb_getPriority = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPriority);
			return cb_getPriority;
		}

		/// <summary>
		/// Returns whatever the possibly overridden Priority getter yields, unchanged.
		/// </summary>
		static int n_GetPriority (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Priority;
		}

		static Delegate GetSetPriority_IHandler ()
		{
			if (cb_setPriority_I == null)
				cb_setPriority_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPriority_I);
			return cb_setPriority_I;
		}

		static void n_SetPriority_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Priority = value;
		}

		/// <summary>
		/// Maps to Java getPriority/setPriority with signature I (32-bit int); any range rules live
		/// on the Java side.
		/// </summary>
		public virtual unsafe int Priority {
			[global::Android.Runtime.Register ("getPriority", "()I", "GetGetPriorityHandler")]
			get {
				const string __id = "getPriority.()I";
				
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
			[global::Android.Runtime.Register ("setPriority", "(I)V", "GetSetPriority_IHandler")]
			set {
				const string __id = "setPriority.(I)V";
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate GetGetSubjectHandler ()
		{
			if (cb_getSubject == null)
				cb_getSubject = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSubject);
			return cb_getSubject;
		}

		/// <summary>
		/// ToLocalJniHandle gives Java a new local reference, or IntPtr.Zero when Subject is null.
		/// </summary>
		static IntPtr n_GetSubject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Subject);
		}

		static Delegate GetSetSubject_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSubject_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		static void n_SetSubject_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// As with the body setter, a zero reference becomes a null EncodedStringValue.
			global::Com.Google.Mms.Pdu.EncodedStringValue value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.Subject = value;
		}

		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue Subject {
			[global::Android.Runtime.Register ("getSubject", "()Lcom/google/mms/pdu/EncodedStringValue;", "GetGetSubjectHandler")]
			get {
				const string __id = "getSubject.()Lcom/google/mms/pdu/EncodedStringValue;";
				
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets the wrapper own and release the local reference returned
				// by getSubject.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			[global::Android.Runtime.Register ("setSubject", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetSubject_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
			set {
				const string __id = "setSubject.(Lcom/google/mms/pdu/EncodedStringValue;)V";
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null subject is passed through as Java null.
					__args [0] = new JniArgumentValue (((object) value) == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (value);
				}
			}
		}

		static Delegate GetAddTo_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_addTo_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_addTo_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddTo_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_addTo_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		/// <summary>
		/// Java calls into this on addTo; it resolves both references without taking ownership,
		/// then dispatches to the virtual AddTo.
		/// </summary>
		static void n_AddTo_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Mms.Pdu.EncodedStringValue value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.AddTo (value);
		}

		/// <summary>
		/// Adds one recipient per call through Java addTo; unlike the other members it is a method,
		/// not a property setter, and GetTo reads the accumulated list back.
		/// </summary>
		[global::Android.Runtime.Register ("addTo", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetAddTo_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void AddTo (global::Com.Google.Mms.Pdu.EncodedStringValue value)
		{
			const string __id = "addTo.(Lcom/google/mms/pdu/EncodedStringValue;)V";
			
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null recipient is passed to Java as null.
				__args [0] = new JniArgumentValue (((object) value) == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (value);
			}
		}

		static Delegate GetGetToHandler ()
		{
			if (cb_getTo == null)
				cb_getTo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTo);
			return cb_getTo;
		}

		/// <summary>
		/// NewArray copies the managed array from GetTo into a new Java array for the caller.
		/// </summary>
		static IntPtr n_GetTo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.MultimediaMessagePdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.MultimediaMessagePdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray<global::Com.Google.Mms.Pdu.EncodedStringValue>(__this.GetTo ());
		}

		/// <summary>
		/// A method, not a property, because Java exposes only getTo and no setTo.
		/// </summary>
		[global::Android.Runtime.Register ("getTo", "()[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetToHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetTo ()
		{
			const string __id = "getTo.()[Lcom/google/mms/pdu/EncodedStringValue;";
			
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray returns System.Array, so the cast is needed; it builds a managed array of
			// wrappers and takes ownership of the local array reference.
			return (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
		} finally {
		}
		}

		/// <summary>
		/// Keyed by the Java class name and the managed type; every __id string, such as
		/// "getDate.()J" for getDate taking no arguments and returning a long, is resolved against
		/// this table.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/MultimediaMessagePdu", typeof (MultimediaMessagePdu));
	}
}
