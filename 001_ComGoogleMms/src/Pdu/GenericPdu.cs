/*
 * Exposes a Java PDU object to managed code through JNI. It has three read-write properties: a
 * sender held as an EncodedStringValue, and a message type and a version held as integers. Each
 * property forwards to the Java getter or setter through the shared _members table with virtual
 * dispatch. Each cb_ field, handler and n_ method trio serves the opposite direction, letting Java
 * calls on a managed subclass reach the overridden managed property.
 */
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Google.Mms.Pdu
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='GenericPdu']"
	[Register ("com/google/mms/pdu/GenericPdu", DoNotGenerateAcw=true)]
	public class GenericPdu : global::Java.Lang.Object
	{
		/// <summary>
		/// Caches the JNI class and member lookups for the Java type; each property below resolves
		/// its getter and setter here by signature string.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/GenericPdu", typeof (GenericPdu));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Wraps an existing Java reference; transfer says whether the wrapper takes over that
		/// reference or only borrows it.
		/// </summary>
		protected GenericPdu (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe GenericPdu ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, so no second Java object
			// may be created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Uses the no-argument constructor, so null stands for the empty argument list.
			// StartCreateInstance, SetHandle and FinishCreateInstance must run in this order.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}


		/// <summary>
		/// Delegate for Java calls to getFrom, created once on first request.
		/// </summary>
		static Delegate? cb_getFrom;
#pragma warning disable 0169
		static Delegate GetGetFromHandler ()
		{
			if (cb_getFrom == null)
				cb_getFrom = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFrom);
			return cb_getFrom;
		}

		static IntPtr n_GetFrom (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.GenericPdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.GenericPdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gives Java a new local reference for the sender wrapper, or a null reference when
			// From is null.
			return JNIEnv.ToLocalJniHandle (__this.From);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java calls to setFrom, created once on first request.
		/// </summary>
		static Delegate? cb_setFrom_Lcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetSetFrom_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setFrom_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setFrom_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFrom_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_setFrom_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		static void n_SetFrom_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.GenericPdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.GenericPdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Resolves the sender without taking over Java's reference; a null Java value reaches
			// the managed setter as null.
			var value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.From = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='GenericPdu']/method[@name='getFrom' and count(parameter)=0]"
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue? From {
			[Register ("getFrom", "()Lcom/google/mms/pdu/EncodedStringValue;", "GetGetFromHandler")]
			get {
				const string __id = "getFrom.()Lcom/google/mms/pdu/EncodedStringValue;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes GetObject take over the local reference, and a null Java
				// result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setFrom", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetFrom_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
			set {
				const string __id = "setFrom.(Lcom/google/mms/pdu/EncodedStringValue;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null sender is passed to Java as a null reference.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps value reachable until the Java setter has returned, so its handle stays
				// valid during the call.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate for Java calls to getMessageType, created once on first request.
		/// </summary>
		static Delegate? cb_getMessageType;
#pragma warning disable 0169
		static Delegate GetGetMessageTypeHandler ()
		{
			if (cb_getMessageType == null)
				cb_getMessageType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMessageType);
			return cb_getMessageType;
		}

		static int n_GetMessageType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.GenericPdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.GenericPdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the virtual property, so a managed override supplies the value Java receives.
			return __this.MessageType;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java calls to setMessageType, created once on first request.
		/// </summary>
		static Delegate? cb_setMessageType_I;
#pragma warning disable 0169
		static Delegate GetSetMessageType_IHandler ()
		{
			if (cb_setMessageType_I == null)
				cb_setMessageType_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMessageType_I);
			return cb_setMessageType_I;
		}

		static void n_SetMessageType_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.GenericPdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.GenericPdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MessageType = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='GenericPdu']/method[@name='getMessageType' and count(parameter)=0]"
		public virtual unsafe int MessageType {
			[Register ("getMessageType", "()I", "GetGetMessageTypeHandler")]
			get {
				const string __id = "getMessageType.()I";
				// Returns whatever integer the Java getter gives; no range is checked here.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setMessageType", "(I)V", "GetSetMessageType_IHandler")]
			set {
				const string __id = "setMessageType.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Any int is passed on unchanged; whether it is valid is decided on the Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate for Java calls to getMmsVersion, created once on first request.
		/// </summary>
		static Delegate? cb_getMmsVersion;
#pragma warning disable 0169
		static Delegate GetGetMmsVersionHandler ()
		{
			if (cb_getMmsVersion == null)
				cb_getMmsVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMmsVersion);
			return cb_getMmsVersion;
		}

		static int n_GetMmsVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.GenericPdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.GenericPdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MmsVersion;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java calls to setMmsVersion, created once on first request.
		/// </summary>
		static Delegate? cb_setMmsVersion_I;
#pragma warning disable 0169
		static Delegate GetSetMmsVersion_IHandler ()
		{
			if (cb_setMmsVersion_I == null)
				cb_setMmsVersion_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMmsVersion_I);
			return cb_setMmsVersion_I;
		}

		static void n_SetMmsVersion_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.GenericPdu __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.GenericPdu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MmsVersion = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='GenericPdu']/method[@name='getMmsVersion' and count(parameter)=0]"
		public virtual unsafe int MmsVersion {
			[Register ("getMmsVersion", "()I", "GetGetMmsVersionHandler")]
			get {
				const string __id = "getMmsVersion.()I";
				// The Java getter is invoked virtually, so a Java subclass's getMmsVersion
				// answers.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setMmsVersion", "(I)V", "GetSetMmsVersion_IHandler")]
			set {
				const string __id = "setMmsVersion.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Any int is passed on unchanged, with no range check before the Java setter runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
	}
}
