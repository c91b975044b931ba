/*
 * Wraps a Java MMS send-request PDU object so C# code can read and set its fields. Each public
 * member forwards to the Java method with the same name through the shared JNI member cache
 * `_members`, converting ints, longs, byte arrays and EncodedStringValue objects or arrays across
 * the boundary. The static `n_` callbacks handle the reverse direction: when Java calls one of
 * these methods on an instance whose runtime type is a managed subclass, the callback finds the
 * managed peer and invokes its C# member. Each callback delegate is built lazily by its handler
 * getter and cached in a static field. Arrays sent to Java are copied into a fresh Java array, and
 * after the call they are copied back and released.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']"
	[global::Android.Runtime.Register ("com/google/mms/pdu/SendReq", DoNotGenerateAcw=true)]
	public class SendReq : global::Com.Google.Mms.Pdu.MultimediaMessagePdu {
		/// <summary>
		/// JNI lookup cache for the Java class `com/google/mms/pdu/SendReq`, shared by every
		/// instance. It resolves method IDs from keys of the form name plus JNI signature. `new`
		/// hides the base class's cache so that calls made here resolve against this class's own
		/// Java methods.
		/// </summary>
		internal static new readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/google/mms/pdu/SendReq", typeof (SendReq));

		/// <summary>
		/// Raw JNI class handle for this Java type, read from the cached peer type rather than
		/// looked up again on each access.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's cache makes inherited invocation helpers resolve Java members on
		/// `SendReq` and not on the base PDU class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares an instance against this class handle and the type below to tell an
		/// exact `SendReq` apart from a managed subclass. This decides how virtual calls are
		/// dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass; it is the type registered with `_members`.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; `transfer` states whether
		/// this wrapper takes over the JNI reference it is given.
		/// </summary>
		protected SendReq (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/constructor[@name='SendReq' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SendReq () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base constructor already bound this wrapper to a Java
			// object, for example when construction starts from the Java side. Creating a second
			// Java instance here would orphan the first, so the constructor returns early.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets the runtime allocate the Java type that matches the
				// actual managed class, which may be a subclass of SendReq. The key "()V" selects
				// the parameterless Java constructor.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Binds the new Java object to this wrapper and gives it ownership of the local
				// reference, which is turned into a longer-lived reference. The handle must be set
				// before FinishCreateInstance runs the Java constructor, so that callbacks during
				// construction can find this managed peer.
				SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object that was allocated in the previous step.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/constructor[@name='SendReq' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='com.google.mms.pdu.EncodedStringValue'] and parameter[3][@type='int'] and parameter[4][@type='byte[]']]"
		[global::Android.Runtime.Register (".ctor", "([BLcom/google/mms/pdu/EncodedStringValue;I[B)V", "")]
		public unsafe SendReq (byte[] contentType, global::Com.Google.Mms.Pdu.EncodedStringValue from, int mmsVersion, byte[] transactionId) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same early exit as the parameterless constructor: if a Java peer is already
			// attached, no new Java object is created and the arguments are ignored.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// Both byte arrays are copied into new Java arrays before the try block, so the
			// finally block can always release them.
			global::System.IntPtr native_contentType = global::Android.Runtime.JNIEnv.NewArray (contentType);
			global::System.IntPtr native_transactionId = global::Android.Runtime.JNIEnv.NewArray (transactionId);
			try {
				// The signature "([BLcom/google/mms/pdu/EncodedStringValue;I[B)V" reads as byte[],
				// EncodedStringValue, int, byte[] returning void. The four argument slots filled
				// below must follow that order.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_contentType);
				// A null `from` is passed to Java as a null reference (handle zero); otherwise the
				// handle of the existing Java peer is passed.
				__args [1] = new global::Java.Interop.JniArgumentValue ((from == null) ? IntPtr.Zero : ((global::Java.Lang.Object) from).Handle);
				// The int is passed by value, so nothing needs to be copied back or released for
				// it.
				__args [2] = new global::Java.Interop.JniArgumentValue (mmsVersion);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_transactionId);
				// Allocates the Java object using the four-argument constructor signature, in the
				// same two-step pattern as the parameterless constructor.
				var __o = _members.InstanceMethods.StartCreateInstance ("([BLcom/google/mms/pdu/EncodedStringValue;I[B)V", GetType (), __args);
				SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([BLcom/google/mms/pdu/EncodedStringValue;I[B)V", this, __args);
			} finally {
				// The Java constructor may have written into the arrays it received, so each
				// non-null array is copied back into the caller's managed array. The local
				// reference is then deleted so JNI local-reference slots do not build up.
				if (contentType != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_contentType, contentType);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
				}
				if (transactionId != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_transactionId, transactionId);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_transactionId);
				}
				// Keeps the argument objects reachable until the native call has finished. Without
				// this, the GC could collect a wrapper, and release its Java peer, while Java was
				// still using that handle.
				GC.KeepAlive (contentType);
				GC.KeepAlive (from);
				GC.KeepAlive (transactionId);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getDeliveryReport callback. It is created on the
		/// first request and reused after that.
		/// </summary>
		static Delegate cb_getDeliveryReport;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the getter below. The runtime calls it when
		/// registering native methods for a managed subclass, and it returns the delegate that Java
		/// invokes.
		/// </summary>
		static Delegate GetGetDeliveryReportHandler ()
		{
			if (cb_getDeliveryReport == null)
				cb_getDeliveryReport = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDeliveryReport);
			return cb_getDeliveryReport;
		}

		/// <summary>
		/// Entry point when Java calls getDeliveryReport on a managed subclass. It finds the
		/// managed peer for the Java `this` and returns its property value, so a C# override of
		/// DeliveryReport is the one that answers.
		/// </summary>
		static int n_GetDeliveryReport (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the `this` reference belongs to the JNI call frame and
			// is not owned by the wrapper. The `!` asserts that a peer exists for an object whose
			// callback reached this code.
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.DeliveryReport;
		}
#pragma warning restore 0169

		static Delegate cb_setDeliveryReport_I;
#pragma warning disable 0169
		static Delegate GetSetDeliveryReport_IHandler ()
		{
			if (cb_setDeliveryReport_I == null)
				cb_setDeliveryReport_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDeliveryReport_I);
			return cb_setDeliveryReport_I;
		}

		/// <summary>
		/// Reverse path of the setter: a value Java passes into setDeliveryReport is assigned to
		/// the managed property, so a C# override runs.
		/// </summary>
		static void n_SetDeliveryReport_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.DeliveryReport = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// int property backed by Java getDeliveryReport/setDeliveryReport. The value is passed
		/// through unchanged and never interpreted on this side.
		/// </summary>
		public virtual unsafe int DeliveryReport {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getDeliveryReport' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDeliveryReport", "()I", "GetGetDeliveryReportHandler")]
			get {
				// The key is the method name plus its JNI signature: "()I" means no parameters
				// returning int. Java overloads are told apart by this signature.
				const string __id = "getDeliveryReport.()I";
				try {
					// A virtual invoke, so if Java code subclasses SendReq, the Java override is
					// the one that runs.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setDeliveryReport", "(I)V", "GetSetDeliveryReport_IHandler")]
			set {
				// "(I)V" means one int parameter returning void. The value is copied into a single
				// stack-allocated argument slot, and no cleanup is needed afterward.
				const string __id = "setDeliveryReport.(I)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for getExpiry, following the same lazy pattern as the other
		/// handlers.
		/// </summary>
		static Delegate cb_getExpiry;
#pragma warning disable 0169
		static Delegate GetGetExpiryHandler ()
		{
			if (cb_getExpiry == null)
				cb_getExpiry = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetExpiry);
			return cb_getExpiry;
		}

		/// <summary>
		/// Java-to-managed path for getExpiry: it returns the managed Expiry, so a C# override
		/// supplies the long value.
		/// </summary>
		static long n_GetExpiry (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Expiry;
		}
#pragma warning restore 0169

		static Delegate cb_setExpiry_J;
#pragma warning disable 0169
		static Delegate GetSetExpiry_JHandler ()
		{
			if (cb_setExpiry_J == null)
				cb_setExpiry_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetExpiry_J);
			return cb_setExpiry_J;
		}

		/// <summary>
		/// Java-to-managed path for setExpiry: the long from Java is assigned to the managed Expiry
		/// property.
		/// </summary>
		static void n_SetExpiry_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.Expiry = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// long property (JNI type J) backed by getExpiry/setExpiry. The 64-bit value crosses the
		/// boundary unchanged, with no unit conversion.
		/// </summary>
		public virtual unsafe long Expiry {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getExpiry' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getExpiry", "()J", "GetGetExpiryHandler")]
			get {
				const string __id = "getExpiry.()J";
				try {
					// "getExpiry.()J" selects the Java getter that returns a long, so the Int64
					// invoke variant must be used; an Int32 call would not match the signature.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setExpiry", "(J)V", "GetSetExpiry_JHandler")]
			set {
				const string __id = "setExpiry.(J)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for getMessageSize.
		/// </summary>
		static Delegate cb_getMessageSize;
#pragma warning disable 0169
		static Delegate GetGetMessageSizeHandler ()
		{
			if (cb_getMessageSize == null)
				cb_getMessageSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetMessageSize);
			return cb_getMessageSize;
		}

		/// <summary>
		/// Java-to-managed path for getMessageSize, which reads the managed MessageSize property.
		/// </summary>
		static long n_GetMessageSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.MessageSize;
		}
#pragma warning restore 0169

		static Delegate cb_setMessageSize_J;
#pragma warning disable 0169
		static Delegate GetSetMessageSize_JHandler ()
		{
			if (cb_setMessageSize_J == null)
				cb_setMessageSize_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetMessageSize_J);
			return cb_setMessageSize_J;
		}

		static void n_SetMessageSize_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.MessageSize = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// long property backed by getMessageSize/setMessageSize. It follows the same marshalling
		/// as Expiry: the signatures "()J" and "(J)V".
		/// </summary>
		public virtual unsafe long MessageSize {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getMessageSize' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMessageSize", "()J", "GetGetMessageSizeHandler")]
			get {
				const string __id = "getMessageSize.()J";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setMessageSize", "(J)V", "GetSetMessageSize_JHandler")]
			set {
				const string __id = "setMessageSize.(J)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for getReadReport.
		/// </summary>
		static Delegate cb_getReadReport;
#pragma warning disable 0169
		static Delegate GetGetReadReportHandler ()
		{
			if (cb_getReadReport == null)
				cb_getReadReport = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReadReport);
			return cb_getReadReport;
		}

		static int n_GetReadReport (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.ReadReport;
		}
#pragma warning restore 0169

		static Delegate cb_setReadReport_I;
#pragma warning disable 0169
		static Delegate GetSetReadReport_IHandler ()
		{
			if (cb_setReadReport_I == null)
				cb_setReadReport_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetReadReport_I);
			return cb_setReadReport_I;
		}

		static void n_SetReadReport_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.ReadReport = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// int property backed by getReadReport/setReadReport, using the same pattern as
		/// DeliveryReport with the signatures "()I" and "(I)V".
		/// </summary>
		public virtual unsafe int ReadReport {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getReadReport' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getReadReport", "()I", "GetGetReadReportHandler")]
			get {
				const string __id = "getReadReport.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setReadReport", "(I)V", "GetSetReadReport_IHandler")]
			set {
				const string __id = "setReadReport.(I)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for addBcc.
		/// </summary>
		static Delegate cb_addBcc_Lcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetAddBcc_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_addBcc_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_addBcc_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddBcc_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_addBcc_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		/// <summary>
		/// Java-to-managed path for addBcc: it wraps both the Java `this` and the argument, then
		/// calls the managed AddBcc so a C# override receives the call.
		/// </summary>
		static void n_AddBcc_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The argument is wrapped without taking ownership, since its reference belongs to the
			// Java call frame. The nullable type allows for a null argument arriving from Java.
			global::Com.Google.Mms.Pdu.EncodedStringValue? value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddBcc (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='addBcc' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue']]"
		[global::Android.Runtime.Register ("addBcc", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetAddBcc_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void AddBcc (global::Com.Google.Mms.Pdu.EncodedStringValue? value)
		{
			// Adds one entry to the Java object's Bcc list through addBcc. Unlike SetBcc, it
			// passes a single object reference, so no array copying is involved.
			const string __id = "addBcc.(Lcom/google/mms/pdu/EncodedStringValue;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null value is sent to Java as a zero handle; otherwise the existing Java
				// peer's handle is passed. How the Java side handles null is decided there.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps `value` alive until Java has finished with its handle, for the same reason
				// as in the constructor.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached callback delegate for addCc. AddCc below mirrors AddBcc exactly, only with the Cc
		/// Java method.
		/// </summary>
		static Delegate cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetAddCc_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddCc_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		static void n_AddCc_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Mms.Pdu.EncodedStringValue? value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddCc (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='addCc' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue']]"
		[global::Android.Runtime.Register ("addCc", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetAddCc_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void AddCc (global::Com.Google.Mms.Pdu.EncodedStringValue? value)
		{
			// Key for the Java addCc method; the argument is marshalled just as in AddBcc.
			const string __id = "addCc.(Lcom/google/mms/pdu/EncodedStringValue;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached callback delegate for getBcc.
		/// </summary>
		static Delegate cb_getBcc;
#pragma warning disable 0169
		static Delegate GetGetBccHandler ()
		{
			if (cb_getBcc == null)
				cb_getBcc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBcc);
			return cb_getBcc;
		}

		/// <summary>
		/// Java-to-managed path for getBcc: it calls the managed GetBcc and returns the result to
		/// Java.
		/// </summary>
		static IntPtr n_GetBcc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The managed array is copied into a new Java array, and that local reference is
			// returned to the Java caller.
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetBcc ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getBcc' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getBcc", "()[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetBccHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetBcc ()
		{
			// "()[Lcom/google/mms/pdu/EncodedStringValue;" means no parameters returning an array
			// of EncodedStringValue.
			const string __id = "getBcc.()[Lcom/google/mms/pdu/EncodedStringValue;";
			try {
				// Returns a reference to the Java array; its elements have not yet been turned
				// into managed wrappers.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Builds a managed array by wrapping each Java element as an EncodedStringValue.
				// TransferLocalRef lets the conversion release the array's local reference. The
				// result is a copy, so changing it does not change the Java object's list.
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for getCc. GetCc below uses the same array conversion as
		/// GetBcc.
		/// </summary>
		static Delegate cb_getCc;
#pragma warning disable 0169
		static Delegate GetGetCcHandler ()
		{
			if (cb_getCc == null)
				cb_getCc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCc);
			return cb_getCc;
		}

		/// <summary>
		/// Java-to-managed path for getCc, returning a freshly allocated Java array built from the
		/// managed result.
		/// </summary>
		static IntPtr n_GetCc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetCc ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getCc' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getCc", "()[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetCcHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetCc ()
		{
			const string __id = "getCc.()[Lcom/google/mms/pdu/EncodedStringValue;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for getContentType.
		/// </summary>
		static Delegate cb_getContentType;
#pragma warning disable 0169
		static Delegate GetGetContentTypeHandler ()
		{
			if (cb_getContentType == null)
				cb_getContentType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContentType);
			return cb_getContentType;
		}

		static IntPtr n_GetContentType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The managed byte array is copied into a new Java byte[] for the Java caller.
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetContentType ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getContentType' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getContentType", "()[B", "GetGetContentTypeHandler")]
		public virtual unsafe byte[] GetContentType ()
		{
			// "()[B" means no parameters returning byte[].
			const string __id = "getContentType.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java byte[] into a new managed byte[] and releases the local
				// reference. Later changes to the returned array do not affect the Java object.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for getMessageClass. GetMessageClass below converts its byte[]
		/// result the same way GetContentType does.
		/// </summary>
		static Delegate cb_getMessageClass;
#pragma warning disable 0169
		static Delegate GetGetMessageClassHandler ()
		{
			if (cb_getMessageClass == null)
				cb_getMessageClass = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessageClass);
			return cb_getMessageClass;
		}

		static IntPtr n_GetMessageClass (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetMessageClass ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getMessageClass' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getMessageClass", "()[B", "GetGetMessageClassHandler")]
		public virtual unsafe byte[] GetMessageClass ()
		{
			const string __id = "getMessageClass.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for getTransactionId. GetTransactionId below follows the same
		/// byte[] pattern as GetContentType.
		/// </summary>
		static Delegate cb_getTransactionId;
#pragma warning disable 0169
		static Delegate GetGetTransactionIdHandler ()
		{
			if (cb_getTransactionId == null)
				cb_getTransactionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTransactionId);
			return cb_getTransactionId;
		}

		static IntPtr n_GetTransactionId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetTransactionId ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='getTransactionId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getTransactionId", "()[B", "GetGetTransactionIdHandler")]
		public virtual unsafe byte[] GetTransactionId ()
		{
			const string __id = "getTransactionId.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for setBcc.
		/// </summary>
		static Delegate cb_setBcc_arrayLcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetSetBcc_arrayLcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setBcc_arrayLcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setBcc_arrayLcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBcc_arrayLcom_google_mms_pdu_EncodedStringValue_);
			return cb_setBcc_arrayLcom_google_mms_pdu_EncodedStringValue_;
		}

		/// <summary>
		/// Java-to-managed path for setBcc: it converts the incoming Java array to a managed array,
		/// calls the managed SetBcc, then writes any changes back into the Java array.
		/// </summary>
		static void n_SetBcc_arrayLcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer because the array reference belongs to Java's call frame; the
			// conversion copies the elements without releasing it.
			global::Com.Google.Mms.Pdu.EncodedStringValue[]? value = (global::Com.Google.Mms.Pdu.EncodedStringValue[]?) global::Android.Runtime.JNIEnv.GetArray (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			__this.SetBcc (value);
			// The copy-back lets Java see changes a managed override made to the array elements.
			// It is skipped when the conversion produced null.
			if (value != null)
				global::Android.Runtime.JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='setBcc' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[global::Android.Runtime.Register ("setBcc", "([Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetBcc_arrayLcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void SetBcc (global::Com.Google.Mms.Pdu.EncodedStringValue[] value)
		{
			// "([Lcom/google/mms/pdu/EncodedStringValue;)V" means one EncodedStringValue array
			// parameter returning void. The method replaces the Java object's Bcc list with the
			// given array.
			const string __id = "setBcc.([Lcom/google/mms/pdu/EncodedStringValue;)V";
			// The managed array is copied into a new Java array before the call. Java receives
			// that copy, not the managed array itself.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The finally block runs even when the Java call throws. For a non-null value, it
				// copies the Java array back so the managed array matches anything Java wrote,
				// then frees the local reference.
				if (value != null) {
					// Example: if Java replaced element 0 of the three-element array it received,
					// this copy puts that replacement into value[0] of the caller's array.
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				// Keeps the managed array and its wrapper elements alive until the Java call and
				// the copy-back have finished.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached callback delegate for setCc. SetCc below uses the same array marshalling and
		/// copy-back as SetBcc.
		/// </summary>
		static Delegate cb_setCc_arrayLcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetSetCc_arrayLcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setCc_arrayLcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setCc_arrayLcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCc_arrayLcom_google_mms_pdu_EncodedStringValue_);
			return cb_setCc_arrayLcom_google_mms_pdu_EncodedStringValue_;
		}

		/// <summary>
		/// Java-to-managed path for setCc, with the same convert, call, copy-back sequence as
		/// setBcc's callback.
		/// </summary>
		static void n_SetCc_arrayLcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Mms.Pdu.EncodedStringValue[]? value = (global::Com.Google.Mms.Pdu.EncodedStringValue[]?) global::Android.Runtime.JNIEnv.GetArray (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			__this.SetCc (value);
			if (value != null)
				global::Android.Runtime.JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='setCc' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[global::Android.Runtime.Register ("setCc", "([Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetCc_arrayLcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void SetCc (global::Com.Google.Mms.Pdu.EncodedStringValue[] value)
		{
			// Replaces the Java object's Cc list; the signature key uses the same
			// EncodedStringValue array type as setBcc.
			const string __id = "setCc.([Lcom/google/mms/pdu/EncodedStringValue;)V";
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached callback delegate for setContentType.
		/// </summary>
		static Delegate cb_setContentType_arrayB;
#pragma warning disable 0169
		static Delegate GetSetContentType_arrayBHandler ()
		{
			if (cb_setContentType_arrayB == null)
				cb_setContentType_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentType_arrayB);
			return cb_setContentType_arrayB;
		}

		/// <summary>
		/// Java-to-managed path for setContentType: it copies Java's byte[] into a managed array,
		/// calls the managed setter, and copies the bytes back.
		/// </summary>
		static void n_SetContentType_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Byte elements are copied by value, so the managed array is independent of the Java
			// array until the explicit copy-back below.
			byte[]? value = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetContentType (value);
			if (value != null)
				global::Android.Runtime.JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='setContentType' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setContentType", "([B)V", "GetSetContentType_arrayBHandler")]
		public virtual unsafe void SetContentType (byte[] value)
		{
			// "([B)V" means one byte[] parameter returning void. The array is copied out to Java
			// and back again, in the same way as the constructor's contentType argument.
			const string __id = "setContentType.([B)V";
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached callback delegate for setMessageClass. SetMessageClass below marshals its byte[]
		/// just like SetContentType.
		/// </summary>
		static Delegate cb_setMessageClass_arrayB;
#pragma warning disable 0169
		static Delegate GetSetMessageClass_arrayBHandler ()
		{
			if (cb_setMessageClass_arrayB == null)
				cb_setMessageClass_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMessageClass_arrayB);
			return cb_setMessageClass_arrayB;
		}

		static void n_SetMessageClass_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			byte[]? value = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMessageClass (value);
			if (value != null)
				global::Android.Runtime.JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='setMessageClass' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setMessageClass", "([B)V", "GetSetMessageClass_arrayBHandler")]
		public virtual unsafe void SetMessageClass (byte[] value)
		{
			// Key for the Java setMessageClass method, which takes a single byte[] parameter.
			const string __id = "setMessageClass.([B)V";
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached callback delegate for setTo.
		/// </summary>
		static Delegate cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetSetTo_arrayLcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTo_arrayLcom_google_mms_pdu_EncodedStringValue_);
			return cb_setTo_arrayLcom_google_mms_pdu_EncodedStringValue_;
		}

		/// <summary>
		/// Java-to-managed path for setTo, with the same convert, call, copy-back sequence used for
		/// the Bcc and Cc setters.
		/// </summary>
		static void n_SetTo_arrayLcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Mms.Pdu.EncodedStringValue[]? value = (global::Com.Google.Mms.Pdu.EncodedStringValue[]?) global::Android.Runtime.JNIEnv.GetArray (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			__this.SetTo (value);
			if (value != null)
				global::Android.Runtime.JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='setTo' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[global::Android.Runtime.Register ("setTo", "([Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetTo_arrayLcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void SetTo (global::Com.Google.Mms.Pdu.EncodedStringValue[] value)
		{
			// Replaces the Java object's To list with the given EncodedStringValue array. The
			// marshalling matches SetBcc and SetCc.
			const string __id = "setTo.([Lcom/google/mms/pdu/EncodedStringValue;)V";
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached callback delegate for setTransactionId.
		/// </summary>
		static Delegate cb_setTransactionId_arrayB;
#pragma warning disable 0169
		static Delegate GetSetTransactionId_arrayBHandler ()
		{
			if (cb_setTransactionId_arrayB == null)
				cb_setTransactionId_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTransactionId_arrayB);
			return cb_setTransactionId_arrayB;
		}

		/// <summary>
		/// Java-to-managed path for setTransactionId, passing Java's byte[] to the managed setter
		/// and copying the bytes back afterward.
		/// </summary>
		static void n_SetTransactionId_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.SendReq __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.SendReq> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			byte[]? value = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_value, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetTransactionId (value);
			if (value != null)
				global::Android.Runtime.JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='SendReq']/method[@name='setTransactionId' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setTransactionId", "([B)V", "GetSetTransactionId_arrayBHandler")]
		public virtual unsafe void SetTransactionId (byte[] value)
		{
			// "([B)V" again: one byte[] parameter. Marshalling matches the transactionId argument
			// of the four-argument constructor.
			const string __id = "setTransactionId.([B)V";
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// A null value skips both the copy-back and the reference deletion; only a
				// non-null array gets the copy-back and release.
				if (value != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

	}
}
