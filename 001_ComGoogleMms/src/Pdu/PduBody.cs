/*
 * Wraps a Java object of class com/google/mms/pdu/PduBody so managed code can count, add, fetch,
 * look up, locate and remove its PduPart items. Each public member turns its arguments into JNI
 * values and calls the matching Java method through the shared static _members table. Each Java
 * method also has a static delegate field, a handler getter that fills it on first use, and an n_
 * callback. Together these let a Java-side call on a managed subclass reach the managed override:
 * the callback finds the managed peer and calls the virtual member. The Register attributes name
 * each handler getter as a string, so renaming a getter without updating its attribute breaks that
 * binding.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']"
	[global::Android.Runtime.Register ("com/google/mms/pdu/PduBody", DoNotGenerateAcw=true)]
	public class PduBody : global::Java.Lang.Object
	{

		/// <summary>
		/// Holds the delegate for the getPartsNum callback; it stays null until the handler below
		/// first runs, and the same delegate is reused afterwards.
		/// </summary>
		static Delegate cb_getPartsNum;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the third Register argument on PartsNum, not called from managed
		/// code; it wraps n_GetPartsNum once so Java can invoke it as a native method.
		/// </summary>
		static Delegate GetGetPartsNumHandler ()
		{
			if (cb_getPartsNum == null)
				cb_getPartsNum = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPartsNum);
			return cb_getPartsNum;
		}

		/// <summary>
		/// Entry point from Java: DoNotTransfer is used because the JNI reference belongs to the
		/// calling frame and must not be released by the wrapper.
		/// </summary>
		static int n_GetPartsNum (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PartsNum;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='getPartsNum' and count(parameter)=0]"
		public virtual unsafe int PartsNum {
			[Register ("getPartsNum", "()I", "GetGetPartsNumHandler")]
			get {
				// No arguments, so null is passed instead of an argument buffer; the Java int
				// comes back unchanged, with no managed caching of the count.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getPartsNum.()I", this, null);
			}
		}

		/// <summary>
		/// Cached delegate for the one-argument addPart callback; it is kept apart from the
		/// two-argument overload's field because each Java signature needs its own native binding.
		/// </summary>
		static Delegate cb_addPart_Lcom_google_mms_pdu_PduPart_;
#pragma warning disable 0169
		static Delegate GetAddPart_Lcom_google_mms_pdu_PduPart_Handler ()
		{
			if (cb_addPart_Lcom_google_mms_pdu_PduPart_ == null)
				cb_addPart_Lcom_google_mms_pdu_PduPart_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_AddPart_Lcom_google_mms_pdu_PduPart_);
			return cb_addPart_Lcom_google_mms_pdu_PduPart_;
		}

		/// <summary>
		/// Both the body and the part are wrapped without taking ownership, then the managed
		/// virtual AddPart decides the boolean returned to Java.
		/// </summary>
		static bool n_AddPart_Lcom_google_mms_pdu_PduPart_ (IntPtr jnienv, IntPtr native__this, IntPtr native_part)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Mms.Pdu.PduPart part = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (native_part, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.AddPart (part);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='addPart' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.PduPart']]"
		[Register ("addPart", "(Lcom/google/mms/pdu/PduPart;)Z", "GetAddPart_Lcom_google_mms_pdu_PduPart_Handler")]
		public virtual unsafe bool AddPart (global::Com.Google.Mms.Pdu.PduPart part)
		{
			// One stack slot matches the single Java parameter; the buffer lives only for this
			// call, so it must not be stored.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null part is sent as a zero handle, which Java receives as null; what happens then
			// is up to the Java method.
			__args [0] = new JniArgumentValue ((part == null) ? IntPtr.Zero : part.Handle);
			bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("addPart.(Lcom/google/mms/pdu/PduPart;)Z", this, __args);
			// Keeps part reachable until the Java call returns, so its handle cannot be released
			// by garbage collection while Java may still be reading it.
			GC.KeepAlive (part);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the addPart overload that takes an index first, matching the
		/// (ILcom/google/mms/pdu/PduPart;)V signature.
		/// </summary>
		static Delegate cb_addPart_ILcom_google_mms_pdu_PduPart_;
#pragma warning disable 0169
		static Delegate GetAddPart_ILcom_google_mms_pdu_PduPart_Handler ()
		{
			if (cb_addPart_ILcom_google_mms_pdu_PduPart_ == null)
				cb_addPart_ILcom_google_mms_pdu_PduPart_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_AddPart_ILcom_google_mms_pdu_PduPart_);
			return cb_addPart_ILcom_google_mms_pdu_PduPart_;
		}

		/// <summary>
		/// Void callback: the overload returns nothing, so unlike the one-argument form no result
		/// is sent back to Java.
		/// </summary>
		static void n_AddPart_ILcom_google_mms_pdu_PduPart_ (IntPtr jnienv, IntPtr native__this, int index, IntPtr native_part)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Mms.Pdu.PduPart part = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (native_part, JniHandleOwnership.DoNotTransfer);
			__this.AddPart (index, part);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='addPart' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.google.mms.pdu.PduPart']]"
		[Register ("addPart", "(ILcom/google/mms/pdu/PduPart;)V", "GetAddPart_ILcom_google_mms_pdu_PduPart_Handler")]
		public virtual unsafe void AddPart (int index, global::Com.Google.Mms.Pdu.PduPart part)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// The index is passed through as a raw int with no managed range check, so any bounds
			// rule is whatever the Java method enforces.
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue ((part == null) ? IntPtr.Zero : part.Handle);
			// Argument order in the buffer must follow the Java signature, index in slot 0 and
			// part in slot 1, or Java receives mismatched values.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("addPart.(ILcom/google/mms/pdu/PduPart;)V", this, __args);
			GC.KeepAlive (part);
		}

		/// <summary>
		/// Cached delegate for the getPart callback taking an int index.
		/// </summary>
		static Delegate cb_getPart_I;
#pragma warning disable 0169
		static Delegate GetGetPart_IHandler ()
		{
			if (cb_getPart_I == null)
				cb_getPart_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetPart_I);
			return cb_getPart_I;
		}

		/// <summary>
		/// Returns a new local reference made from the managed result, which the JNI caller then
		/// owns.
		/// </summary>
		static IntPtr n_GetPart_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetPart (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='getPart' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getPart", "(I)Lcom/google/mms/pdu/PduPart;", "GetGetPart_IHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.PduPart GetPart (int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPart.(I)Lcom/google/mms/pdu/PduPart;", this, __args);
			// TransferLocalRef hands the returned local reference to the wrapper, which takes over
			// releasing it, so the caller must not delete it again.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the content-id lookup callback.
		/// </summary>
		static Delegate cb_getPartByContentId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetPartByContentId_Ljava_lang_String_Handler ()
		{
			if (cb_getPartByContentId_Ljava_lang_String_ == null)
				cb_getPartByContentId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetPartByContentId_Ljava_lang_String_);
			return cb_getPartByContentId_Ljava_lang_String_;
		}

		static IntPtr n_GetPartByContentId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cid)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Java string is copied into a managed string; its reference is not
			// deleted here because it belongs to the Java caller.
			string cid = JNIEnv.GetString (native_cid, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetPartByContentId (cid));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='getPartByContentId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getPartByContentId", "(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", "GetGetPartByContentId_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.PduPart GetPartByContentId (string cid)
		{
			// Creates a local Java string reference that this method owns, so it must be deleted
			// once the call is done.
			IntPtr native_cid = JNIEnv.NewString (cid);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_cid);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPartByContentId.(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the Java call throws, so a failed lookup does not leak the local
				// string reference.
				JNIEnv.DeleteLocalRef (native_cid);
			}
		}

		/// <summary>
		/// Cached delegate for the content-location lookup callback.
		/// </summary>
		static Delegate cb_getPartByContentLocation_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetPartByContentLocation_Ljava_lang_String_Handler ()
		{
			if (cb_getPartByContentLocation_Ljava_lang_String_ == null)
				cb_getPartByContentLocation_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetPartByContentLocation_Ljava_lang_String_);
			return cb_getPartByContentLocation_Ljava_lang_String_;
		}

		static IntPtr n_GetPartByContentLocation_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_contentLocation)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same string marshalling as the content-id callback; only the Java method name
			// differs.
			string contentLocation = JNIEnv.GetString (native_contentLocation, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetPartByContentLocation (contentLocation));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='getPartByContentLocation' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getPartByContentLocation", "(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", "GetGetPartByContentLocation_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.PduPart GetPartByContentLocation (string contentLocation)
		{
			// Same pattern as GetPartByContentId: a local string reference is created, passed as
			// the only argument and freed in finally.
			IntPtr native_contentLocation = JNIEnv.NewString (contentLocation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentLocation);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPartByContentLocation.(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", this, __args);
				// The found part is wrapped with TransferLocalRef; a not-found result comes back
				// as whatever the Java method returns.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_contentLocation);
			}
		}

		/// <summary>
		/// Cached delegate for the file-name lookup callback.
		/// </summary>
		static Delegate cb_getPartByFileName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetPartByFileName_Ljava_lang_String_Handler ()
		{
			if (cb_getPartByFileName_Ljava_lang_String_ == null)
				cb_getPartByFileName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetPartByFileName_Ljava_lang_String_);
			return cb_getPartByFileName_Ljava_lang_String_;
		}

		static IntPtr n_GetPartByFileName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filename)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The file name is converted to a managed string before the virtual lookup is called.
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetPartByFileName (filename));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='getPartByFileName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getPartByFileName", "(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", "GetGetPartByFileName_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.PduPart GetPartByFileName (string filename)
		{
			// Local string reference for the file name; freed in the finally block regardless of
			// outcome.
			IntPtr native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_filename);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPartByFileName.(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filename);
			}
		}

		/// <summary>
		/// Cached delegate for the name lookup callback.
		/// </summary>
		static Delegate cb_getPartByName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetPartByName_Ljava_lang_String_Handler ()
		{
			if (cb_getPartByName_Ljava_lang_String_ == null)
				cb_getPartByName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetPartByName_Ljava_lang_String_);
			return cb_getPartByName_Ljava_lang_String_;
		}

		static IntPtr n_GetPartByName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Name argument converted from Java before dispatching to the managed override.
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetPartByName (name));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='getPartByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getPartByName", "(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", "GetGetPartByName_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.PduPart GetPartByName (string name)
		{
			// The four string lookups differ only in the Java method they call, so a change to one
			// marshalling step likely belongs in all four.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPartByName.(Ljava/lang/String;)Lcom/google/mms/pdu/PduPart;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Cached delegate for the getPartIndex callback.
		/// </summary>
		static Delegate cb_getPartIndex_Lcom_google_mms_pdu_PduPart_;
#pragma warning disable 0169
		static Delegate GetGetPartIndex_Lcom_google_mms_pdu_PduPart_Handler ()
		{
			if (cb_getPartIndex_Lcom_google_mms_pdu_PduPart_ == null)
				cb_getPartIndex_Lcom_google_mms_pdu_PduPart_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_GetPartIndex_Lcom_google_mms_pdu_PduPart_);
			return cb_getPartIndex_Lcom_google_mms_pdu_PduPart_;
		}

		static int n_GetPartIndex_Lcom_google_mms_pdu_PduPart_ (IntPtr jnienv, IntPtr native__this, IntPtr native_part)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Mms.Pdu.PduPart part = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (native_part, JniHandleOwnership.DoNotTransfer);
			// The index comes from the managed virtual method, so a subclass override decides what
			// Java sees here.
			int __ret = __this.GetPartIndex (part);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='getPartIndex' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.PduPart']]"
		[Register ("getPartIndex", "(Lcom/google/mms/pdu/PduPart;)I", "GetGetPartIndex_Lcom_google_mms_pdu_PduPart_Handler")]
		public virtual unsafe int GetPartIndex (global::Com.Google.Mms.Pdu.PduPart part)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null part is sent as a zero handle; the resulting index is whatever Java returns
			// for null.
			__args [0] = new JniArgumentValue ((part == null) ? IntPtr.Zero : part.Handle);
			int __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("getPartIndex.(Lcom/google/mms/pdu/PduPart;)I", this, __args);
			// Keeps part alive until after the Java call so its handle stays valid throughout the
			// lookup.
			GC.KeepAlive (part);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the removeAll callback, which takes only the receiver.
		/// </summary>
		static Delegate cb_removeAll;
#pragma warning disable 0169
		static Delegate GetRemoveAllHandler ()
		{
			if (cb_removeAll == null)
				cb_removeAll = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveAll);
			return cb_removeAll;
		}

		static void n_RemoveAll (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// No arguments or result, so the callback just wraps the receiver and calls the
			// override.
			__this.RemoveAll ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='removeAll' and count(parameter)=0]"
		[Register ("removeAll", "()V", "GetRemoveAllHandler")]
		public virtual unsafe void RemoveAll ()
		{
			// Null argument buffer since removeAll has no parameters; all clearing happens on the
			// Java side.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("removeAll.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the removePart callback taking an index.
		/// </summary>
		static Delegate cb_removePart_I;
#pragma warning disable 0169
		static Delegate GetRemovePart_IHandler ()
		{
			if (cb_removePart_I == null)
				cb_removePart_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_RemovePart_I);
			return cb_removePart_I;
		}

		static IntPtr n_RemovePart_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Com.Google.Mms.Pdu.PduBody __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The removed part is turned into a new local reference owned by the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.RemovePart (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/method[@name='removePart' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("removePart", "(I)Lcom/google/mms/pdu/PduPart;", "GetRemovePart_IHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.PduPart RemovePart (int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("removePart.(I)Lcom/google/mms/pdu/PduPart;", this, __args);
			// The removed part is returned wrapped, with ownership of the local reference moved to
			// the wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Shared per-type table naming the Java class; every Invoke call above looks up its Java
		/// method through it by the name-and-signature string, so those strings must match the Java
		/// class exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/PduBody", typeof (PduBody));
		internal static IntPtr class_ref {
			get {
				// Exposes the Java class reference held by _members; no new reference is created
				// on each access.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the base Java.Lang.Object code use this type's member table instead of the base
		/// class's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base whether an instance is exactly PduBody or a
		/// managed subclass, which the InvokeVirtual helpers use to choose virtual or non-virtual
		/// dispatch so an override calling the base does not recurse.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered in _members, used as the comparison point for that subclass
		/// check.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer states whether this
		/// wrapper takes over the given reference.
		/// </summary>
		protected PduBody (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduBody']/constructor[@name='PduBody' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PduBody () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already exists when the Java side created the object and this constructor
			// runs for it, so creating a second Java instance is skipped.
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				// Uses the runtime type rather than PduBody so a managed subclass is created as
				// its own Java type.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// Ownership of the new local reference moves to this object, which then holds it
				// as its handle.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes the two-step creation; the handle must already be set here, which is
				// why SetHandle comes between the two calls.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
