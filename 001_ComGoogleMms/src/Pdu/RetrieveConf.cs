/*
 * Exposes the Java class com.google.mms.pdu.RetrieveConf to managed code as a subclass of
 * MultimediaMessagePdu, with one delegating member for each Java method listed here. Managed calls
 * go through the shared _members table, which finds each Java method by its name-and-signature key
 * and invokes it virtually on the Java object behind Handle. Java calls into managed overrides
 * take the reverse path: each Register attribute names a handler getter, which lazily builds and
 * caches a delegate to a static n_ method, and that method finds the managed wrapper for the Java
 * reference and calls the matching virtual member. Object arguments and results travel as JNI
 * handles, and byte[] values are copied between managed and Java arrays in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']"
	[global::Android.Runtime.Register ("com/google/mms/pdu/RetrieveConf", DoNotGenerateAcw=true)]
	public class RetrieveConf : global::Com.Google.Mms.Pdu.MultimediaMessagePdu {
		/// <summary>
		/// JNI class reference for com/google/mms/pdu/RetrieveConf, read from the peer type held by
		/// _members; it is the same handle ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's own member table, so method and constructor lookups
		/// resolve against RetrieveConf rather than the parent Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this class's Java handle and managed type, both
		/// taken from _members, in place of the values the parent class reports.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// One static table for the whole class, built from the JNI class name and the managed
		/// type; every instance member below looks up its Java method through it, so the class name
		/// string must match the Java class exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/google/mms/pdu/RetrieveConf", typeof (RetrieveConf));

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference, and no Java instance is created here.
		/// </summary>
		protected RetrieveConf (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/constructor[@name='RetrieveConf' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RetrieveConf () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor call left a non-zero handle, a Java peer is already attached
			// and the creation steps below are skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Starts creation through the no-argument Java constructor; GetType() is passed
				// rather than typeof(RetrieveConf), so a managed subclass is the type used for the
				// new instance.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Attaches the new Java object to this wrapper; TransferLocalRef hands the local
				// reference over to the wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes the creation begun above with the same signature; it is passed this,
				// so it follows SetHandle.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getDeliveryReport callback; null until the
		/// handler getter first runs.
		/// </summary>
		static Delegate cb_getDeliveryReport;
		/// <summary>
		/// Named as the connector in the getter's Register attribute; builds the delegate on the
		/// first call and returns the cached one afterwards.
		/// </summary>
		static Delegate GetGetDeliveryReportHandler ()
		{
			if (cb_getDeliveryReport == null)
				cb_getDeliveryReport = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDeliveryReport);
			return cb_getDeliveryReport;
		}

		/// <summary>
		/// Runs when Java calls getDeliveryReport on an object whose managed type overrides
		/// DeliveryReport; the lookup uses DoNotTransfer because the Java caller still owns the
		/// reference, and reading the virtual property runs the override.
		/// </summary>
		static int n_GetDeliveryReport (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeliveryReport;
		}

		/// <summary>
		/// Cached delegate for the setDeliveryReport callback, filled on first use by the handler
		/// below.
		/// </summary>
		static Delegate cb_setDeliveryReport_I;
		static Delegate GetSetDeliveryReport_IHandler ()
		{
			if (cb_setDeliveryReport_I == null)
				cb_setDeliveryReport_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDeliveryReport_I);
			return cb_setDeliveryReport_I;
		}

		/// <summary>
		/// Java-to-managed path for setDeliveryReport: finds the wrapper without taking the
		/// reference and assigns through the virtual setter, so a managed override sees the int.
		/// </summary>
		static void n_SetDeliveryReport_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DeliveryReport = value;
		}

		// Metadata.xml XPath virtual method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getDeliveryReport' and count(parameter)=0]"
		public virtual unsafe int DeliveryReport {
			[Register ("getDeliveryReport", "()I", "GetGetDeliveryReportHandler")] get {
				const string __id = "getDeliveryReport.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setDeliveryReport", "(I)V", "GetSetDeliveryReport_IHandler")] set {
				const string __id = "setDeliveryReport.(I)V";
				try {
					// One-slot argument array on the stack holding the int; it lives only for this
					// call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same lazy, cached pattern as the delivery report handlers, here for getReadReport.
		/// </summary>
		static Delegate cb_getReadReport;
		static Delegate GetGetReadReportHandler ()
		{
			if (cb_getReadReport == null)
				cb_getReadReport = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReadReport);
			return cb_getReadReport;
		}

		/// <summary>
		/// Called from Java; returns the managed ReadReport value, which may come from a managed
		/// override.
		/// </summary>
		static int n_GetReadReport (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReadReport;
		}

		/// <summary>
		/// Cached delegate for the setReadReport callback.
		/// </summary>
		static Delegate cb_setReadReport_I;
		static Delegate GetSetReadReport_IHandler ()
		{
			if (cb_setReadReport_I == null)
				cb_setReadReport_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetReadReport_I);
			return cb_setReadReport_I;
		}

		/// <summary>
		/// Passes the int from Java straight into the virtual ReadReport setter.
		/// </summary>
		static void n_SetReadReport_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReadReport = value;
		}

		// Metadata.xml XPath virtual method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getReadReport' and count(parameter)=0]"
		public virtual unsafe int ReadReport {
			[Register ("getReadReport", "()I", "GetGetReadReportHandler")] get {
				const string __id = "getReadReport.()I";
				try {
					// Returns whatever int the Java object holds; no range check is made on the
					// managed side.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setReadReport", "(I)V", "GetSetReadReport_IHandler")] set {
				const string __id = "setReadReport.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int goes to Java unchanged; any checking is left to the Java method.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getRetrieveStatus callback.
		/// </summary>
		static Delegate cb_getRetrieveStatus;
		static Delegate GetGetRetrieveStatusHandler ()
		{
			if (cb_getRetrieveStatus == null)
				cb_getRetrieveStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRetrieveStatus);
			return cb_getRetrieveStatus;
		}

		/// <summary>
		/// Called from Java to read RetrieveStatus through the managed property, so a managed
		/// override supplies the value.
		/// </summary>
		static int n_GetRetrieveStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RetrieveStatus;
		}

		/// <summary>
		/// Cached delegate for the setRetrieveStatus callback.
		/// </summary>
		static Delegate cb_setRetrieveStatus_I;
		static Delegate GetSetRetrieveStatus_IHandler ()
		{
			if (cb_setRetrieveStatus_I == null)
				cb_setRetrieveStatus_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRetrieveStatus_I);
			return cb_setRetrieveStatus_I;
		}

		/// <summary>
		/// Forwards the int Java passed into the virtual RetrieveStatus setter.
		/// </summary>
		static void n_SetRetrieveStatus_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RetrieveStatus = value;
		}

		// Metadata.xml XPath virtual method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getRetrieveStatus' and count(parameter)=0]"
		public virtual unsafe int RetrieveStatus {
			[Register ("getRetrieveStatus", "()I", "GetGetRetrieveStatusHandler")] get {
				const string __id = "getRetrieveStatus.()I";
				try {
					// Virtual int call on the Java object, same shape as the other int getters.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setRetrieveStatus", "(I)V", "GetSetRetrieveStatus_IHandler")] set {
				const string __id = "setRetrieveStatus.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Wraps the new status in the single argument slot passed to
					// setRetrieveStatus.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for getRetrieveText; its callback returns an object handle instead of an
		/// int.
		/// </summary>
		static Delegate cb_getRetrieveText;
		static Delegate GetGetRetrieveTextHandler ()
		{
			if (cb_getRetrieveText == null)
				cb_getRetrieveText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRetrieveText);
			return cb_getRetrieveText;
		}

		/// <summary>
		/// Called from Java; reads RetrieveText through the managed property and returns it as a
		/// JNI handle.
		/// </summary>
		static IntPtr n_GetRetrieveText (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the wrapped object for the
			// native method to return.
			return JNIEnv.ToLocalJniHandle (__this.RetrieveText);
		}

		/// <summary>
		/// Cached delegate for the setRetrieveText callback, whose argument is an object handle.
		/// </summary>
		static Delegate cb_setRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetSetRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_setRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		static void n_SetRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument reference stays owned by Java (DoNotTransfer); the wrapper found or
			// made for it is what the property setter receives.
			global::Com.Google.Mms.Pdu.EncodedStringValue value = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.RetrieveText = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getRetrieveText' and count(parameter)=0]"
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue RetrieveText {
			[Register ("getRetrieveText", "()Lcom/google/mms/pdu/EncodedStringValue;", "GetGetRetrieveTextHandler")] get {
				const string __id = "getRetrieveText.()Lcom/google/mms/pdu/EncodedStringValue;";
				try {
					// The signature ends in an object type, so the result comes back as a local
					// reference rather than a primitive.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives that local reference to GetObject, so the getter
					// leaves no reference for the caller to delete.
					return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setRetrieveText", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetRetrieveText_Lcom_google_mms_pdu_EncodedStringValue_Handler")] set {
				const string __id = "setRetrieveText.(Lcom/google/mms/pdu/EncodedStringValue;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as IntPtr.Zero, which Java sees as null; otherwise the
					// wrapper's own handle is passed.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the managed wrapper reachable until the Java call returns, so its
					// handle cannot be released while Java is still using it.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the addCc callback.
		/// </summary>
		static Delegate cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetAddCc_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddCc_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_addCc_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		/// <summary>
		/// Called from Java; wraps the EncodedStringValue argument without taking its reference and
		/// forwards it to the virtual AddCc.
		/// </summary>
		static void n_AddCc_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Mms.Pdu.EncodedStringValue value = global::Java.Lang.Object.GetObject<Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.AddCc (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='addCc' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue']]"
		[Register ("addCc", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetAddCc_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
		public virtual unsafe void AddCc (global::Com.Google.Mms.Pdu.EncodedStringValue value)
		{
			const string __id = "addCc.(Lcom/google/mms/pdu/EncodedStringValue;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a Java null; there is no managed check on the value.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the argument wrapper alive across the Java call, as in the RetrieveText
				// setter.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached delegate for the getCc callback, which returns an array handle.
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
		/// Called from Java; converts the managed GetCc result into a Java array for the caller.
		/// </summary>
		static IntPtr n_GetCc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray builds a fresh Java array from the managed result, so Java receives its own
			// array rather than a view of the managed one.
			return JNIEnv.NewArray (__this.GetCc ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getCc' and count(parameter)=0]"
		[Register ("getCc", "()[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetCcHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetCc ()
		{
			const string __id = "getCc.()[Lcom/google/mms/pdu/EncodedStringValue;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray copies the Java array's elements into a new managed
				// EncodedStringValue[] and takes ownership of the local reference; writing to the
				// returned array does not change the Java one.
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
			}
		}

		static Delegate cb_getContentType;
#pragma warning disable 0169
		static Delegate GetGetContentTypeHandler ()
		{
			if (cb_getContentType == null)
				cb_getContentType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContentType);
			return cb_getContentType;
		}

		/// <summary>
		/// Called from Java; the managed byte[] from GetContentType is copied into a new Java byte
		/// array.
		/// </summary>
		static IntPtr n_GetContentType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetContentType ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getContentType' and count(parameter)=0]"
		[Register ("getContentType", "()[B", "GetGetContentTypeHandler")]
		public virtual unsafe byte[] GetContentType ()
		{
			const string __id = "getContentType.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Java byte array is copied into a new managed byte[], so edits to it stay on
				// the managed side.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		static Delegate cb_getMessageClass;
#pragma warning disable 0169
		static Delegate GetGetMessageClassHandler ()
		{
			if (cb_getMessageClass == null)
				cb_getMessageClass = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessageClass);
			return cb_getMessageClass;
		}

		/// <summary>
		/// Returns the managed GetMessageClass result to Java as a newly built byte array.
		/// </summary>
		static IntPtr n_GetMessageClass (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetMessageClass ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getMessageClass' and count(parameter)=0]"
		[Register ("getMessageClass", "()[B", "GetGetMessageClassHandler")]
		public virtual unsafe byte[] GetMessageClass ()
		{
			const string __id = "getMessageClass.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copy-out from Java as with GetContentType: the managed array is separate from
				// the Java one.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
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

		/// <summary>
		/// Returns the managed GetMessageId result to Java as a newly built byte array.
		/// </summary>
		static IntPtr n_GetMessageId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetMessageId ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getMessageId' and count(parameter)=0]"
		[Register ("getMessageId", "()[B", "GetGetMessageIdHandler")]
		public virtual unsafe byte[] GetMessageId ()
		{
			const string __id = "getMessageId.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The message id bytes are copied out of Java; the local reference is taken by
				// GetArray.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		static Delegate cb_getTransactionId;
#pragma warning disable 0169
		static Delegate GetGetTransactionIdHandler ()
		{
			if (cb_getTransactionId == null)
				cb_getTransactionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTransactionId);
			return cb_getTransactionId;
		}

		/// <summary>
		/// Returns the managed GetTransactionId result to Java as a newly built byte array.
		/// </summary>
		static IntPtr n_GetTransactionId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetTransactionId ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='getTransactionId' and count(parameter)=0]"
		[Register ("getTransactionId", "()[B", "GetGetTransactionIdHandler")]
		public virtual unsafe byte[] GetTransactionId ()
		{
			const string __id = "getTransactionId.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the transaction id bytes out of Java into a new managed array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the setContentType callback, whose argument is a Java byte array.
		/// </summary>
		static Delegate cb_setContentType_arrayB;
#pragma warning disable 0169
		static Delegate GetSetContentType_arrayBHandler ()
		{
			if (cb_setContentType_arrayB == null)
				cb_setContentType_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentType_arrayB);
			return cb_setContentType_arrayB;
		}

		static void n_SetContentType_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java array into a managed byte[] without taking the reference, since the
			// Java caller still owns it.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetContentType (value);
			// After the managed SetContentType runs, its possibly changed bytes are copied back
			// into the Java array, so Java sees any in-place edits; a null array skips the copy.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='setContentType' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setContentType", "([B)V", "GetSetContentType_arrayBHandler")]
		public virtual unsafe void SetContentType (byte[] value)
		{
			const string __id = "setContentType.([B)V";
			// NewArray copies the managed bytes into a new Java array, and that handle is the
			// argument Java receives.
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// After the call, Java's array content is copied back into value so in-place
				// changes made by Java reach the caller, and the local reference is then deleted;
				// with a null value this whole step is skipped.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				// Keeps value reachable until the copy back has finished.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached delegate for the setMessageClass callback.
		/// </summary>
		static Delegate cb_setMessageClass_arrayB;
#pragma warning disable 0169
		static Delegate GetSetMessageClass_arrayBHandler ()
		{
			if (cb_setMessageClass_arrayB == null)
				cb_setMessageClass_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMessageClass_arrayB);
			return cb_setMessageClass_arrayB;
		}

		/// <summary>
		/// Same round trip as the content type callback: copy in, call the virtual setter, copy
		/// changes back to Java.
		/// </summary>
		static void n_SetMessageClass_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMessageClass (value);
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='setMessageClass' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setMessageClass", "([B)V", "GetSetMessageClass_arrayBHandler")]
		public virtual unsafe void SetMessageClass (byte[] value)
		{
			const string __id = "setMessageClass.([B)V";
			// The bytes Java receives are a copy in a new Java array, not the managed array
			// itself.
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies Java's array back into value and frees the local reference, only when
				// value is non-null.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached delegate for the setMessageId callback.
		/// </summary>
		static Delegate cb_setMessageId_arrayB;
#pragma warning disable 0169
		static Delegate GetSetMessageId_arrayBHandler ()
		{
			if (cb_setMessageId_arrayB == null)
				cb_setMessageId_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMessageId_arrayB);
			return cb_setMessageId_arrayB;
		}

		/// <summary>
		/// Copies the Java byte array in, calls the virtual SetMessageId, then writes any managed
		/// changes back into the Java array.
		/// </summary>
		static void n_SetMessageId_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMessageId (value);
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='setMessageId' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setMessageId", "([B)V", "GetSetMessageId_arrayBHandler")]
		public virtual unsafe void SetMessageId (byte[] value)
		{
			const string __id = "setMessageId.([B)V";
			// Builds the Java copy of the message id bytes passed to setMessageId.
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Back-copy and local reference release, skipped when value is null.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached delegate for the setTransactionId callback.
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
		/// Round trip for setTransactionId: Java array to managed, virtual call, managed changes
		/// back to Java.
		/// </summary>
		static void n_SetTransactionId_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.RetrieveConf __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.RetrieveConf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetTransactionId (value);
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='RetrieveConf']/method[@name='setTransactionId' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setTransactionId", "([B)V", "GetSetTransactionId_arrayBHandler")]
		public virtual unsafe void SetTransactionId (byte[] value)
		{
			const string __id = "setTransactionId.([B)V";
			// Builds the Java copy of the transaction id bytes for the call.
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Brings Java's edits back into value and deletes the local reference; for null,
				// nothing is copied or deleted.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				// Holds value alive until the back-copy above has finished.
				GC.KeepAlive (value);
			}
		}

	}
}
