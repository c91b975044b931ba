// Stand-in for Mono.Android's Java.Lang exception and value types named by the bindings.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public interface ICloneable : IJavaObject { }

	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public class Throwable : System.Exception, IJavaPeerable
	{
		public Throwable () { }
		public Throwable (string? message) : base (message) { }
		public Throwable (string? message, System.Exception? cause) : base (message, cause) { }
		public Throwable (IntPtr handle, JniHandleOwnership transfer) { SetHandle (handle, transfer); }

		public IntPtr Handle { get; private set; }
		public virtual JniPeerMembers JniPeerMembers => null!;
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;
		protected virtual Type ThresholdType => GetType ();

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = value;
			if (value != IntPtr.Zero)
				JNIEnv.RegisterPeer (value, this);
		}

		/// <summary>
		/// Frees nothing, unlike Mono.Android, which releases the peer's JNI handle.
		/// </summary>
		public void Dispose () { }
	}

	[Register ("java/lang/Exception", DoNotGenerateAcw = true)]
	public class Exception : Throwable
	{
		public Exception () { }
		public Exception (string? message) : base (message) { }
		public Exception (string? message, System.Exception? cause) : base (message, cause) { }
		public Exception (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Object
	{
		public Integer (int value) : base (JNIEnv.ToHandle (value), JniHandleOwnership.DoNotTransfer) { }
		internal Integer (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public int IntValue () => (int) JNIEnv.FromHandle (Handle)!;
	}
}
