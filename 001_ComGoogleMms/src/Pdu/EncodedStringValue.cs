/*
 * Exposes a Java object to managed code through JNI; the object pairs a character-set number with
 * a byte array of text. Each instance member forwards to the Java method with the matching
 * signature through the shared _members table. Arrays and strings are turned into Java local
 * references, which are released after the call, and byte arrays are copied back so that changes
 * made on the Java side show up in the caller's array. Each cb_ field, handler and n_ method trio
 * works in the opposite direction: Java calls on a managed subclass reach the overridden managed
 * member.
 */
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Google.Mms.Pdu
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']"
	[Register("com/google/mms/pdu/EncodedStringValue", DoNotGenerateAcw=true)]
	public class EncodedStringValue : global::Java.Lang.Object, global::Java.Lang.ICloneable
	{
		/// <summary>
		/// Caches the JNI class and member lookups for the Java type. Each constructor, property
		/// and method below resolves its Java member through this table by the signature string it
		/// passes.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/EncodedStringValue", typeof (EncodedStringValue));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the cached peer type instead of being looked
		/// up on each call.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the shared table to the base Java.Lang.Object so that member calls resolve against
		/// this Java class.
		/// </summary>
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
		protected EncodedStringValue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the Java object from a Java copy of data. For example, a 3-byte data gives a
		/// 3-element Java byte array. That array goes to the Java constructor and is then copied
		/// back into data, so any bytes the constructor changed appear in the caller's array.
		/// </summary>
		[Register (".ctor", "([B)V", "")]
		public unsafe EncodedStringValue (byte[]? data)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, so no second Java object
			// may be created.
			if (Handle != IntPtr.Zero)
				return;

			var native_data = JNIEnv.NewArray (data);
			try {
				const string __id = "([B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				// StartCreateInstance allocates the object for the runtime type of this wrapper,
				// SetHandle makes the wrapper own the returned local reference, and
				// FinishCreateInstance completes construction. The three calls must run in this
				// order.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// A null data produced no Java array, so there is nothing to copy back or delete.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
					// Keeps the managed array reachable until the copy-back has finished.
					GC.KeepAlive (data);
				}
			}
		}

		/// <summary>
		/// Works like the byte-only constructor, but passes charset as a Java int ahead of the
		/// array.
		/// </summary>
		[Register (".ctor", "(I[B)V", "")]
		public unsafe EncodedStringValue (int charset, byte[]? data)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_data = JNIEnv.NewArray (data);
			try {
				const string __id = "(I[B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Arguments are placed in the order the "(I[B)V" signature lists them; swapping
				// them would mismatch the Java constructor.
				__args [0] = new JniArgumentValue (charset);
				__args [1] = new JniArgumentValue (native_data);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
					GC.KeepAlive (data);
				}
			}
		}

		/// <summary>
		/// The string becomes a Java string local reference, and the finally block deletes it
		/// whether or not the Java constructor throws.
		/// </summary>
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe EncodedStringValue (string? data)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_data = JNIEnv.NewString (data);
			try {
				const string __id = "(Ljava/lang/String;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
			}
		}


		/// <summary>
		/// Delegate for Java calls to getCharacterSet, created on first request and then reused
		/// from this field.
		/// </summary>
		static Delegate? cb_getCharacterSet;
#pragma warning disable 0169
		/// <summary>
		/// The getter's Register attribute names this handler, which supplies the delegate through
		/// which Java reaches n_GetCharacterSet.
		/// </summary>
		static Delegate GetGetCharacterSetHandler ()
		{
			if (cb_getCharacterSet == null)
				cb_getCharacterSet = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCharacterSet);
			return cb_getCharacterSet;
		}

		/// <summary>
		/// Looks up the managed peer without taking over Java's reference, then reads the virtual
		/// property so that a managed override supplies the value Java receives.
		/// </summary>
		static int n_GetCharacterSet (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CharacterSet;
		}
#pragma warning restore 0169

		static Delegate? cb_setCharacterSet_I;
#pragma warning disable 0169
		static Delegate GetSetCharacterSet_IHandler ()
		{
			if (cb_setCharacterSet_I == null)
				cb_setCharacterSet_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetCharacterSet_I);
			return cb_setCharacterSet_I;
		}

		/// <summary>
		/// The int from Java goes straight into the virtual setter, so a managed override sees
		/// every value Java sets.
		/// </summary>
		static void n_SetCharacterSet_I (IntPtr jnienv, IntPtr native__this, int charset)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CharacterSet = charset;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='getCharacterSet' and count(parameter)=0]"
		public virtual unsafe int CharacterSet {
			[Register ("getCharacterSet", "()I", "GetGetCharacterSetHandler")]
			get {
				const string __id = "getCharacterSet.()I";
				// The Java method is invoked virtually, so an override of getCharacterSet answers.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setCharacterSet", "(I)V", "GetSetCharacterSet_IHandler")]
			set {
				const string __id = "setCharacterSet.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The single int argument matches the "(I)V" signature of the Java setter.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate for Java calls to getString, created once on first request.
		/// </summary>
		static Delegate? cb_getString;
#pragma warning disable 0169
		static Delegate GetGetStringHandler ()
		{
			if (cb_getString == null)
				cb_getString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetString);
			return cb_getString;
		}

		static IntPtr n_GetString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the managed result to Java as a new Java string local reference.
			return JNIEnv.NewString (__this.String);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='getString' and count(parameter)=0]"
		public virtual unsafe string? String {
			[Register ("getString", "()Ljava/lang/String;", "GetGetStringHandler")]
			get {
				const string __id = "getString.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetString free the local reference once it has
					// converted the value; a null Java result comes back as null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for Java calls to appendTextString, created once on first request.
		/// </summary>
		static Delegate? cb_appendTextString_arrayB;
#pragma warning disable 0169
		static Delegate GetAppendTextString_arrayBHandler ()
		{
			if (cb_appendTextString_arrayB == null)
				cb_appendTextString_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AppendTextString_arrayB);
			return cb_appendTextString_arrayB;
		}

		static void n_AppendTextString_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_textString)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies Java's array into a managed array and runs the managed AppendTextString. The
			// contents are then copied back into the Java array, so changes made by an override
			// reach the Java caller.
			var textString = (byte[]?) JNIEnv.GetArray (native_textString, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.AppendTextString (textString!);
			if (textString != null)
				JNIEnv.CopyArray (textString, native_textString);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='appendTextString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("appendTextString", "([B)V", "GetAppendTextString_arrayBHandler")]
		public virtual unsafe void AppendTextString (byte[]? textString)
		{
			const string __id = "appendTextString.([B)V";

			// textString reaches Java as a Java copy; after the call, the finally block copies
			// that array back into textString and deletes the local reference.
			var native_textString = JNIEnv.NewArray (textString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_textString);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (textString != null) {
					JNIEnv.CopyArray (native_textString, textString);
					JNIEnv.DeleteLocalRef (native_textString);
					GC.KeepAlive (textString);
				}
			}
		}

		/// <summary>
		/// Delegate for Java calls to clone, created once on first request.
		/// </summary>
		static Delegate? cb_clone;
#pragma warning disable 0169
		static Delegate GetCloneHandler ()
		{
			if (cb_clone == null)
				cb_clone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Clone);
			return cb_clone;
		}

		static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gives Java a new local reference to the Java object behind the managed clone.
			return JNIEnv.ToLocalJniHandle (__this.Clone ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='clone' and count(parameter)=0]"
		[Register ("clone", "()Ljava/lang/Object;", "GetCloneHandler")]
		public virtual unsafe global::Java.Lang.Object? Clone ()
		{
			const string __id = "clone.()Ljava/lang/Object;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is wrapped as a plain Java.Lang.Object, so callers that need
				// EncodedStringValue members must convert it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='concat' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]']]"
		[Register ("concat", "([Lcom/google/mms/pdu/EncodedStringValue;)Ljava/lang/String;", "")]
		public static unsafe string? Concat (global::Com.Google.Mms.Pdu.EncodedStringValue[]? addr)
		{
			// Static Java call. The wrappers in addr are put into a Java object array, and the
			// returned Java string is converted with its local reference freed. The array elements
			// are then copied back into addr.
			const string __id = "concat.([Lcom/google/mms/pdu/EncodedStringValue;)Ljava/lang/String;";

			var native_addr = JNIEnv.NewArray (addr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_addr);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (addr != null) {
					JNIEnv.CopyArray (native_addr, addr);
					JNIEnv.DeleteLocalRef (native_addr);
				}
				// Runs even when addr is null, keeping the array and the wrappers it holds
				// reachable until the Java call has returned.
				GC.KeepAlive (addr);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue']]"
		[Register ("copy", "(Lcom/google/mms/pdu/EncodedStringValue;)Lcom/google/mms/pdu/EncodedStringValue;", "")]
		public static unsafe global::Com.Google.Mms.Pdu.EncodedStringValue? Copy (global::Com.Google.Mms.Pdu.EncodedStringValue? value)
		{
			// A null value is passed to Java as a null reference.
			const string __id = "copy.(Lcom/google/mms/pdu/EncodedStringValue;)Lcom/google/mms/pdu/EncodedStringValue;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			var __rsval = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps value reachable until the Java call has returned, so its handle stays valid
			// while Java uses it.
			GC.KeepAlive (value);
			return __rsval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='encodeStrings' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("encodeStrings", "([Ljava/lang/String;)[Lcom/google/mms/pdu/EncodedStringValue;", "")]
		public static unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[]? EncodeStrings (string[]? array)
		{
			// Turns the managed strings into a Java String array and calls the static Java method.
			// The returned Java array is then converted into a managed array of wrappers, one for
			// each element.
			const string __id = "encodeStrings.([Ljava/lang/String;)[Lcom/google/mms/pdu/EncodedStringValue;";

			var native_array = JNIEnv.NewArray (array);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_array);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
				if (array != null) {
					JNIEnv.CopyArray (native_array, array);
					JNIEnv.DeleteLocalRef (native_array);
				}
				GC.KeepAlive (array);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='extract' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("extract", "(Ljava/lang/String;)[Lcom/google/mms/pdu/EncodedStringValue;", "")]
		public static unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[]? Extract (string? src)
		{
			// src is passed as a Java string that the finally block deletes, and the returned Java
			// array is converted into wrappers with its local reference released.
			const string __id = "extract.(Ljava/lang/String;)[Lcom/google/mms/pdu/EncodedStringValue;";

			var native_src = JNIEnv.NewString (src);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_src);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
				JNIEnv.DeleteLocalRef (native_src);
			}
		}

		/// <summary>
		/// Delegate for Java calls to getTextString, created once on first request.
		/// </summary>
		static Delegate? cb_getTextString;
#pragma warning disable 0169
		static Delegate GetGetTextStringHandler ()
		{
			if (cb_getTextString == null)
				cb_getTextString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTextString);
			return cb_getTextString;
		}

		static IntPtr n_GetTextString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewArray copies the managed bytes into a new Java array, which is returned to the
			// Java caller.
			return JNIEnv.NewArray (__this.GetTextString ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='getTextString' and count(parameter)=0]"
		[Register ("getTextString", "()[B", "GetGetTextStringHandler")]
		public virtual unsafe byte[]? GetTextString ()
		{
			const string __id = "getTextString.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray builds a managed byte array from the Java one and frees the local
				// reference; a null Java array gives null.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to setTextString, created once on first request.
		/// </summary>
		static Delegate? cb_setTextString_arrayB;
#pragma warning disable 0169
		static Delegate GetSetTextString_arrayBHandler ()
		{
			if (cb_setTextString_arrayB == null)
				cb_setTextString_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTextString_arrayB);
			return cb_setTextString_arrayB;
		}

		static void n_SetTextString_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_textString)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java's array is copied in, passed to the managed SetTextString and copied back out,
			// so changes made by an override reach the Java caller.
			var textString = (byte[]?) JNIEnv.GetArray (native_textString, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetTextString (textString!);
			if (textString != null)
				JNIEnv.CopyArray (textString, native_textString);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='setTextString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setTextString", "([B)V", "GetSetTextString_arrayBHandler")]
		public virtual unsafe void SetTextString (byte[]? textString)
		{
			const string __id = "setTextString.([B)V";

			// The Java method receives a Java copy of textString, and after the call that copy is
			// written back into textString.
			var native_textString = JNIEnv.NewArray (textString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_textString);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (textString != null) {
					JNIEnv.CopyArray (native_textString, textString);
					JNIEnv.DeleteLocalRef (native_textString);
					GC.KeepAlive (textString);
				}
			}
		}

		/// <summary>
		/// Delegate for Java calls to split, created once on first request.
		/// </summary>
		static Delegate? cb_split_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSplit_Ljava_lang_String_Handler ()
		{
			if (cb_split_Ljava_lang_String_ == null)
				cb_split_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Split_Ljava_lang_String_);
			return cb_split_Ljava_lang_String_;
		}

		static IntPtr n_Split_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pattern)
		{
			global::Com.Google.Mms.Pdu.EncodedStringValue __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads pattern without taking over Java's reference, then passes it to the virtual
			// Split so a managed override handles it.
			var pattern = JNIEnv.GetString (native_pattern, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.Split (pattern));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='EncodedStringValue']/method[@name='split' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("split", "(Ljava/lang/String;)[Lcom/google/mms/pdu/EncodedStringValue;", "GetSplit_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[]? Split (string? pattern)
		{
			// pattern becomes a Java string that the finally block deletes, and the Java method is
			// invoked virtually on this object. The returned Java array becomes an array of
			// wrappers.
			const string __id = "split.(Ljava/lang/String;)[Lcom/google/mms/pdu/EncodedStringValue;";

			var native_pattern = JNIEnv.NewString (pattern);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_pattern);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
				JNIEnv.DeleteLocalRef (native_pattern);
			}
		}
	}
}
