/*
 * Wraps the Java class com/google/mms/pdu/PduContentTypes so managed code can create and hold an
 * instance. No fields or methods of the Java class are exposed here, only the peer bookkeeping and
 * two constructors.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduContentTypes']"
	[global::Android.Runtime.Register("com/google/mms/pdu/PduContentTypes", DoNotGenerateAcw=true)]
	public class PduContentTypes : global::Java.Lang.Object
	{
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/PduContentTypes", typeof (PduContentTypes));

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
		/// Wraps an existing Java object; transfer says whether the wrapper takes over the
		/// reference.
		/// </summary>
		protected PduContentTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduContentTypes']/constructor[@name='PduContentTypes' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PduContentTypes () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java handle is already bound, as when this object is built to
			// wrap an existing Java instance.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// The ()V constructor takes no arguments, so null stands in for the argument array.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
