/*
 * Binds the Java class com/google/mms/pdu/NotifyRespInd, a GenericPdu subclass, in the same way as
 * NotificationInd. C# members call the Java getters and setters through the static _members table,
 * and the static n_ callbacks let Java reach overrides in managed subclasses. The public
 * constructor builds the Java object from a version, a transaction id and a status. It copies the
 * id bytes across and then back.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {
	/// <summary>
	/// Maps this type to the existing Java class. No Android callable wrapper is produced for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/mms/pdu/NotifyRespInd", DoNotGenerateAcw=true)]
	public class NotifyRespInd : global::Com.Google.Mms.Pdu.GenericPdu {
		internal static new IntPtr class_ref {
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
		/// Wraps an existing Java object. transfer decides whether this peer owns the JNI reference
		/// or only borrows it.
		/// </summary>
		protected NotifyRespInd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(I[BI)V", "")]
		public unsafe NotifyRespInd (int mmsVersion, byte[] transactionId, int status) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the Java object already exists and only its managed peer is
			// being bound.
			if (Handle != IntPtr.Zero)
				return;

			// Copies transactionId into a Java byte[] so it can travel as the middle argument of
			// "(I[BI)V", which reads as int, byte array, int, returning void.
			var native_transactionId = JNIEnv.NewArray (transactionId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (mmsVersion);
				__args [1] = new JniArgumentValue (native_transactionId);
				__args [2] = new JniArgumentValue (status);
				// The same three-slot argument array goes to both StartCreateInstance and
				// FinishCreateInstance, so every constructor argument reaches whichever step runs
				// the Java constructor. SetHandle in between makes this peer own the new object's
				// reference.
				var __r = _members.InstanceMethods.StartCreateInstance ("(I[BI)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I[BI)V", this, __args);
			} finally {
				// Runs even if construction throws. Java's copy of the id is written back into
				// transactionId, and its local reference is freed. A null transactionId skips this
				// block.
				if (transactionId != null) {
					JNIEnv.CopyArray (native_transactionId, transactionId);
					JNIEnv.DeleteLocalRef (native_transactionId);
					GC.KeepAlive (transactionId);
				}
			}
		}

		static Delegate cb_getReportAllowed;
		static Delegate GetGetReportAllowedHandler ()
		{
			if (cb_getReportAllowed == null)
				cb_getReportAllowed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReportAllowed);
			return cb_getReportAllowed;
		}

		/// <summary>
		/// Java's getReportAllowed on a managed subclass lands here. It reads the virtual property
		/// so that an override supplies the answer.
		/// </summary>
		static int n_GetReportAllowed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotifyRespInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotifyRespInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReportAllowed;
		}

		static Delegate cb_setReportAllowed_I;
#pragma warning disable 0169
		static Delegate GetSetReportAllowed_IHandler ()
		{
			if (cb_setReportAllowed_I == null)
				cb_setReportAllowed_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetReportAllowed_I);
			return cb_setReportAllowed_I;
		}

		static void n_SetReportAllowed_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Com.Google.Mms.Pdu.NotifyRespInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotifyRespInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReportAllowed = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// ReportAllowed lives on the Java object. Each get and set is one JNI call, so reading it
		/// in a loop costs one call per read.
		/// </summary>
		public virtual unsafe int ReportAllowed {
			[Register ("getReportAllowed", "()I", "GetGetReportAllowedHandler")]
			get {
				const string __id = "getReportAllowed.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setReportAllowed", "(I)V", "GetSetReportAllowed_IHandler")]
			set {
				const string __id = "setReportAllowed.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getStatus;
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetStatus);
			return cb_getStatus;
		}

		/// <summary>
		/// Java's getStatus call is routed through the virtual Status property so that a subclass
		/// override answers it.
		/// </summary>
		static int n_GetStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.NotifyRespInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotifyRespInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Status;
		}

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
			global::Com.Google.Mms.Pdu.NotifyRespInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotifyRespInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Status = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Status is read and written through getStatus and setStatus with signatures "()I" and
		/// "(I)V". Nothing is cached on the managed side.
		/// </summary>
		public virtual unsafe int Status {
			[Register ("getStatus", "()I", "GetGetStatusHandler")]
			get {
				const string __id = "getStatus.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			[Register ("setStatus", "(I)V", "GetSetStatus_IHandler")]
			set {
				const string __id = "setStatus.(I)V";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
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
			global::Com.Google.Mms.Pdu.NotifyRespInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotifyRespInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new Java copy of the managed id bytes.
			return JNIEnv.NewArray (__this.GetTransactionId ());
		}

		[Register ("getTransactionId", "()[B", "GetGetTransactionIdHandler")]
		public virtual unsafe byte[] GetTransactionId ()
		{
			const string __id = "getTransactionId.()[B";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Hands back a managed copy of the Java id bytes. TransferLocalRef takes over the
			// returned local reference.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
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
			global::Com.Google.Mms.Pdu.NotifyRespInd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.NotifyRespInd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies Java's array in, calls the virtual setter, then writes any change back to
			// Java's array.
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
			// As in the constructor, the id is copied to Java and back. Passing {1, 2}, for
			// example, leaves value holding whatever bytes Java left in its two-element array when
			// setTransactionId returns.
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
		/// Shared member table keyed by the Java class name. Every member above looks up its Java
		/// method through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/NotifyRespInd", typeof (NotifyRespInd));
	}
}
