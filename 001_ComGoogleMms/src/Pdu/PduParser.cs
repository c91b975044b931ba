/*
 * Exposes the Java class com/google/mms/pdu/PduParser to managed code. Each public or protected
 * method packs its arguments into JNI values and calls the Java method with the same name and
 * signature through the shared _members table. It then turns the returned handle back into a
 * managed object or array. Calls also run the other way: for the four virtual methods, the
 * Register attribute names a Get...Handler method whose cached delegate lets Java reach a managed
 * override through the matching n_ method. A constructor must run before any instance method,
 * because those calls need the Java handle it sets; the protected static helpers need no instance.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu {
	/// <summary>
	/// DoNotGenerateAcw=true ties this type to the existing Java class of that name instead of
	/// having a separate Java wrapper class produced for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/mms/pdu/PduParser", DoNotGenerateAcw=true)]
	public class PduParser : global::Java.Lang.Object {
		/// <summary>
		/// Cached delegate for the Java-to-managed path of parse; it stays null until the handler
		/// is first requested and is then reused for every later request.
		/// </summary>
		static Delegate cb_parse;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Parse, so the runtime calls it when a managed
		/// subclass overrides Parse. JNINativeWrapper.CreateDelegate wraps n_Parse so that managed
		/// exceptions are handled at the JNI boundary.
		/// </summary>
		static Delegate GetParseHandler ()
		{
			if (cb_parse == null)
				cb_parse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Parse);
			return cb_parse;
		}

		/// <summary>
		/// Entry point when Java calls parse() on an object whose managed type overrides Parse. It
		/// finds the managed peer for the Java this and runs the (possibly overridden) managed
		/// method.
		/// </summary>
		static IntPtr n_Parse (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the incoming handle owned by the Java caller; the wrapper only
			// borrows it to look up the managed peer.
			global::Com.Google.Mms.Pdu.PduParser __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java expects a JNI reference back, so the managed result is turned into a fresh
			// local reference; a null result becomes a null handle.
			return JNIEnv.ToLocalJniHandle (__this.Parse ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for parseHeaders, filled lazily by the handler below in the same way as
		/// cb_parse.
		/// </summary>
		static Delegate cb_parseHeaders_Ljava_io_ByteArrayInputStream_;
#pragma warning disable 0169
		static Delegate GetParseHeaders_Ljava_io_ByteArrayInputStream_Handler ()
		{
			if (cb_parseHeaders_Ljava_io_ByteArrayInputStream_ == null)
				cb_parseHeaders_Ljava_io_ByteArrayInputStream_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ParseHeaders_Ljava_io_ByteArrayInputStream_);
			return cb_parseHeaders_Ljava_io_ByteArrayInputStream_;
		}

		/// <summary>
		/// Java-to-managed path for parseHeaders. Both the this handle and the stream handle are
		/// borrowed, not owned, and are wrapped as managed peers before the virtual ParseHeaders
		/// runs.
		/// </summary>
		static IntPtr n_ParseHeaders_Ljava_io_ByteArrayInputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pduDataStream)
		{
			global::Com.Google.Mms.Pdu.PduParser __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.ByteArrayInputStream pduDataStream = global::Java.Lang.Object.GetObject<global::Java.IO.ByteArrayInputStream> (native_pduDataStream, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ParseHeaders (pduDataStream));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for parsePartHeaders; its delegate type returns bool because the Java
		/// method returns a primitive boolean.
		/// </summary>
		static Delegate cb_parsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_I;
#pragma warning disable 0169
		static Delegate GetParsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_IHandler ()
		{
			if (cb_parsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_I == null)
				cb_parsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int, bool>) n_ParsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_I);
			return cb_parsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_I;
		}

		/// <summary>
		/// The int length is passed through unchanged, because primitives need no handle lookup.
		/// </summary>
		static bool n_ParsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_I (IntPtr jnienv, IntPtr native__this, IntPtr native_pduDataStream, IntPtr native_part, int length)
		{
			global::Com.Google.Mms.Pdu.PduParser __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.ByteArrayInputStream pduDataStream = global::Java.Lang.Object.GetObject<global::Java.IO.ByteArrayInputStream> (native_pduDataStream, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Mms.Pdu.PduPart part = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduPart> (native_part, JniHandleOwnership.DoNotTransfer);
			// The bool is returned directly, with no local reference, unlike the object-returning
			// handlers above.
			return __this.ParsePartHeaders (pduDataStream, part, length);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for parseParts, created on first request by the handler below.
		/// </summary>
		static Delegate cb_parseParts_Ljava_io_ByteArrayInputStream_;
#pragma warning disable 0169
		static Delegate GetParseParts_Ljava_io_ByteArrayInputStream_Handler ()
		{
			if (cb_parseParts_Ljava_io_ByteArrayInputStream_ == null)
				cb_parseParts_Ljava_io_ByteArrayInputStream_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ParseParts_Ljava_io_ByteArrayInputStream_);
			return cb_parseParts_Ljava_io_ByteArrayInputStream_;
		}

		/// <summary>
		/// Java-to-managed path for parseParts; the PduBody result is handed back to Java as a new
		/// local reference.
		/// </summary>
		static IntPtr n_ParseParts_Ljava_io_ByteArrayInputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pduDataStream)
		{
			global::Com.Google.Mms.Pdu.PduParser __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.ByteArrayInputStream pduDataStream = global::Java.Lang.Object.GetObject<global::Java.IO.ByteArrayInputStream> (native_pduDataStream, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ParseParts (pduDataStream));
		}
#pragma warning restore 0169

		/// <summary>
		/// Handle of the Java class, taken from _members; new hides the member of the same name
		/// inherited from the base type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Every instance and static call in this class looks up its JNI method through this table,
		/// so it must describe com/google/mms/pdu/PduParser.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both read from _members, so they always agree with the
		/// Java class name and managed type registered there.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer says whether this wrapper
		/// takes over the given JNI reference.
		/// </summary>
		protected PduParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/constructor[@name='PduParser' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register (".ctor", "([B)V", "")]
		public unsafe PduParser (byte[] pduDataStream) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java object exists (for example, when this peer was
			// created for an object built on the Java side), so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// The managed byte array is copied into a new Java byte[]; the Java constructor
			// receives only this copy's local reference.
			IntPtr native_pduDataStream = JNIEnv.NewArray (pduDataStream);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_pduDataStream);
				// StartCreateInstance receives GetType() so that, for a managed subclass, the Java
				// object is created for that runtime type rather than only for PduParser.
				// FinishCreateInstance then runs the ([B)V constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("([B)V", GetType (), __args);
				// The new object's local reference is handed to this wrapper, which takes
				// ownership of it and keeps the Java object alive for the wrapper's lifetime.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([B)V", this, __args);
			} finally {
				// The copy-back and release run only for a non-null array, and they run in finally
				// so the local reference is freed even if construction throws.
				if (pduDataStream != null) {
					// Copies the Java array's contents back into the caller's array, so any change
					// the Java constructor made to the bytes is visible in managed code.
					JNIEnv.CopyArray (native_pduDataStream, pduDataStream);
					JNIEnv.DeleteLocalRef (native_pduDataStream);
					GC.KeepAlive (pduDataStream);
				}
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/constructor[@name='PduParser' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='boolean']]"
		[Register (".ctor", "([BZ)V", "")]
		public unsafe PduParser (byte[] pduDataStream, bool parseContentDisposition) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same existing-handle check as the one-argument constructor; the boolean is
			// marshalled as a JNI boolean in the second argument slot below.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_pduDataStream = JNIEnv.NewArray (pduDataStream);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_pduDataStream);
				__args [1] = new JniArgumentValue (parseContentDisposition);
				var __r = _members.InstanceMethods.StartCreateInstance ("([BZ)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([BZ)V", this, __args);
			} finally {
				if (pduDataStream != null) {
					JNIEnv.CopyArray (native_pduDataStream, pduDataStream);
					JNIEnv.DeleteLocalRef (native_pduDataStream);
					GC.KeepAlive (pduDataStream);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='checkMandatoryHeader' and count(parameter)=1 and parameter[1][@type='com.google.mms.pdu.PduHeaders']]"
		[Register ("checkMandatoryHeader", "(Lcom/google/mms/pdu/PduHeaders;)Z", "")]
		protected unsafe static bool CheckMandatoryHeader (global::Com.Google.Mms.Pdu.PduHeaders headers)
		{
			// The id joins the Java method name and its JNI signature;
			// (Lcom/google/mms/pdu/PduHeaders;)Z means one PduHeaders argument and a boolean
			// result.
			const string __id = "checkMandatoryHeader.(Lcom/google/mms/pdu/PduHeaders;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null headers is sent as a null JNI reference; what Java does with it is up to the
			// Java method.
			__args [0] = new JniArgumentValue ((headers == null) ? IntPtr.Zero : ((global::Java.Lang.Object) headers).Handle);
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			// Keeps headers reachable until the Java call returns, so its handle cannot be
			// released while Java is still using it.
			GC.KeepAlive (headers);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='extractByteValue' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("extractByteValue", "(Ljava/io/ByteArrayInputStream;)I", "")]
		protected unsafe static int ExtractByteValue (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// Returns an int read from the stream by the Java method; the stream's position is
			// shared Java state, so callers read in the order the data appears.
			const string __id = "extractByteValue.(Ljava/io/ByteArrayInputStream;)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			GC.KeepAlive (pduDataStream);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='getWapString' and count(parameter)=2 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='int']]"
		[Register ("getWapString", "(Ljava/io/ByteArrayInputStream;I)[B", "")]
		protected unsafe static byte[] GetWapString (global::Java.IO.ByteArrayInputStream pduDataStream, int stringType)
		{
			// Signature (Ljava/io/ByteArrayInputStream;I)[B: a stream and an int string type in, a
			// Java byte[] out.
			const string __id = "getWapString.(Ljava/io/ByteArrayInputStream;I)[B";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			__args [1] = new JniArgumentValue (stringType);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// GetArray copies the returned Java byte[] into a new managed array and, through
			// TransferLocalRef, releases the local reference once copied.
			var __rsval = (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			GC.KeepAlive (pduDataStream);
			return __rsval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='isText' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isText", "(I)Z", "")]
		protected unsafe static bool IsText (int ch)
		{
			// With only an int argument there is no managed object to keep alive, so no
			// GC.KeepAlive follows the call.
			const string __id = "isText.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (ch);
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='isTokenCharacter' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isTokenCharacter", "(I)Z", "")]
		protected unsafe static bool IsTokenCharacter (int ch)
		{
			// Same shape as IsText: one int in, a JNI boolean back.
			const string __id = "isTokenCharacter.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (ch);
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parse' and count(parameter)=0]"
		[Register ("parse", "()Lcom/google/mms/pdu/GenericPdu;", "GetParseHandler")]
		public virtual unsafe global::Com.Google.Mms.Pdu.GenericPdu Parse ()
		{
			// Parse takes no arguments, so null is passed as the argument pointer.
			const string __id = "parse.()Lcom/google/mms/pdu/GenericPdu;";
			// Virtual dispatch goes through Java, so a Java-side override runs; a managed override
			// is reached back through GetParseHandler and n_Parse.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The returned local reference is owned by the new or existing managed GenericPdu
			// wrapper; a null reference yields null.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.GenericPdu> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseContentType' and count(parameter)=2 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='java.util.HashMap&lt;java.lang.Integer, java.lang.Object&gt;']]"
		[Register ("parseContentType", "(Ljava/io/ByteArrayInputStream;Ljava/util/HashMap;)[B", "")]
		protected unsafe static byte[] ParseContentType (global::Java.IO.ByteArrayInputStream pduDataStream, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Java.Lang.Object> map)
		{
			const string __id = "parseContentType.(Ljava/io/ByteArrayInputStream;Ljava/util/HashMap;)[B";
			// The managed dictionary is marshalled as a local JNI handle to a Java map, matching
			// the Ljava/util/HashMap; parameter in the signature.
			IntPtr native_map = global:: Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Java.Lang.Object>.ToLocalJniHandle (map);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
				__args [1] = new JniArgumentValue (native_map);
				// Static call with two arguments: the stream handle and the map handle, in that
				// order.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				var __rsval = (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
				GC.KeepAlive (pduDataStream);
				GC.KeepAlive (map);
				return __rsval;
			} finally {
				// The map handle is deleted in finally, so it is released whether the call returns
				// or throws.
				JNIEnv.DeleteLocalRef (native_map);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseContentTypeParams' and count(parameter)=3 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='java.util.HashMap&lt;java.lang.Integer, java.lang.Object&gt;'] and parameter[3][@type='java.lang.Integer']]"
		[Register ("parseContentTypeParams", "(Ljava/io/ByteArrayInputStream;Ljava/util/HashMap;Ljava/lang/Integer;)V", "")]
		protected unsafe static void ParseContentTypeParams (global::Java.IO.ByteArrayInputStream pduDataStream, global::System.Collections.Generic.IDictionary<global::Java.Lang.Integer, global::Java.Lang.Object> map, global::Java.Lang.Integer length)
		{
			// Returns void (V); the work it does is in the Java method, reached with the stream,
			// the map and a boxed java.lang.Integer.
			const string __id = "parseContentTypeParams.(Ljava/io/ByteArrayInputStream;Ljava/util/HashMap;Ljava/lang/Integer;)V";
			IntPtr native_map = global:: Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Java.Lang.Object>.ToLocalJniHandle (map);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
				__args [1] = new JniArgumentValue (native_map);
				// A null length becomes a null Java reference, so the third argument is a
				// java.lang.Integer object and not a primitive int.
				__args [2] = new JniArgumentValue ((length == null) ? IntPtr.Zero : ((global::Java.Lang.Object) length).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Here all three keep-alives sit in finally, together with the map release, so
				// they run on both the normal and the exceptional path.
				JNIEnv.DeleteLocalRef (native_map);
				GC.KeepAlive (pduDataStream);
				GC.KeepAlive (map);
				GC.KeepAlive (length);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseEncodedStringValue' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseEncodedStringValue", "(Ljava/io/ByteArrayInputStream;)Lcom/google/mms/pdu/EncodedStringValue;", "")]
		protected unsafe static global::Com.Google.Mms.Pdu.EncodedStringValue ParseEncodedStringValue (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// The result is a Java EncodedStringValue object, wrapped as a managed peer rather
			// than copied into a managed array.
			const string __id = "parseEncodedStringValue.(Ljava/io/ByteArrayInputStream;)Lcom/google/mms/pdu/EncodedStringValue;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// TransferLocalRef gives the returned local reference to the wrapper; a null reference
			// yields null.
			var __retval = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (pduDataStream);
			return __retval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseHeaders' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseHeaders", "(Ljava/io/ByteArrayInputStream;)Lcom/google/mms/pdu/PduHeaders;", "GetParseHeaders_Ljava_io_ByteArrayInputStream_Handler")]
		protected virtual unsafe global::Com.Google.Mms.Pdu.PduHeaders ParseHeaders (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// Instance, not static: ParseHeaders is virtual and is reached from Java through
			// GetParseHeaders_Ljava_io_ByteArrayInputStream_Handler when overridden in managed
			// code.
			const string __id = "parseHeaders.(Ljava/io/ByteArrayInputStream;)Lcom/google/mms/pdu/PduHeaders;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			// Virtual JNI call on this, so an override on either side of the boundary takes part
			// in dispatch.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __retval = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (pduDataStream);
			return __retval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseIntegerValue' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseIntegerValue", "(Ljava/io/ByteArrayInputStream;)J", "")]
		protected unsafe static long ParseIntegerValue (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// The J in the signature is a Java long, read back as a 64-bit managed long by
			// InvokeInt64Method.
			const string __id = "parseIntegerValue.(Ljava/io/ByteArrayInputStream;)J";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			var __rm = _members.StaticMethods.InvokeInt64Method (__id, __args);
			GC.KeepAlive (pduDataStream);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseLongInteger' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseLongInteger", "(Ljava/io/ByteArrayInputStream;)J", "")]
		protected unsafe static long ParseLongInteger (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// Same marshalling as ParseIntegerValue: the stream in, a Java long out.
			const string __id = "parseLongInteger.(Ljava/io/ByteArrayInputStream;)J";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			var __rm = _members.StaticMethods.InvokeInt64Method (__id, __args);
			GC.KeepAlive (pduDataStream);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parsePartHeaders' and count(parameter)=3 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='com.google.mms.pdu.PduPart'] and parameter[3][@type='int']]"
		[Register ("parsePartHeaders", "(Ljava/io/ByteArrayInputStream;Lcom/google/mms/pdu/PduPart;I)Z", "GetParsePartHeaders_Ljava_io_ByteArrayInputStream_Lcom_google_mms_pdu_PduPart_IHandler")]
		protected virtual unsafe bool ParsePartHeaders (global::Java.IO.ByteArrayInputStream pduDataStream, global::Com.Google.Mms.Pdu.PduPart part, int length)
		{
			// Signature (Ljava/io/ByteArrayInputStream;Lcom/google/mms/pdu/PduPart;I)Z: stream,
			// part and int length in, boolean out.
			const string __id = "parsePartHeaders.(Ljava/io/ByteArrayInputStream;Lcom/google/mms/pdu/PduPart;I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			// A null part becomes a null JNI reference; a non-null part passes its existing handle
			// and is not copied.
			__args [1] = new JniArgumentValue ((part == null) ? IntPtr.Zero : ((global::Java.Lang.Object) part).Handle);
			__args [2] = new JniArgumentValue (length);
			// Virtual boolean call; a managed override is reached from Java through the handler
			// named in the Register attribute.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			GC.KeepAlive (pduDataStream);
			// The stream and the part are both kept alive until after the call; length is a
			// primitive and needs no keep-alive.
			GC.KeepAlive (part);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseParts' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseParts", "(Ljava/io/ByteArrayInputStream;)Lcom/google/mms/pdu/PduBody;", "GetParseParts_Ljava_io_ByteArrayInputStream_Handler")]
		protected virtual unsafe global::Com.Google.Mms.Pdu.PduBody ParseParts (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// Returns a PduBody object; it is virtual and has its own handler, as ParseHeaders
			// does.
			const string __id = "parseParts.(Ljava/io/ByteArrayInputStream;)Lcom/google/mms/pdu/PduBody;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			// Virtual object call on this with the stream as the only argument.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __retval = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduBody> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (pduDataStream);
			return __retval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseShortInteger' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseShortInteger", "(Ljava/io/ByteArrayInputStream;)I", "")]
		protected unsafe static int ParseShortInteger (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// Signature (Ljava/io/ByteArrayInputStream;)I: an int read from the stream, returned
			// as a managed int.
			const string __id = "parseShortInteger.(Ljava/io/ByteArrayInputStream;)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			GC.KeepAlive (pduDataStream);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseUnsignedInt' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseUnsignedInt", "(Ljava/io/ByteArrayInputStream;)I", "")]
		protected unsafe static int ParseUnsignedInt (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// Same marshalling as ParseShortInteger: the stream handle in, a 32-bit int back.
			const string __id = "parseUnsignedInt.(Ljava/io/ByteArrayInputStream;)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			GC.KeepAlive (pduDataStream);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseValueLength' and count(parameter)=1 and parameter[1][@type='java.io.ByteArrayInputStream']]"
		[Register ("parseValueLength", "(Ljava/io/ByteArrayInputStream;)I", "")]
		protected unsafe static int ParseValueLength (global::Java.IO.ByteArrayInputStream pduDataStream)
		{
			// Again a stream in and an int back; no further processing of the result happens on
			// the managed side.
			const string __id = "parseValueLength.(Ljava/io/ByteArrayInputStream;)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			GC.KeepAlive (pduDataStream);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='parseWapString' and count(parameter)=2 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='int']]"
		[Register ("parseWapString", "(Ljava/io/ByteArrayInputStream;I)[B", "")]
		protected unsafe static byte[] ParseWapString (global::Java.IO.ByteArrayInputStream pduDataStream, int stringType)
		{
			// Marshalled exactly as GetWapString, but bound to the separate Java method
			// parseWapString; each id picks its own method.
			const string __id = "parseWapString.(Ljava/io/ByteArrayInputStream;I)[B";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			__args [1] = new JniArgumentValue (stringType);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			var __rsval = (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			GC.KeepAlive (pduDataStream);
			return __rsval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduParser']/method[@name='skipWapValue' and count(parameter)=2 and parameter[1][@type='java.io.ByteArrayInputStream'] and parameter[2][@type='int']]"
		[Register ("skipWapValue", "(Ljava/io/ByteArrayInputStream;I)I", "")]
		protected unsafe static int SkipWapValue (global::Java.IO.ByteArrayInputStream pduDataStream, int length)
		{
			// Takes a stream and an int length and returns the int from the Java method unchanged.
			const string __id = "skipWapValue.(Ljava/io/ByteArrayInputStream;I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((pduDataStream == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pduDataStream).Handle);
			__args [1] = new JniArgumentValue (length);
			var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
			GC.KeepAlive (pduDataStream);
			return __rm;
		}

		/// <summary>
		/// Created once, when the class is first used; the Java class name here must match the
		/// Register attribute on the class, or method lookups in that class will fail.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/pdu/PduParser", typeof (PduParser));
	}
}
