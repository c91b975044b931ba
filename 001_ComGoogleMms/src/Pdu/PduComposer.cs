/*
 * Exposes the Java class com/google/mms/pdu/PduComposer to C# through JNI: constructing a
 * PduComposer creates the Java object from a GenericPdu, and Make asks that object for its
 * resulting byte array. The protected properties and Append methods forward to the Java members of
 * the same name. Each one is found by a "name.signature" key looked up through the shared _members
 * table. Most overridable methods pair a managed method that calls into Java with a static n_*
 * callback and a lazily cached delegate, so a Java call on an object whose managed class overrides
 * the method reaches that override. Byte arrays are copied across both ways around each call, so
 * writes made on either side are visible to the other.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']"
	[global::Android.Runtime.Register("com/google/mms/pdu/PduComposer", DoNotGenerateAcw=true)]
	public class PduComposer : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/field[@name='mMessage']"
		[Register ("mMessage")]
		protected global::Java.IO.ByteArrayOutputStream MMessage {
			// Reads the Java field through JNI and wraps the returned local reference;
			// TransferLocalRef hands that reference to the wrapper, so it is not deleted here.
			get {
				const string __id = "mMessage.Ljava/io/ByteArrayOutputStream;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Java.IO.ByteArrayOutputStream> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Passes a temporary local JNI reference to the field setter. The finally block
			// deletes it even if the set throws, since the Java field holds its own reference once
			// assigned and leaked local references would pile up in the JNI local reference table.
			set {
				const string __id = "mMessage.Ljava/io/ByteArrayOutputStream;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/field[@name='mPosition']"
		[Register ("mPosition")]
		protected int MPosition {
			// Reads the Java int field on every access; nothing is cached on the managed side, so
			// a read always reflects writes made by Java code.
			get {
				const string __id = "mPosition.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			// Writes straight into the Java object's field, so Java methods that use the position
			// see the new value on their next read.
			set {
				const string __id = "mPosition.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}
		/// <summary>
		/// Per-class table that resolves and caches the JNI class and its field and method IDs.
		/// Every accessor and method below passes its "name.signature" key through it, so each key
		/// must match the Java member's name and JNI signature exactly.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/PduComposer", typeof (PduComposer));

		/// <summary>
		/// Raw handle of the Java class object held by _members; it is owned by _members and must
		/// not be deleted.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base class this type's member table, so inherited code looks
		/// up members on PduComposer rather than on a base Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and managed type
		/// this wrapper stands for. This lets it tell an instance of exactly this type apart from
		/// one of a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Paired with ThresholdClass above; both must describe the same class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer says whether the wrapper
		/// takes over the given reference or only borrows it.
		/// </summary>
		protected PduComposer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/constructor[@name='PduComposer' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.GenericPdu']]"
		[Register (".ctor", "(Lcom/google/mms/pdu/GenericPdu;)V", "")]
		public unsafe PduComposer (global::Com.Google.Mms.Pdu.GenericPdu pdu) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when this object is being built as the peer of a Java object
			// that already exists, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/google/mms/pdu/GenericPdu;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null pdu becomes a Java null reference; otherwise pdu's existing handle is
			// borrowed, and no new reference is created.
			__args [0] = new JniArgumentValue (pdu == null ? IntPtr.Zero : ((global::Java.Lang.Object) pdu).Handle);
			// GetType() is passed so that, for a managed subclass, the Java class matching that
			// subclass is the one instantiated rather than plain PduComposer.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			// The handle is bound before FinishCreateInstance, so if the Java constructor runs
			// there and calls overridden methods, they can already find this managed object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps pdu reachable until the Java constructor has returned, so its handle cannot be
			// released while Java is still reading it.
			GC.KeepAlive (pdu);
		}

		/// <summary>
		/// Delegate for the Java-to-managed append(int) callback, created on first request and then
		/// reused.
		/// </summary>
		static Delegate cb_append_I;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of Append's Register attribute; the runtime looks it up by
		/// that name when it connects a managed override of Append to the Java method.
		/// </summary>
		static Delegate GetAppend_IHandler ()
		{
			if (cb_append_I == null)
				cb_append_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_Append_I);
			return cb_append_I;
		}

		/// <summary>
		/// Entry point for calls from Java. It finds the managed object for native__this without
		/// taking ownership of the reference, then calls the virtual Append so that a subclass
		/// override runs.
		/// </summary>
		static void n_Append_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Append (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='append' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("append", "(I)V", "GetAppend_IHandler")]
		protected virtual unsafe void Append (int value)
		{
			// The key joins the Java name and JNI signature; (I)V means one int argument and no
			// result.
			const string __id = "append.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			// The _members helper chooses virtual or nonvirtual dispatch from the runtime type of
			// this, so a base call made from a managed override reaches the Java implementation.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for appendDateValue, following the same create-once pattern as
		/// cb_append_I.
		/// </summary>
		static Delegate cb_appendDateValue_J;
#pragma warning disable 0169
		static Delegate GetAppendDateValue_JHandler ()
		{
			if (cb_appendDateValue_J == null)
				cb_appendDateValue_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_AppendDateValue_J);
			return cb_appendDateValue_J;
		}

		/// <summary>
		/// Same pattern as n_Append_I for a long argument; the 64-bit value arrives as a Java long
		/// and is passed on unchanged.
		/// </summary>
		static void n_AppendDateValue_J (IntPtr jnienv, IntPtr native__this, long date)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AppendDateValue (date);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendDateValue' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("appendDateValue", "(J)V", "GetAppendDateValue_JHandler")]
		protected virtual unsafe void AppendDateValue (long date)
		{
			const string __id = "appendDateValue.(J)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (date);
			// The J in the signature is a Java long, so the full 64-bit date crosses without
			// narrowing.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_appendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_;
#pragma warning disable 0169
		static Delegate GetAppendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_Handler ()
		{
			if (cb_appendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_ == null)
				cb_appendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AppendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_);
			return cb_appendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_;
		}

		/// <summary>
		/// Both references belong to the Java caller, so both are wrapped with DoNotTransfer and
		/// neither is deleted here.
		/// </summary>
		static void n_AppendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_enStr)
		{
			global::Com.Google.Mms.Pdu.PduComposer __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// enStr may be null when the Java caller passes null, which is why the override takes
			// a nullable parameter.
			global::Com.Google.Mms.Pdu.EncodedStringValue? enStr = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_enStr, JniHandleOwnership.DoNotTransfer);
			__this.AppendEncodedString (enStr);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendEncodedString' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue']]"
		[Register ("appendEncodedString", "(Lcom/google/mms/pdu/EncodedStringValue;)V", "GetAppendEncodedString_Lcom_google_mms_pdu_EncodedStringValue_Handler")]
		protected virtual unsafe void AppendEncodedString (global::Com.Google.Mms.Pdu.EncodedStringValue? enStr)
		{
			const string __id = "appendEncodedString.(Lcom/google/mms/pdu/EncodedStringValue;)V";
			// Null maps to a Java null reference; a non-null value's existing handle is borrowed,
			// so no local reference is created that would need deleting.
			var enStr__ = enStr == null ? IntPtr.Zero : ((global::Java.Lang.Object) enStr).Handle;
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enStr__);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps enStr from being collected, and its handle released, before the Java call
			// returns.
			GC.KeepAlive (enStr);
		}

		static Delegate cb_appendLongInteger_J;
#pragma warning disable 0169
		static Delegate GetAppendLongInteger_JHandler ()
		{
			if (cb_appendLongInteger_J == null)
				cb_appendLongInteger_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_AppendLongInteger_J);
			return cb_appendLongInteger_J;
		}

		/// <summary>
		/// Forwards the Java long unchanged to the managed AppendLongInteger.
		/// </summary>
		static void n_AppendLongInteger_J (IntPtr jnienv, IntPtr native__this, long longInt)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AppendLongInteger (longInt);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendLongInteger' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("appendLongInteger", "(J)V", "GetAppendLongInteger_JHandler")]
		protected virtual unsafe void AppendLongInteger (long longInt)
		{
			const string __id = "appendLongInteger.(J)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (longInt);
			// (J)V: the value is passed as one 64-bit Java long with no conversion.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_appendOctet_I;
#pragma warning disable 0169
		static Delegate GetAppendOctet_IHandler ()
		{
			if (cb_appendOctet_I == null)
				cb_appendOctet_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_AppendOctet_I);
			return cb_appendOctet_I;
		}

		/// <summary>
		/// Forwards the Java int unchanged to the managed AppendOctet.
		/// </summary>
		static void n_AppendOctet_I (IntPtr jnienv, IntPtr native__this, int number)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AppendOctet (number);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendOctet' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("appendOctet", "(I)V", "GetAppendOctet_IHandler")]
		protected virtual unsafe void AppendOctet (int number)
		{
			const string __id = "appendOctet.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (number);
			// (I)V: the whole int is passed; this wrapper applies no range check.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_appendQuotedString_arrayB;
#pragma warning disable 0169
		static Delegate GetAppendQuotedString_arrayBHandler ()
		{
			if (cb_appendQuotedString_arrayB == null)
				cb_appendQuotedString_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AppendQuotedString_arrayB);
			return cb_appendQuotedString_arrayB;
		}

		/// <summary>
		/// Used when a managed override of the byte[] form of appendQuotedString is called from
		/// Java.
		/// </summary>
		static void n_AppendQuotedString_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
		{
			global::Com.Google.Mms.Pdu.PduComposer __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetArray copies the Java byte array into a new managed array; a null Java array
			// gives null.
			byte[]? text = (byte[]?) JNIEnv.GetArray (native_text, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.AppendQuotedString (text);
			// Copies the managed contents back into the Java array so the Java caller sees changes
			// made by the override; nothing is copied when the array was null.
			if (text != null)
				JNIEnv.CopyArray (text, native_text);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendQuotedString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("appendQuotedString", "([B)V", "GetAppendQuotedString_arrayBHandler")]
		protected virtual unsafe void AppendQuotedString (byte[]? text)
		{
			const string __id = "appendQuotedString.([B)V";
			// NewArray makes a Java copy of text for the call, so the Java method works on that
			// copy and not on the managed array.
			IntPtr native_text = JNIEnv.NewArray (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_text);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// For a non-null text, the Java array's contents are copied back into text, so
				// in-place changes made by the Java method reach the caller, and the local
				// reference is then freed. This runs even when the call throws.
				if (text != null) {
					JNIEnv.CopyArray (native_text, text);
					JNIEnv.DeleteLocalRef (native_text);
					GC.KeepAlive (text);
				}
			}
		}

		static Delegate cb_appendQuotedString_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAppendQuotedString_Ljava_lang_String_Handler ()
		{
			if (cb_appendQuotedString_Ljava_lang_String_ == null)
				cb_appendQuotedString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AppendQuotedString_Ljava_lang_String_);
			return cb_appendQuotedString_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts a Java string to managed code for an override of the String form of
		/// appendQuotedString.
		/// </summary>
		static void n_AppendQuotedString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_str)
		{
			global::Com.Google.Mms.Pdu.PduComposer __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string into a managed string; the reference belongs to the
			// Java caller and is not deleted here.
			string? str = JNIEnv.GetString (native_str, JniHandleOwnership.DoNotTransfer);
			__this.AppendQuotedString (str);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendQuotedString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("appendQuotedString", "(Ljava/lang/String;)V", "GetAppendQuotedString_Ljava_lang_String_Handler")]
		protected virtual unsafe void AppendQuotedString (string? str)
		{
			const string __id = "appendQuotedString.(Ljava/lang/String;)V";
			// NewString makes a temporary Java copy of str for the duration of the call.
			IntPtr native_str = JNIEnv.NewString (str);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_str);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the temporary Java string whether or not the call threw; strings cannot
				// be changed in place, so unlike the byte[] overload nothing is copied back.
				JNIEnv.DeleteLocalRef (native_str);
			}
		}

		static Delegate cb_appendShortInteger_I;
#pragma warning disable 0169
		static Delegate GetAppendShortInteger_IHandler ()
		{
			if (cb_appendShortInteger_I == null)
				cb_appendShortInteger_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_AppendShortInteger_I);
			return cb_appendShortInteger_I;
		}

		/// <summary>
		/// Forwards the Java int unchanged to the managed AppendShortInteger.
		/// </summary>
		static void n_AppendShortInteger_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AppendShortInteger (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendShortInteger' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("appendShortInteger", "(I)V", "GetAppendShortInteger_IHandler")]
		protected virtual unsafe void AppendShortInteger (int value)
		{
			const string __id = "appendShortInteger.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			// (I)V: the int is passed whole; any encoding into the output happens in the Java
			// method.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_appendShortLength_I;
#pragma warning disable 0169
		static Delegate GetAppendShortLength_IHandler ()
		{
			if (cb_appendShortLength_I == null)
				cb_appendShortLength_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_AppendShortLength_I);
			return cb_appendShortLength_I;
		}

		/// <summary>
		/// Forwards the Java int unchanged to the managed AppendShortLength.
		/// </summary>
		static void n_AppendShortLength_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AppendShortLength (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendShortLength' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("appendShortLength", "(I)V", "GetAppendShortLength_IHandler")]
		protected virtual unsafe void AppendShortLength (int value)
		{
			const string __id = "appendShortLength.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			// Same single-int call shape as AppendShortInteger, differing only in the Java method
			// it reaches.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_appendTextString_arrayB;
#pragma warning disable 0169
		static Delegate GetAppendTextString_arrayBHandler ()
		{
			if (cb_appendTextString_arrayB == null)
				cb_appendTextString_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AppendTextString_arrayB);
			return cb_appendTextString_arrayB;
		}

		/// <summary>
		/// Same two-way copy as n_AppendQuotedString_arrayB: Java array to a managed copy, call,
		/// then managed contents back to the Java array when non-null.
		/// </summary>
		static void n_AppendTextString_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
		{
			global::Com.Google.Mms.Pdu.PduComposer __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? text = (byte[]?) JNIEnv.GetArray (native_text, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.AppendTextString (text);
			if (text != null)
				JNIEnv.CopyArray (text, native_text);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendTextString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("appendTextString", "([B)V", "GetAppendTextString_arrayBHandler")]
		protected virtual unsafe void AppendTextString (byte[]? text)
		{
			const string __id = "appendTextString.([B)V";
			// Java copy of text, kept only for this call and copied back below.
			IntPtr native_text = JNIEnv.NewArray (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_text);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back and release happen only for a non-null text, and they run even if the
				// Java call throws.
				if (text != null) {
					JNIEnv.CopyArray (native_text, text);
					JNIEnv.DeleteLocalRef (native_text);
					GC.KeepAlive (text);
				}
			}
		}

		static Delegate cb_appendTextString_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAppendTextString_Ljava_lang_String_Handler ()
		{
			if (cb_appendTextString_Ljava_lang_String_ == null)
				cb_appendTextString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AppendTextString_Ljava_lang_String_);
			return cb_appendTextString_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string to a managed copy and passes it to the override; the caller
		/// keeps ownership of the reference.
		/// </summary>
		static void n_AppendTextString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_str)
		{
			global::Com.Google.Mms.Pdu.PduComposer __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? str = JNIEnv.GetString (native_str, JniHandleOwnership.DoNotTransfer);
			__this.AppendTextString (str);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendTextString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("appendTextString", "(Ljava/lang/String;)V", "GetAppendTextString_Ljava_lang_String_Handler")]
		protected virtual unsafe void AppendTextString (string? str)
		{
			const string __id = "appendTextString.(Ljava/lang/String;)V";
			// The temporary Java string is freed in the finally below, whatever the outcome of the
			// call.
			IntPtr native_str = JNIEnv.NewString (str);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_str);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_str);
			}
		}

		static Delegate cb_appendUintvarInteger_J;
#pragma warning disable 0169
		static Delegate GetAppendUintvarInteger_JHandler ()
		{
			if (cb_appendUintvarInteger_J == null)
				cb_appendUintvarInteger_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_AppendUintvarInteger_J);
			return cb_appendUintvarInteger_J;
		}

		/// <summary>
		/// Forwards the Java long unchanged to the managed AppendUintvarInteger.
		/// </summary>
		static void n_AppendUintvarInteger_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AppendUintvarInteger (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendUintvarInteger' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("appendUintvarInteger", "(J)V", "GetAppendUintvarInteger_JHandler")]
		protected virtual unsafe void AppendUintvarInteger (long value)
		{
			const string __id = "appendUintvarInteger.(J)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			// (J)V: the value is passed as a full Java long without narrowing.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_appendValueLength_J;
#pragma warning disable 0169
		static Delegate GetAppendValueLength_JHandler ()
		{
			if (cb_appendValueLength_J == null)
				cb_appendValueLength_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_AppendValueLength_J);
			return cb_appendValueLength_J;
		}

		/// <summary>
		/// Forwards the Java long unchanged to the managed AppendValueLength.
		/// </summary>
		static void n_AppendValueLength_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AppendValueLength (value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='appendValueLength' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("appendValueLength", "(J)V", "GetAppendValueLength_JHandler")]
		protected virtual unsafe void AppendValueLength (long value)
		{
			const string __id = "appendValueLength.(J)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			// Same single-long call shape as AppendUintvarInteger, reaching appendValueLength
			// instead.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_arraycopy_arrayBII;
#pragma warning disable 0169
		static Delegate GetArraycopy_arrayBIIHandler ()
		{
			if (cb_arraycopy_arrayBII == null)
				cb_arraycopy_arrayBII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_Arraycopy_arrayBII);
			return cb_arraycopy_arrayBII;
		}

		/// <summary>
		/// Only buf needs conversion; pos and length are plain ints forwarded as received.
		/// </summary>
		static void n_Arraycopy_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_buf, int pos, int length)
		{
			global::Com.Google.Mms.Pdu.PduComposer __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// buf is copied into a managed array here and written back after the override returns,
			// so the Java caller's array reflects any changes.
			byte[]? buf = (byte[]?) JNIEnv.GetArray (native_buf, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.Arraycopy (buf, pos, length);
			if (buf != null)
				JNIEnv.CopyArray (buf, native_buf);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='arraycopy' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("arraycopy", "([BII)V", "GetArraycopy_arrayBIIHandler")]
		protected virtual unsafe void Arraycopy (byte[]? buf, int pos, int length)
		{
			const string __id = "arraycopy.([BII)V";
			// Only the array is converted; pos and length are passed through unchanged as the
			// second and third arguments.
			IntPtr native_buf = JNIEnv.NewArray (buf);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_buf);
				__args [1] = new JniArgumentValue (pos);
				__args [2] = new JniArgumentValue (length);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// As with the text arrays, a non-null buf gets the Java array's final contents
				// copied back before the local reference is freed.
				if (buf != null) {
					JNIEnv.CopyArray (native_buf, buf);
					JNIEnv.DeleteLocalRef (native_buf);
					GC.KeepAlive (buf);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='checkAddressType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("checkAddressType", "(Ljava/lang/String;)I", "")]
		protected static unsafe int CheckAddressType (string? address)
		{
			// Static Java method whose Register attribute names no handler, so managed code cannot
			// override it and it has no callback. The address is copied to a temporary Java string
			// that is freed in the finally, even if the call throws.
			const string __id = "checkAddressType.(Ljava/lang/String;)I";
			IntPtr native_address = JNIEnv.NewString (address);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_address);
				// The int is returned as the Java method computed it; this wrapper does not
				// interpret it.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_address);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed make() callback, created on first request.
		/// </summary>
		static Delegate cb_make;
#pragma warning disable 0169
		static Delegate GetMakeHandler ()
		{
			if (cb_make == null)
				cb_make = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Make);
			return cb_make;
		}

		/// <summary>
		/// Copies the managed array returned by an override of Make into a new Java byte array,
		/// which is what the Java caller receives.
		/// </summary>
		static IntPtr n_Make (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduComposer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Make ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduComposer']/method[@name='make' and count(parameter)=0]"
		[Register ("make", "()[B", "GetMakeHandler")]
		public virtual unsafe byte[]? Make ()
		{
			// ()[B: make takes no arguments and returns a Java byte array, so null is passed as
			// the argument list.
			const string __id = "make.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray copies the returned Java byte[] into a managed array and, through
				// TransferLocalRef, takes over and releases the local reference; the return type
				// allows null.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

	}
}
