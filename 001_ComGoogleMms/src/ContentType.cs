/*
 * Exposes a Java MIME-type catalog to managed code. It holds string constants for audio, image,
 * video, text, DRM, SMIL, XHTML and WAP multipart types, plus static queries that run on the Java
 * side. The four list properties and the ten Is predicates follow one path: look up a static Java
 * method in the shared _members table by a name-and-signature id, turn any string argument into a
 * JNI local reference, invoke the method, and convert the result back. No instance state is kept;
 * the only shared state is the static _members table that these properties and predicates read.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Google.Mms {
	[global::Android.Runtime.Register ("com/google/mms/ContentType", DoNotGenerateAcw=true)]
	public class ContentType : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='APP_DRM_CONTENT']"
		[Register ("APP_DRM_CONTENT")]
		public const string AppDrmContent = (string) "application/vnd.oma.drm.content";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='APP_DRM_MESSAGE']"
		[Register ("APP_DRM_MESSAGE")]
		public const string AppDrmMessage = (string) "application/vnd.oma.drm.message";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='APP_SMIL']"
		[Register ("APP_SMIL")]
		public const string AppSmil = (string) "application/smil";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='APP_WAP_XHTML']"
		[Register ("APP_WAP_XHTML")]
		public const string AppWapXhtml = (string) "application/vnd.wap.xhtml+xml";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='APP_XHTML']"
		[Register ("APP_XHTML")]
		public const string AppXhtml = (string) "application/xhtml+xml";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_3GPP']"
		[Register ("AUDIO_3GPP")]
		public const string Audio3gpp = (string) "audio/3gpp";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_AAC']"
		[Register ("AUDIO_AAC")]
		public const string AudioAac = (string) "audio/aac";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_AAC_MP4']"
		[Register ("AUDIO_AAC_MP4")]
		public const string AudioAacMp4 = (string) "audio/aac_mp4";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_AMR']"
		[Register ("AUDIO_AMR")]
		public const string AudioAmr = (string) "audio/amr";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_EVRC']"
		[Register ("AUDIO_EVRC")]
		public const string AudioEvrc = (string) "audio/evrc";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_IMELODY']"
		[Register ("AUDIO_IMELODY")]
		public const string AudioImelody = (string) "audio/imelody";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_MID']"
		[Register ("AUDIO_MID")]
		public const string AudioMid = (string) "audio/mid";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_MIDI']"
		[Register ("AUDIO_MIDI")]
		public const string AudioMidi = (string) "audio/midi";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_MP3']"
		[Register ("AUDIO_MP3")]
		public const string AudioMp3 = (string) "audio/mp3";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_MP4']"
		[Register ("AUDIO_MP4")]
		public const string AudioMp4 = (string) "audio/mp4";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_MPEG']"
		[Register ("AUDIO_MPEG")]
		public const string AudioMpeg = (string) "audio/mpeg";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_MPEG3']"
		[Register ("AUDIO_MPEG3")]
		public const string AudioMpeg3 = (string) "audio/mpeg3";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_MPG']"
		[Register ("AUDIO_MPG")]
		public const string AudioMpg = (string) "audio/mpg";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_OGG']"
		[Register ("AUDIO_OGG")]
		public const string AudioOgg = (string) "application/ogg";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_QCELP']"
		[Register ("AUDIO_QCELP")]
		public const string AudioQcelp = (string) "audio/qcelp";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_UNSPECIFIED']"
		[Register ("AUDIO_UNSPECIFIED")]
		public const string AudioUnspecified = (string) "audio/*";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_X_MID']"
		[Register ("AUDIO_X_MID")]
		public const string AudioXMid = (string) "audio/x-mid";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_X_MIDI']"
		[Register ("AUDIO_X_MIDI")]
		public const string AudioXMidi = (string) "audio/x-midi";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_X_MP3']"
		[Register ("AUDIO_X_MP3")]
		public const string AudioXMp3 = (string) "audio/x-mp3";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_X_MPEG']"
		[Register ("AUDIO_X_MPEG")]
		public const string AudioXMpeg = (string) "audio/x-mpeg";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_X_MPEG3']"
		[Register ("AUDIO_X_MPEG3")]
		public const string AudioXMpeg3 = (string) "audio/x-mpeg3";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_X_MPG']"
		[Register ("AUDIO_X_MPG")]
		public const string AudioXMpg = (string) "audio/x-mpg";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='AUDIO_X_WAV']"
		[Register ("AUDIO_X_WAV")]
		public const string AudioXWav = (string) "audio/x-wav";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='IMAGE_GIF']"
		[Register ("IMAGE_GIF")]
		public const string ImageGif = (string) "image/gif";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='IMAGE_JPEG']"
		[Register ("IMAGE_JPEG")]
		public const string ImageJpeg = (string) "image/jpeg";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='IMAGE_JPG']"
		[Register ("IMAGE_JPG")]
		public const string ImageJpg = (string) "image/jpg";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='IMAGE_PNG']"
		[Register ("IMAGE_PNG")]
		public const string ImagePng = (string) "image/png";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='IMAGE_UNSPECIFIED']"
		[Register ("IMAGE_UNSPECIFIED")]
		public const string ImageUnspecified = (string) "image/*";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='IMAGE_WBMP']"
		[Register ("IMAGE_WBMP")]
		public const string ImageWbmp = (string) "image/vnd.wap.wbmp";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='IMAGE_X_MS_BMP']"
		[Register ("IMAGE_X_MS_BMP")]
		public const string ImageXMsBmp = (string) "image/x-ms-bmp";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='MMS_GENERIC']"
		[Register ("MMS_GENERIC")]
		public const string MmsGeneric = (string) "application/vnd.wap.mms-generic";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='MMS_MESSAGE']"
		[Register ("MMS_MESSAGE")]
		public const string MmsMessage = (string) "application/vnd.wap.mms-message";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='MULTIPART_ALTERNATIVE']"
		[Register ("MULTIPART_ALTERNATIVE")]
		public const string MultipartAlternative = (string) "application/vnd.wap.multipart.alternative";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='MULTIPART_MIXED']"
		[Register ("MULTIPART_MIXED")]
		public const string MultipartMixed = (string) "application/vnd.wap.multipart.mixed";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='MULTIPART_RELATED']"
		[Register ("MULTIPART_RELATED")]
		public const string MultipartRelated = (string) "application/vnd.wap.multipart.related";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='MULTIPART_SIGNED']"
		[Register ("MULTIPART_SIGNED")]
		public const string MultipartSigned = (string) "multipart/signed";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='TEXT_HTML']"
		[Register ("TEXT_HTML")]
		public const string TextHtml = (string) "text/html";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='TEXT_PLAIN']"
		[Register ("TEXT_PLAIN")]
		public const string TextPlain = (string) "text/plain";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='TEXT_VCALENDAR']"
		[Register ("TEXT_VCALENDAR")]
		public const string TextVcalendar = (string) "text/x-vCalendar";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='TEXT_VCARD']"
		[Register ("TEXT_VCARD")]
		public const string TextVcard = (string) "text/x-vCard";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='VIDEO_3G2']"
		[Register ("VIDEO_3G2")]
		public const string Video3g2 = (string) "video/3gpp2";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='VIDEO_3GPP']"
		[Register ("VIDEO_3GPP")]
		public const string Video3gpp = (string) "video/3gpp";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='VIDEO_H263']"
		[Register ("VIDEO_H263")]
		public const string VideoH263 = (string) "video/h263";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='VIDEO_MP4']"
		[Register ("VIDEO_MP4")]
		public const string VideoMp4 = (string) "video/mp4";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/field[@name='VIDEO_UNSPECIFIED']"
		[Register ("VIDEO_UNSPECIFIED")]
		public const string VideoUnspecified = (string) "video/*";

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared _members table. It is declared
		/// new to hide the base type's member of the same name, so code here gets ContentType's
		/// class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Per-type JNI lookup table, created once when the type initializes. It pairs the Java
		/// class name with the managed type and caches method lookups, and every id string below is
		/// resolved through it. Returning it from JniPeerMembers makes the base-class machinery use
		/// this table too.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mms/ContentType", typeof (ContentType));
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
		/// managed type this binding was built for. The runtime uses them to tell an instance of
		/// exactly this type from one of a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object rather than creating one; transfer says whether the
		/// wrapper takes over the given reference. No public constructor is declared, so the class
		/// is used through its constants and static members.
		/// </summary>
		protected ContentType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each read makes a fresh call to the static Java method getAudioTypes and wraps the
		/// returned java.util.ArrayList as an IList&lt;string&gt;. Nothing is cached, so a caller
		/// that reads it in a loop pays one JNI round trip per read. The declared return type is
		/// nullable.
		/// </summary>
		public static unsafe global::System.Collections.Generic.IList<string>? AudioTypes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='getAudioTypes' and count(parameter)=0]"
			[Register ("getAudioTypes", "()Ljava/util/ArrayList;", "GetGetAudioTypesHandler")]
			get {
				// The id is the Java method name, a dot, then its JNI signature: no parameters,
				// returning java.util.ArrayList. It must match the Java method exactly, and a
				// mismatch shows up only when the lookup runs, not at build time.
				const string __id = "getAudioTypes.()Ljava/util/ArrayList;";
		
				// Static call on the class itself, with null as the argument pointer because the
				// method takes no parameters.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands the local reference returned by the call to the list
				// wrapper, so this getter must not release that reference itself.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same route as AudioTypes but against getImageTypes, again with one JNI call per read.
		/// </summary>
		public static unsafe global::System.Collections.Generic.IList<string>? ImageTypes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='getImageTypes' and count(parameter)=0]"
			[Register ("getImageTypes", "()Ljava/util/ArrayList;", "GetGetImageTypesHandler")]
			get {
				const string __id = "getImageTypes.()Ljava/util/ArrayList;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Calls getSupportedTypes on every read. The id below must carry the same name and
		/// signature as the Register attribute above it, or the managed and Java sides will refer
		/// to different methods.
		/// </summary>
		public static unsafe global::System.Collections.Generic.IList<string>? SupportedTypes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='getSupportedTypes' and count(parameter)=0]"
			[Register ("getSupportedTypes", "()Ljava/util/ArrayList;", "GetGetSupportedTypesHandler")]
			get {
				const string __id = "getSupportedTypes.()Ljava/util/ArrayList;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads getVideoTypes from Java and wraps the ArrayList it returns, following the same
		/// steps as the other three list properties.
		/// </summary>
		public static unsafe global::System.Collections.Generic.IList<string>? VideoTypes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='getVideoTypes' and count(parameter)=0]"
			[Register ("getVideoTypes", "()Ljava/util/ArrayList;", "GetGetVideoTypesHandler")]
			get {
				const string __id = "getVideoTypes.()Ljava/util/ArrayList;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isAudioType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isAudioType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsAudioType (string? contentType)
		{
			// Id for the static Java method isAudioType, which takes one java.lang.String and
			// returns a boolean (Z). For example, IsAudioType("audio/amr") turns the managed
			// string into a Java string, puts its handle in a one-slot argument array, calls
			// isAudioType and returns whatever boolean Java gives back.
			const string __id = "isAudioType.(Ljava/lang/String;)Z";
			// Creates a Java string as a JNI local reference; the try/finally below exists so that
			// this reference is always released.
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				// The argument array lives on the stack for this call only, which is why the
				// method is unsafe. Its length must equal the parameter count in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				// The JNI boolean comes back as a C# bool with no further checks. A Java exception
				// thrown by the call surfaces as a managed exception, and the finally block still
				// runs.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// Releases the local string reference whether the call returned or threw. JNI
				// local references are limited, so skipping this in a long loop of calls could use
				// them up.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isDrmType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isDrmType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsDrmType (string? contentType)
		{
			// Targets isDrmType. Apart from this id, the body repeats IsAudioType's marshal, call
			// and release sequence, so the id and the Register attribute must change together.
			const string __id = "isDrmType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isImageType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isImageType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsImageType (string? contentType)
		{
			// Targets isImageType with the same one-string signature; the returned bool comes
			// straight from Java.
			const string __id = "isImageType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isSupportedAudioType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isSupportedAudioType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsSupportedAudioType (string? contentType)
		{
			// Targets isSupportedAudioType, a separate Java method from isAudioType. This wrapper
			// does no checking of its own, so any difference between the two is decided entirely
			// on the Java side.
			const string __id = "isSupportedAudioType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isSupportedImageType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isSupportedImageType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsSupportedImageType (string? contentType)
		{
			// Targets isSupportedImageType. The string handle from NewString is the only resource
			// acquired, and the finally releases it.
			const string __id = "isSupportedImageType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isSupportedType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isSupportedType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsSupportedType (string? contentType)
		{
			// Targets isSupportedType. Like the other predicates it passes the string through
			// unchanged, so any trimming or case folding has to happen before the call.
			const string __id = "isSupportedType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isSupportedVideoType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isSupportedVideoType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsSupportedVideoType (string? contentType)
		{
			// Targets isSupportedVideoType through the same one-argument boolean path.
			const string __id = "isSupportedVideoType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isTextType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isTextType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsTextType (string? contentType)
		{
			// Targets isTextType. No argument check is made here, so a null contentType also goes
			// to NewString and on to Java.
			const string __id = "isTextType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isUnspecified' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isUnspecified", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsUnspecified (string? contentType)
		{
			// Targets isUnspecified. Wildcard constants such as AudioUnspecified can be passed in,
			// and the answer for them is decided in Java.
			const string __id = "isUnspecified.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms']/class[@name='ContentType']/method[@name='isVideoType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isVideoType", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsVideoType (string? contentType)
		{
			// Targets isVideoType, the last of the ten predicates that share this pattern; the
			// stack slot, local reference and release order are the same as in IsAudioType.
			const string __id = "isVideoType.(Ljava/lang/String;)Z";
			var native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_contentType);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
			}
		}
	}
}
