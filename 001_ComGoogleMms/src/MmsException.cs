/*
 * Managed wrapper for the Java exception com/google/mms/MmsException, which
 * InvalidHeaderValueException extends. Each of the four public constructors picks the Java
 * constructor whose JNI signature fits its arguments: none, a message, a message and a cause, or a
 * cause alone. It marshals those arguments, has the runtime create the Java object and binds that
 * object to this wrapper. The protected constructor instead adopts an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Google.Mms {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms']/class[@name='MmsException']"
	[global::Android.Runtime.Register ("com/google/mms/MmsException", DoNotGenerateAcw=true)]
	public class MmsException : global::Java.Lang.Exception {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lookup table for com/google/mms/MmsException; every constructor below resolves its
		/// signature through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/MmsException", typeof (MmsException));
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
		/// Adopts an existing Java object. Subclasses such as InvalidHeaderValueException chain to
		/// this overload with IntPtr.Zero, so only the most derived constructor creates the Java
		/// object.
		/// </summary>
		protected MmsException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms']/class[@name='MmsException']/constructor[@name='MmsException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe MmsException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early if a Java peer is already attached, so constructing the wrapper never
			// creates a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// Passing GetType() rather than typeof(MmsException) lets the runtime create the
				// Java object for the actual managed type, which matters when a managed class
				// derives from this one.
				var __ret = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// Binds the new Java object to this wrapper and takes over its local reference
				// before FinishCreateInstance runs, so the wrapper is already attached when
				// construction completes.
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms']/class[@name='MmsException']/constructor[@name='MmsException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe MmsException (string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_message = global::Android.Runtime.JNIEnv.NewString (message);
			const string __id = "(Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __ret = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms']/class[@name='MmsException']/constructor[@name='MmsException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public unsafe MmsException (string? message, global::Java.Lang.Throwable? cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_message = global::Android.Runtime.JNIEnv.NewString (message);
			const string __id = "(Ljava/lang/String;Ljava/lang/Throwable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				// A null cause becomes a zero handle, which JNI passes as a Java null. The cause's
				// reference belongs to its own wrapper and is not released here; only the message
				// string is.
				__args [1] = new JniArgumentValue (cause == null ? IntPtr.Zero : cause.Handle);
				var __ret = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms']/class[@name='MmsException']/constructor[@name='MmsException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public unsafe MmsException (global::Java.Lang.Throwable? cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Ljava/lang/Throwable;)V";

			// There is no try/finally here because this overload creates no local reference of its
			// own, so nothing needs releasing afterwards.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cause == null ? IntPtr.Zero : cause.Handle);
			var __ret = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

	}
}
