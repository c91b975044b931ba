// Stand-in for Java.Interop's JNI value types: argument values, object references and the peer interface.
using System.Runtime.InteropServices;

namespace Java.Interop
{
	[StructLayout (LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		[FieldOffset (0)] bool z;
		[FieldOffset (0)] sbyte b;
		[FieldOffset (0)] char c;
		[FieldOffset (0)] short s;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] long j;
		[FieldOffset (0)] float f;
		[FieldOffset (0)] double d;
		[FieldOffset (0)] IntPtr l;

		public JniArgumentValue (bool value) : this () { z = value; }
		public JniArgumentValue (sbyte value) : this () { b = value; }
		public JniArgumentValue (char value) : this () { c = value; }
		public JniArgumentValue (short value) : this () { s = value; }
		public JniArgumentValue (int value) : this () { i = value; }
		public JniArgumentValue (long value) : this () { j = value; }
		public JniArgumentValue (float value) : this () { f = value; }
		public JniArgumentValue (double value) : this () { d = value; }
		public JniArgumentValue (IntPtr value) : this () { l = value; }
		public JniArgumentValue (JniObjectReference value) : this () { l = value.Handle; }

		/// <summary>The value as the JNI type code of a signature says (Z, B, C, S, I, J, F, D, or L/[ for a reference).</summary>
		internal object? ToValue (char type) => type switch {
			'Z' => z,
			'B' => b,
			'C' => c,
			'S' => s,
			'I' => i,
			'J' => j,
			'F' => f,
			'D' => d,
			_ => global::Android.Runtime.JNIEnv.FromHandle (l),
		};
	}

	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle) { Handle = handle; }
		public IntPtr Handle { get; }
		public bool IsValid => Handle != IntPtr.Zero;
	}

	public interface IJavaPeerable : global::Android.Runtime.IJavaObject
	{
		JniPeerMembers JniPeerMembers { get; }
	}
}
