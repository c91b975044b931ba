/*
 * Wraps the Java class com/google/mms/pdu/PduPart so C# can use it, and lets C# subclasses
 * override it. Each public property or method forwards through JNI to the Java member of the same
 * name and signature. The static n_ methods are the reverse path: Java calls them, and they pass
 * the call on to the managed object, which may be an override. Header values and the body move as
 * byte arrays, and the charset moves as an int. Every call goes through the shared _members
 * descriptor, and the lazily built cb_ delegates are the callbacks handed to the runtime.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{
    /// <summary>
    /// DoNotGenerateAcw tells the Android build not to emit a Java wrapper class for this type,
    /// because the named Java class already exists and is the peer.
    /// </summary>
    [global::Android.Runtime.Register("com/google/mms/pdu/PduPart", DoNotGenerateAcw = true)]
    public class PduPart : global::Java.Lang.Object
    {
        /// <summary>
        /// The string constants mirror Java static fields of the same registered names; their
        /// values are the literal header name and transfer-encoding tokens, usable directly as
        /// text.
        /// </summary>
        [Register("CONTENT_TRANSFER_ENCODING")]
        public const string ContentTransferEncoding = "Content-Transfer-Encoding";

        [Register("P_7BIT")]
        public const string P7bit = "7bit";

        [Register("P_8BIT")]
        public const string P8bit = "8bit";

        [Register("P_BASE64")]
        public const string PBase64 = "base64";

        [Register("P_BINARY")]
        public const string PBinary = "binary";

        /// <summary>
        /// The int constants mirror Java static fields by registered name; their values are not
        /// unique (129 is both PCharset and PDispositionAttachment, 145 both PContentType and
        /// PSec), so a number alone cannot be mapped back to one name without knowing its context.
        /// </summary>
        [Register("P_CHARSET")]
        public const int PCharset = 129;

        [Register("P_COMMENT")]
        public const int PComment = 155;

        [Register("P_CONTENT_DISPOSITION")]
        public const int PContentDisposition = 197;

        [Register("P_CONTENT_ID")]
        public const int PContentId = 192;

        [Register("P_CONTENT_LOCATION")]
        public const int PContentLocation = 142;

        [Register("P_CONTENT_TRANSFER_ENCODING")]
        public const int PContentTransferEncoding = 200;

        [Register("P_CONTENT_TYPE")]
        public const int PContentType = 145;

        [Register("P_CREATION_DATE")]
        public const int PCreationDate = 147;

        [Register("P_CT_MR_TYPE")]
        public const int PCtMrType = 137;

        [Register("P_DEP_COMMENT")]
        public const int PDepComment = 140;

        [Register("P_DEP_CONTENT_DISPOSITION")]
        public const int PDepContentDisposition = 174;

        [Register("P_DEP_DOMAIN")]
        public const int PDepDomain = 141;

        [Register("P_DEP_FILENAME")]
        public const int PDepFilename = 134;

        [Register("P_DEP_NAME")]
        public const int PDepName = 133;

        [Register("P_DEP_PATH")]
        public const int PDepPath = 143;

        [Register("P_DEP_START")]
        public const int PDepStart = 138;

        [Register("P_DEP_START_INFO")]
        public const int PDepStartInfo = 139;

        [Register("P_DIFFERENCES")]
        public const int PDifferences = 135;

        /// <summary>
        /// These three disposition values (128, 129, 130) overlap PQ, PCharset and PLevel, so they
        /// only mean a disposition where a disposition value is expected.
        /// </summary>
        [Register("P_DISPOSITION_ATTACHMENT")]
        public const int PDispositionAttachment = 129;

        [Register("P_DISPOSITION_FROM_DATA")]
        public const int PDispositionFromData = 128;

        [Register("P_DISPOSITION_INLINE")]
        public const int PDispositionInline = 130;

        [Register("P_DOMAIN")]
        public const int PDomain = 156;

        [Register("P_FILENAME")]
        public const int PFilename = 152;

        [Register("P_LEVEL")]
        public const int PLevel = 130;

        [Register("P_MAC")]
        public const int PMac = 146;

        [Register("P_MAX_AGE")]
        public const int PMaxAge = 142;

        [Register("P_MODIFICATION_DATE")]
        public const int PModificationDate = 148;

        [Register("P_NAME")]
        public const int PName = 151;

        [Register("P_PADDING")]
        public const int PPadding = 136;

        [Register("P_PATH")]
        public const int PPath = 157;

        [Register("P_Q")]
        public const int PQ = 128;

        [Register("P_QUOTED_PRINTABLE")]
        public const string PQuotedPrintable = "quoted-printable";

        [Register("P_READ_DATE")]
        public const int PReadDate = 149;

        [Register("P_SEC")]
        public const int PSec = 145;

        [Register("P_SECURE")]
        public const int PSecure = 144;

        [Register("P_SIZE")]
        public const int PSize = 150;

        [Register("P_START")]
        public const int PStart = 153;

        [Register("P_START_INFO")]
        public const int PStartInfo = 154;

        [Register("P_TYPE")]
        public const int PType = 131;

        /// <summary>
        /// Each field caches the delegate built by its Get...Handler connector. Holding it in a
        /// static field keeps the delegate from being garbage collected while native code still
        /// holds a pointer to it.
        /// </summary>
        private static Delegate cb_getCharset;
        private static Delegate cb_setCharset_I;
        private static Delegate cb_getDataLength;
        private static Delegate cb_generateLocation;
        private static Delegate cb_getContentDisposition;
        private static Delegate cb_getContentId;
        private static Delegate cb_getContentLocation;
        private static Delegate cb_getContentTransferEncoding;
        private static Delegate cb_getContentType;
        private static Delegate cb_getData;
        private static Delegate cb_getFilename;
        private static Delegate cb_getName;
        private static Delegate cb_setContentDisposition_arrayB;
        private static Delegate cb_setContentId_arrayB;
        private static Delegate cb_setContentLocation_arrayB;
        private static Delegate cb_setContentTransferEncoding_arrayB;
        private static Delegate cb_setContentType_arrayB;
        private static Delegate cb_setData_arrayB;
        private static Delegate cb_setFilename_arrayB;
        private static Delegate cb_setName_arrayB;

        /// <summary>
        /// Raw JNI handle of the Java class, read from the shared _members descriptor so every
        /// caller uses the same class reference.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base class the member table for this type, which every Invoke... call in this
        /// file goes through.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base class which Java class and managed type
        /// this wrapper is declared for. The invoke helpers compare against them to choose between
        /// a virtual and a non-virtual call when the runtime type is a subclass.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used when an existing Java object is wrapped: transfer says whether this peer takes over
        /// the given reference or leaves it with the caller.
        /// </summary>
        protected PduPart(global::System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Creates a new Java PduPart through its no-argument constructor and binds it to this
        /// managed object.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe PduPart() : base(global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The handle is already set when the Java side built the object and is now activating
            // its managed peer; returning here avoids creating a second, unrelated Java instance.
            if (((global::Java.Lang.Object)this).Handle != global::System.IntPtr.Zero)
                return;

            global::Java.Interop.JniObjectReference reference;
            // Passing the runtime type lets a managed subclass be instantiated as its own Java
            // class rather than as plain PduPart.
            reference = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
            // The local reference from StartCreateInstance becomes this peer's handle. It must be
            // set before FinishCreateInstance runs the Java constructor on it.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Connector named in the Register attribute of the Charset getter. The runtime calls it to
        /// get the native callback when a managed subclass overrides that getter; it builds the
        /// delegate once and reuses it.
        /// </summary>
        private static Delegate GetGetCharsetHandler()
        {
            if (cb_getCharset == null)
                cb_getCharset = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetCharset);
            return cb_getCharset;
        }

        /// <summary>
        /// Called from Java. It finds the managed peer for the Java this pointer without taking
        /// ownership of the reference, then reads Charset, so an override in a subclass answers.
        /// </summary>
        private static int n_GetCharset(IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Charset;
        }

        private static Delegate GetSetCharset_IHandler()
        {
            if (cb_setCharset_I == null)
                cb_setCharset_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetCharset_I);
            return cb_setCharset_I;
        }

        /// <summary>
        /// Java-to-managed entry for setCharset; the int arrives by value, so nothing needs copying
        /// back.
        /// </summary>
        private static void n_SetCharset_I(IntPtr jnienv, IntPtr native__this, int charset)
        {
            global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Charset = charset;
        }

        /// <summary>
        /// Charset maps the Java getCharset and setCharset pair onto one property; each accessor
        /// carries its own Register attribute and connector.
        /// </summary>
        public virtual unsafe int Charset
        {
            [Register("getCharset", "()I", "GetGetCharsetHandler")]
            get
            {
                // The id string is the Java method name joined to its JNI signature; the member
                // table uses it to look up and cache the method ID.
                return _members.InstanceMethods.InvokeVirtualInt32Method("getCharset.()I", this, null);
            }

            [Register("setCharset", "(I)V", "GetSetCharset_IHandler")]
            set
            {
                // The single argument is placed in a stack buffer that lives only for this call;
                // JniArgumentValue wraps the int the way JNI expects.
                const string __id = "setCharset.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        /// <summary>
        /// Same lazy connector pattern for getDataLength, which has only a getter.
        /// </summary>
        private static Delegate GetGetDataLengthHandler()
        {
            if (cb_getDataLength == null)
                cb_getDataLength = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetDataLength);
            return cb_getDataLength;
        }

        /// <summary>
        /// Returns whatever the managed object's DataLength reports, so a subclass override decides
        /// the value Java sees.
        /// </summary>
        private static int n_GetDataLength(IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).DataLength;
        }

        /// <summary>
        /// Read-only here: the Java class exposes getDataLength but no setter is bound, so the
        /// length changes only through other calls such as SetData.
        /// </summary>
        public virtual unsafe int DataLength
        {
            [Register("getDataLength", "()I", "GetGetDataLengthHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getDataLength.()I", this, null);
            }
        }

        private static Delegate GetGenerateLocationHandler()
        {
            if (cb_generateLocation == null)
                cb_generateLocation = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GenerateLocation);
            return cb_generateLocation;
        }

        /// <summary>
        /// Turns the managed string from GenerateLocation into a new Java string, because a Java
        /// caller expects a Java object reference, not a managed string.
        /// </summary>
        private static IntPtr n_GenerateLocation(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewString(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GenerateLocation());
        }

        [Register("generateLocation", "()Ljava/lang/String;", "GetGenerateLocationHandler")]
        public virtual unsafe string GenerateLocation()
        {
            const string __id = "generateLocation.()Ljava/lang/String;";
            // TransferLocalRef lets GetString take over and release the local reference that the
            // Java call returned after reading the text.
            return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        private static Delegate GetGetContentDispositionHandler()
        {
            if (cb_getContentDisposition == null)
                cb_getContentDisposition = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetContentDisposition);
            return cb_getContentDisposition;
        }

        /// <summary>
        /// Java-to-managed path for getContentDisposition: NewArray builds a Java byte[] from the
        /// managed result so it can be returned to Java.
        /// </summary>
        private static IntPtr n_GetContentDisposition(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetContentDisposition());
        }

        [Register("getContentDisposition", "()[B", "GetGetContentDispositionHandler")]
        public virtual unsafe byte[] GetContentDisposition()
        {
            const string __id = "getContentDisposition.()[B";
            // The returned reference is a local JNI reference. TransferLocalRef hands it to
            // GetArray, which reads it into a managed byte[] and releases the reference;
            // typeof(byte) picks the element type.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetGetContentIdHandler()
        {
            if (cb_getContentId == null)
                cb_getContentId = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetContentId);
            return cb_getContentId;
        }

        /// <summary>
        /// Same shape as n_GetContentDisposition, but for getContentId.
        /// </summary>
        private static IntPtr n_GetContentId(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetContentId());
        }

        [Register("getContentId", "()[B", "GetGetContentIdHandler")]
        public virtual unsafe byte[] GetContentId()
        {
            const string __id = "getContentId.()[B";
            // Like GetContentDisposition: one Java call, then a conversion that also releases the
            // local reference.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetGetContentLocationHandler()
        {
            if (cb_getContentLocation == null)
                cb_getContentLocation = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetContentLocation);
            return cb_getContentLocation;
        }

        /// <summary>
        /// Java callers of getContentLocation land here when a managed subclass overrides
        /// GetContentLocation.
        /// </summary>
        private static IntPtr n_GetContentLocation(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetContentLocation());
        }

        [Register("getContentLocation", "()[B", "GetGetContentLocationHandler")]
        public virtual unsafe byte[] GetContentLocation()
        {
            const string __id = "getContentLocation.()[B";
            // The id must match the Java signature exactly (no arguments, returns byte[]), or the
            // method lookup fails.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetGetContentTransferEncodingHandler()
        {
            if (cb_getContentTransferEncoding == null)
                cb_getContentTransferEncoding = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetContentTransferEncoding);
            return cb_getContentTransferEncoding;
        }

        private static IntPtr n_GetContentTransferEncoding(IntPtr jnienv, IntPtr native__this)
        {
            // Returns the managed transfer-encoding bytes to Java as a new Java array.
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetContentTransferEncoding());
        }

        [Register("getContentTransferEncoding", "()[B", "GetGetContentTransferEncodingHandler")]
        public virtual unsafe byte[] GetContentTransferEncoding()
        {
            const string __id = "getContentTransferEncoding.()[B";
            // Typical values compare against PBase64, PQuotedPrintable and the other string
            // constants once the bytes are decoded as text.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetGetContentTypeHandler()
        {
            if (cb_getContentType == null)
                cb_getContentType = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetContentType);
            return cb_getContentType;
        }

        private static IntPtr n_GetContentType(IntPtr jnienv, IntPtr native__this)
        {
            // Java-to-managed path for getContentType, built the same way as the other byte[]
            // getters.
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetContentType());
        }

        [Register("getContentType", "()[B", "GetGetContentTypeHandler")]
        public virtual unsafe byte[] GetContentType()
        {
            const string __id = "getContentType.()[B";
            // Content type comes back as raw bytes; any text decoding is up to the caller.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetGetDataHandler()
        {
            if (cb_getData == null)
                cb_getData = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetData);
            return cb_getData;
        }

        private static IntPtr n_GetData(IntPtr jnienv, IntPtr native__this)
        {
            // Body bytes travel to Java in a new Java array built from the managed result of
            // GetData.
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetData());
        }

        [Register("getData", "()[B", "GetGetDataHandler")]
        public virtual unsafe byte[] GetData()
        {
            const string __id = "getData.()[B";
            // Returns the body as a managed byte[]; for a large body the whole array crosses JNI
            // in one conversion.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetGetFilenameHandler()
        {
            if (cb_getFilename == null)
                cb_getFilename = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetFilename);
            return cb_getFilename;
        }

        private static IntPtr n_GetFilename(IntPtr jnienv, IntPtr native__this)
        {
            // Java-to-managed path for getFilename, same pattern as the other byte[] getters.
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetFilename());
        }

        [Register("getFilename", "()[B", "GetGetFilenameHandler")]
        public virtual unsafe byte[] GetFilename()
        {
            const string __id = "getFilename.()[B";
            // The file name comes back as bytes, not as a string, matching the Java signature
            // ()[B.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetGetNameHandler()
        {
            if (cb_getName == null)
                cb_getName = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetName);
            return cb_getName;
        }

        private static IntPtr n_GetName(IntPtr jnienv, IntPtr native__this)
        {
            // Java-to-managed path for getName.
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetName());
        }

        [Register("getName", "()[B", "GetGetNameHandler")]
        public virtual unsafe byte[] GetName()
        {
            const string __id = "getName.()[B";
            // Last of the byte[] getters; it follows the same call, convert and release sequence.
            return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        private static Delegate GetSetContentDisposition_arrayBHandler()
        {
            if (cb_setContentDisposition_arrayB == null)
                cb_setContentDisposition_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetContentDisposition_arrayB);
            return cb_setContentDisposition_arrayB;
        }

        /// <summary>
        /// Reverse path for setContentDisposition. It wraps the Java array without taking
        /// ownership, since Java still owns native_contentDisposition.
        /// </summary>
        private static void n_SetContentDisposition_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_contentDisposition)
        {
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A null Java array gives a null managed array, which then skips the copy-back below.
            byte[] contentDisposition = (byte[])JNIEnv.GetArray(native_contentDisposition, JniHandleOwnership.DoNotTransfer, typeof(byte));
            // A virtual call, so a subclass override of SetContentDisposition runs here.
            __this.SetContentDisposition(contentDisposition);
            // Copies the managed bytes back into the Java array so changes made by the managed
            // setter reach the Java caller's array.
            if (contentDisposition != null)
                JNIEnv.CopyArray(contentDisposition, native_contentDisposition);
        }

        /// <summary>
        /// Sends the bytes to Java; afterwards the caller's array reflects any changes the Java
        /// setter made to the array it received.
        /// </summary>
        [Register("setContentDisposition", "([B)V", "GetSetContentDisposition_arrayBHandler")]
        public virtual unsafe void SetContentDisposition(byte[] contentDisposition)
        {
            // Makes a new Java byte[] filled from the managed array, held as a local reference
            // until the finally block.
            IntPtr native_contentDisposition = JNIEnv.NewArray(contentDisposition);
            try
            {
                const string __id = "setContentDisposition.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_contentDisposition);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                // The cleanup is in finally so it still runs when the Java call throws. It is
                // skipped entirely for a null argument.
                if (contentDisposition != null)
                {
                    // Copies Java's view of the array back into the caller's array, then releases
                    // the local reference; the copy must come first because the reference is
                    // invalid once deleted.
                    JNIEnv.CopyArray(native_contentDisposition, contentDisposition);
                    JNIEnv.DeleteLocalRef(native_contentDisposition);
                    // Keeps the managed array reachable until the copy-back has finished.
                    GC.KeepAlive(contentDisposition);
                }
            }
        }

        private static Delegate GetSetContentId_arrayBHandler()
        {
            if (cb_setContentId_arrayB == null)
                cb_setContentId_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetContentId_arrayB);
            return cb_setContentId_arrayB;
        }

        private static void n_SetContentId_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_contentId)
        {
            // setContentId reverse path, same steps as n_SetContentDisposition: wrap without
            // ownership, call the virtual setter, copy changes back.
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] contentId = (byte[])JNIEnv.GetArray(native_contentId, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetContentId(contentId);
            if (contentId != null)
                JNIEnv.CopyArray(contentId, native_contentId);
        }

        [Register("setContentId", "([B)V", "GetSetContentId_arrayBHandler")]
        public virtual unsafe void SetContentId(byte[] contentId)
        {
            // Follows SetContentDisposition: new Java array, invoke, then copy back and release in
            // finally.
            IntPtr native_contentId = JNIEnv.NewArray(contentId);
            try
            {
                const string __id = "setContentId.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_contentId);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                if (contentId != null)
                {
                    // Copy back before DeleteLocalRef, for the same reason as in
                    // SetContentDisposition.
                    JNIEnv.CopyArray(native_contentId, contentId);
                    JNIEnv.DeleteLocalRef(native_contentId);
                    GC.KeepAlive(contentId);
                }
            }
        }

        private static Delegate GetSetContentLocation_arrayBHandler()
        {
            if (cb_setContentLocation_arrayB == null)
                cb_setContentLocation_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetContentLocation_arrayB);
            return cb_setContentLocation_arrayB;
        }

        private static void n_SetContentLocation_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_contentLocation)
        {
            // setContentLocation reverse path; a null Java array passes through as null and skips
            // the copy-back.
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] contentLocation = (byte[])JNIEnv.GetArray(native_contentLocation, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetContentLocation(contentLocation);
            if (contentLocation != null)
                JNIEnv.CopyArray(contentLocation, native_contentLocation);
        }

        [Register("setContentLocation", "([B)V", "GetSetContentLocation_arrayBHandler")]
        public virtual unsafe void SetContentLocation(byte[] contentLocation)
        {
            // Local Java array for the location bytes, released in the finally block when the
            // argument is non-null.
            IntPtr native_contentLocation = JNIEnv.NewArray(contentLocation);
            try
            {
                const string __id = "setContentLocation.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_contentLocation);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                if (contentLocation != null)
                {
                    // Mirrors any change Java made to the location bytes back into the caller's
                    // array.
                    JNIEnv.CopyArray(native_contentLocation, contentLocation);
                    JNIEnv.DeleteLocalRef(native_contentLocation);
                    GC.KeepAlive(contentLocation);
                }
            }
        }

        private static Delegate GetSetContentTransferEncoding_arrayBHandler()
        {
            if (cb_setContentTransferEncoding_arrayB == null)
                cb_setContentTransferEncoding_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetContentTransferEncoding_arrayB);
            return cb_setContentTransferEncoding_arrayB;
        }

        private static void n_SetContentTransferEncoding_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_contentTransferEncoding)
        {
            // setContentTransferEncoding reverse path; the managed setter may be a subclass
            // override.
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] contentTransferEncoding = (byte[])JNIEnv.GetArray(native_contentTransferEncoding, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetContentTransferEncoding(contentTransferEncoding);
            if (contentTransferEncoding != null)
                JNIEnv.CopyArray(contentTransferEncoding, native_contentTransferEncoding);
        }

        [Register("setContentTransferEncoding", "([B)V", "GetSetContentTransferEncoding_arrayBHandler")]
        public virtual unsafe void SetContentTransferEncoding(byte[] contentTransferEncoding)
        {
            // Expected contents are encoding tokens such as those in PBase64 or P7bit, sent as
            // bytes.
            IntPtr native_contentTransferEncoding = JNIEnv.NewArray(contentTransferEncoding);
            try
            {
                const string __id = "setContentTransferEncoding.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_contentTransferEncoding);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                if (contentTransferEncoding != null)
                {
                    // Copy back, release, keep alive: the same order as the other setters.
                    JNIEnv.CopyArray(native_contentTransferEncoding, contentTransferEncoding);
                    JNIEnv.DeleteLocalRef(native_contentTransferEncoding);
                    GC.KeepAlive(contentTransferEncoding);
                }
            }
        }

        private static Delegate GetSetContentType_arrayBHandler()
        {
            if (cb_setContentType_arrayB == null)
                cb_setContentType_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetContentType_arrayB);
            return cb_setContentType_arrayB;
        }

        private static void n_SetContentType_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_contentType)
        {
            // setContentType reverse path.
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] contentType = (byte[])JNIEnv.GetArray(native_contentType, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetContentType(contentType);
            if (contentType != null)
                JNIEnv.CopyArray(contentType, native_contentType);
        }

        [Register("setContentType", "([B)V", "GetSetContentType_arrayBHandler")]
        public virtual unsafe void SetContentType(byte[] contentType)
        {
            // Content-type bytes go to Java in a new local array.
            IntPtr native_contentType = JNIEnv.NewArray(contentType);
            try
            {
                const string __id = "setContentType.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_contentType);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                if (contentType != null)
                {
                    // Copies Java-side changes back into contentType before the reference is
                    // released.
                    JNIEnv.CopyArray(native_contentType, contentType);
                    JNIEnv.DeleteLocalRef(native_contentType);
                    GC.KeepAlive(contentType);
                }
            }
        }

        private static Delegate GetSetData_arrayBHandler()
        {
            if (cb_setData_arrayB == null)
                cb_setData_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetData_arrayB);
            return cb_setData_arrayB;
        }

        private static void n_SetData_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_data)
        {
            // setData reverse path. The body array is read into managed memory and, after the
            // setter, written back in full.
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] data = (byte[])JNIEnv.GetArray(native_data, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetData(data);
            if (data != null)
                JNIEnv.CopyArray(data, native_data);
        }

        [Register("setData", "([B)V", "GetSetData_arrayBHandler")]
        public virtual unsafe void SetData(byte[] data)
        {
            // The whole body is copied into a new Java array for the call and copied back
            // afterwards, so cost grows with data length.
            IntPtr native_data = JNIEnv.NewArray(data);
            try
            {
                const string __id = "setData.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_data);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                if (data != null)
                {
                    // Copies the body back from Java, then frees the local reference so repeated
                    // calls do not pile up local references.
                    JNIEnv.CopyArray(native_data, data);
                    JNIEnv.DeleteLocalRef(native_data);
                    GC.KeepAlive(data);
                }
            }
        }

        private static Delegate GetSetFilename_arrayBHandler()
        {
            if (cb_setFilename_arrayB == null)
                cb_setFilename_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetFilename_arrayB);
            return cb_setFilename_arrayB;
        }

        private static void n_SetFilename_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_fileName)
        {
            // setFilename reverse path; the parameter is fileName, but the Java method is
            // setFilename.
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] fileName = (byte[])JNIEnv.GetArray(native_fileName, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetFilename(fileName);
            if (fileName != null)
                JNIEnv.CopyArray(fileName, native_fileName);
        }

        [Register("setFilename", "([B)V", "GetSetFilename_arrayBHandler")]
        public virtual unsafe void SetFilename(byte[] fileName)
        {
            // File-name bytes go to Java in a new local array.
            IntPtr native_fileName = JNIEnv.NewArray(fileName);
            try
            {
                const string __id = "setFilename.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_fileName);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                if (fileName != null)
                {
                    // Same copy, release and keep-alive sequence as the other setters.
                    JNIEnv.CopyArray(native_fileName, fileName);
                    JNIEnv.DeleteLocalRef(native_fileName);
                    GC.KeepAlive(fileName);
                }
            }
        }

        private static Delegate GetSetName_arrayBHandler()
        {
            if (cb_setName_arrayB == null)
                cb_setName_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetName_arrayB);
            return cb_setName_arrayB;
        }

        private static void n_SetName_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_name)
        {
            // setName reverse path, the last of the byte[] setters.
            PduPart __this = global::Java.Lang.Object.GetObject<PduPart>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] name = (byte[])JNIEnv.GetArray(native_name, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetName(name);
            if (name != null)
                JNIEnv.CopyArray(name, native_name);
        }

        [Register("setName", "([B)V", "GetSetName_arrayBHandler")]
        public virtual unsafe void SetName(byte[] name)
        {
            // Name bytes go to Java in a new local array, released in finally when the argument is
            // non-null.
            IntPtr native_name = JNIEnv.NewArray(name);
            try
            {
                const string __id = "setName.([B)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args[0] = new JniArgumentValue(native_name);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                if (name != null)
                {
                    // Copies any change back into the caller's name array before releasing the
                    // Java array.
                    JNIEnv.CopyArray(native_name, name);
                    JNIEnv.DeleteLocalRef(native_name);
                    GC.KeepAlive(name);
                }
            }
        }

        /// <summary>
        /// Member table for the Java class com/google/mms/pdu/PduPart, keyed to this managed type.
        /// Every property, method and callback above resolves its Java class and method IDs through
        /// it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/google/mms/pdu/PduPart", typeof(PduPart));
    }
}
