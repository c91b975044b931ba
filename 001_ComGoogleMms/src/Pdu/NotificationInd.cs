/*
 * Exposes the Java class com/google/mms/pdu/NotificationInd to C# as a subclass of GenericPdu, and
 * every member forwards over JNI. Calls from C# look up the Java method in the shared static
 * _members table by a key made of the method name and its signature. They invoke it virtually, so
 * a Java override still runs. Calls from Java into a managed subclass return through the static n_
 * callbacks, whose delegates the Get...Handler methods named in each Register attribute create
 * lazily. Those callbacks forward to the virtual C# members. Byte arrays cross the boundary as
 * copies, and setters copy their contents back after the call.
 */
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Google.Mms.Pdu {


	/// <summary>
	/// Ties this type to the Java class by its JNI name. DoNotGenerateAcw=true means no Android
	/// callable wrapper is produced for it, because the Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/mms/pdu/NotificationInd", DoNotGenerateAcw=true)]
	public class NotificationInd : global::Com.Google.Mms.Pdu.GenericPdu {
		/// <summary>
		/// Hides the base class_ref and returns the JNI class handle that _members resolved for
		/// com/google/mms/pdu/NotificationInd.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's member table instead of the base class's, so lookups made through
		/// JniPeerMembers target the NotificationInd Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the Java class and managed type at which this
		/// binding stands. The runtime compares an instance's actual type against them to tell this
		/// class apart from managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer says whether this peer takes over the
		/// JNI reference or only borrows it.
		/// </summary>
		protected NotificationInd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe NotificationInd () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java object already exists and this constructor is only
			// binding its managed peer, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance yields the Java object for this instance's runtime type, and
			// FinishCreateInstance completes construction with the no-argument "()V" constructor.
			// SetHandle must run between them so that this peer owns the returned local reference
			// and Finish has an object to act on.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached callback delegate for Java's getContentClass. It is null until
		/// GetGetContentClassHandler first runs, and after that the one delegate is reused.
		/// </summary>
		static Delegate cb_getContentClass;
		/// <summary>
		/// Named as the connector in the getter's Register attribute, so the runtime asks it for
		/// the delegate to register for getContentClass.
		/// </summary>
		static Delegate GetGetContentClassHandler ()
		{
			if (cb_getContentClass == null)
				cb_getContentClass = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetContentClass);
			return cb_getContentClass;
		}

		/// <summary>
		/// Java lands here when getContentClass is called on an object that has a managed peer. The
		/// existing peer is found for native__this with DoNotTransfer, because the reference is
		/// only borrowed. The virtual property is then read, so a subclass override supplies the
		/// value.
		/// </summary>
		static int n_GetContentClass (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ContentClass;
		}

		static Delegate cb_setContentClass_I;
#pragma warning disable 0169
		static Delegate GetSetContentClass_IHandler ()
		{
			if (cb_setContentClass_I == null)
				cb_setContentClass_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetContentClass_I);
			return cb_setContentClass_I;
		}

		/// <summary>
		/// The int arrives from Java unchanged and is assigned through the virtual property, so a
		/// subclass override sees the write.
		/// </summary>
		static void n_SetContentClass_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ContentClass = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Nothing is stored on the managed side: each read and each write is a JNI call to
		/// getContentClass or setContentClass on the Java object.
		/// </summary>
		public virtual unsafe int ContentClass {
			[Register ("getContentClass", "()I", "GetGetContentClassHandler")]
			get {
				const string __id = "getContentClass.()I";

				// The __id key joins the Java method name and its JNI signature, here "()I" for no
				// arguments returning int. The lookup uses this exact string, so it must match the
				// Java declaration.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setContentClass", "(I)V", "GetSetContentClass_IHandler")]
			set {
				const string __id = "setContentClass.(I)V";

				// A single argument slot is allocated on the stack for the int and lives only for
				// this call, which is why the setter is marked unsafe.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getDeliveryReport;
		static Delegate GetGetDeliveryReportHandler ()
		{
			if (cb_getDeliveryReport == null)
				cb_getDeliveryReport = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDeliveryReport);
			return cb_getDeliveryReport;
		}

		static int n_GetDeliveryReport (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeliveryReport;
		}

		static Delegate cb_setDeliveryReport_I;
#pragma warning disable 0169
		static Delegate GetSetDeliveryReport_IHandler ()
		{
			if (cb_setDeliveryReport_I == null)
				cb_setDeliveryReport_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDeliveryReport_I);
			return cb_setDeliveryReport_I;
		}

		static void n_SetDeliveryReport_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DeliveryReport = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same int pattern as ContentClass, bound to getDeliveryReport and
		/// setDeliveryReport.
		/// </summary>
		public virtual unsafe int DeliveryReport {
			[Register ("getDeliveryReport", "()I", "GetGetDeliveryReportHandler")]
			get {
				const string __id = "getDeliveryReport.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setDeliveryReport", "(I)V", "GetSetDeliveryReport_IHandler")]
			set {
				const string __id = "setDeliveryReport.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getExpiry;
		static Delegate GetGetExpiryHandler ()
		{
			if (cb_getExpiry == null)
				cb_getExpiry = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetExpiry);
			return cb_getExpiry;
		}

		static long n_GetExpiry (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Expiry;
		}

		static Delegate cb_setExpiry_J;
#pragma warning disable 0169
		static Delegate GetSetExpiry_JHandler ()
		{
			if (cb_setExpiry_J == null)
				cb_setExpiry_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetExpiry_J);
			return cb_setExpiry_J;
		}

		static void n_SetExpiry_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Expiry = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Bound to getExpiry and setExpiry. The J in "()J" and "(J)V" is the JNI code for a Java
		/// long, which maps one to one onto C# long, so values pass without narrowing.
		/// </summary>
		public virtual unsafe long Expiry {
			[Register ("getExpiry", "()J", "GetGetExpiryHandler")]
			get {
				const string __id = "getExpiry.()J";

				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			}

			[Register ("setExpiry", "(J)V", "GetSetExpiry_JHandler")]
			set {
				const string __id = "setExpiry.(J)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getMessageSize;
		static Delegate GetGetMessageSizeHandler ()
		{
			if (cb_getMessageSize == null)
				cb_getMessageSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetMessageSize);
			return cb_getMessageSize;
		}

		static long n_GetMessageSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MessageSize;
		}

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
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MessageSize = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same long pattern as Expiry, through getMessageSize and setMessageSize.
		/// </summary>
		public virtual unsafe long MessageSize {
			[Register ("getMessageSize", "()J", "GetGetMessageSizeHandler")]
			get {
				const string __id = "getMessageSize.()J";

				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			}

			[Register ("setMessageSize", "(J)V", "GetSetMessageSize_JHandler")]
			set {
				const string __id = "setMessageSize.(J)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getSubject;
		static Delegate GetGetSubjectHandler ()
		{
			if (cb_getSubject == null)
				cb_getSubject = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSubject);
			return cb_getSubject;
		}

		static IntPtr n_GetSubject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Subject is an object, so the managed result is turned back into a JNI local
			// reference, which Java receives as the return value.
			return JNIEnv.ToLocalJniHandle (__this.Subject);
		}

		static Delegate cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetSetSubject_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSubject_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_setSubject_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		static void n_SetSubject_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming reference is borrowed, so GetObject finds or wraps the
			// EncodedStringValue peer with DoNotTransfer and leaves the reference for Java to
			// release.
			global::Com.Google.Mms.Pdu.EncodedStringValue value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			__this.Subject = value;
		}
#pragma warning restore 0169

		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue Subject {
			[Register ("getSubject", "()Lcom/google/mms/pdu/EncodedStringValue;", "GetGetSubjectHandler")]
			get {
				const string __id = "getSubject.()Lcom/google/mms/pdu/EncodedStringValue;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the local reference returned by getSubject to GetObject,
				// which owns it from then on, so it is not leaked.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("setSubject", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetSetSubject_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
			set {
				const string __id = "setSubject.(Lcom/google/mms/pdu/EncodedStringValue;)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Subject is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps value reachable until Java has returned, so that collecting it cannot
				// release the handle setSubject is still using.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getContentLocation;
		static Delegate GetGetContentLocationHandler ()
		{
			if (cb_getContentLocation == null)
				cb_getContentLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContentLocation);
			return cb_getContentLocation;
		}

		static IntPtr n_GetContentLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java expects a Java byte[], so NewArray copies the managed result into a new one.
			// Later changes to the managed array are not seen by Java.
			return JNIEnv.NewArray (__this.GetContentLocation ());
		}

		[Register ("getContentLocation", "()[B", "GetGetContentLocationHandler")]
		public virtual unsafe byte[] GetContentLocation ()
		{
			const string __id = "getContentLocation.()[B";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray copies the Java byte[] into a new managed array and takes over the returned
			// local reference. The caller gets a copy, and editing it does not change the Java
			// object.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_getMessageClass;
		static Delegate GetGetMessageClassHandler ()
		{
			if (cb_getMessageClass == null)
				cb_getMessageClass = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessageClass);
			return cb_getMessageClass;
		}

		static IntPtr n_GetMessageClass (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed message class bytes into a new Java array, in the same way as
			// n_GetContentLocation.
			return JNIEnv.NewArray (__this.GetMessageClass ());
		}

		[Register ("getMessageClass", "()[B", "GetGetMessageClassHandler")]
		public virtual unsafe byte[] GetMessageClass ()
		{
			const string __id = "getMessageClass.()[B";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Returns a managed copy, the same as GetContentLocation, not a view of Java's array.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_getTransactionId;
		static Delegate GetGetTransactionIdHandler ()
		{
			if (cb_getTransactionId == null)
				cb_getTransactionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTransactionId);
			return cb_getTransactionId;
		}

		static IntPtr n_GetTransactionId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed transaction id bytes into a new Java array for Java to receive.
			return JNIEnv.NewArray (__this.GetTransactionId ());
		}

		[Register ("getTransactionId", "()[B", "GetGetTransactionIdHandler")]
		public virtual unsafe byte[] GetTransactionId ()
		{
			const string __id = "getTransactionId.()[B";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Returns a managed copy of the Java transaction id bytes and frees the returned local
			// reference.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_setContentLocation_arrayB;
#pragma warning disable 0169
		static Delegate GetSetContentLocation_arrayBHandler ()
		{
			if (cb_setContentLocation_arrayB == null)
				cb_setContentLocation_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentLocation_arrayB);
			return cb_setContentLocation_arrayB;
		}

		static void n_SetContentLocation_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java passes a borrowed array reference, and GetArray copies it into a managed array
			// before the virtual setter runs.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetContentLocation (value);
			// Any bytes the managed setter changed are written back into Java's array so the Java
			// caller sees them. This mirrors the copy-back in SetContentLocation.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		[Register ("setContentLocation", "([B)V", "GetSetContentLocation_arrayBHandler")]
		public virtual unsafe void SetContentLocation (byte[] value)
		{
			const string __id = "setContentLocation.([B)V";
			// NewArray copies value into a new Java byte[] local reference, because Java cannot
			// use a managed array directly.
			var native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The finally block runs even if the Java call throws. Java's array is copied back
				// into value, so if Java overwrote byte 0 of a 3-byte array, value[0] holds the
				// new byte afterwards. The local reference is then freed, and value stays
				// reachable until this point. A null value skips the block.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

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
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same copy-in, virtual call and copy-back sequence as n_SetContentLocation_arrayB,
			// for setMessageClass.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetMessageClass (value);
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		[Register ("setMessageClass", "([B)V", "GetSetMessageClass_arrayBHandler")]
		public virtual unsafe void SetMessageClass (byte[] value)
		{
			const string __id = "setMessageClass.([B)V";
			// Same sequence as SetContentLocation: copy to a Java array, call setMessageClass,
			// then copy back into value and free the reference in finally.
			var native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

		static Delegate cb_setTransactionId_arrayB;
#pragma warning disable 0169
		static Delegate GetSetTransactionId_arrayBHandler ()
		{
			if (cb_setTransactionId_arrayB == null)
				cb_setTransactionId_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTransactionId_arrayB);
			return cb_setTransactionId_arrayB;
		}

		static void n_SetTransactionId_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Com.Google.Mms.Pdu.NotificationInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotificationInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same copy-in, call and copy-back sequence, for setTransactionId.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetTransactionId (value);
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		[Register ("setTransactionId", "([B)V", "GetSetTransactionId_arrayBHandler")]
		public virtual unsafe void SetTransactionId (byte[] value)
		{
			const string __id = "setTransactionId.([B)V";
			// Copies the id bytes to Java and back around setTransactionId, the same as
			// SetContentLocation.
			var native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Member table shared by every call in this class. It resolves the Java class by its JNI
		/// name and looks up methods by each __id string. It is initialised before first use even
		/// though it is declared last.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/NotificationInd", typeof (NotificationInd));
	}
}
