// Stand-in for loading the com.google.mms jar: registers its Java-side classes with the JNI stand-in of stubs/Android.
using Java.Interop;

namespace Com.Google.Mms
{
	/// <summary>
	/// The device and the tests call <see cref="Register"/> once at start, before any call of 001's
	/// binding; until then each such call throws NotSupportedException. Calling it again changes nothing.
	/// </summary>
	public static class JavaLibrary
	{
		public static void Register () => JavaRuntime.Register (typeof (JavaLibrary).Assembly);
	}
}
