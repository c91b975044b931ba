// Stand-in for Mono.Android's Java.Lang.Object: the managed peer of a Java object, bound to it through the JNI handle table.
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaPeerable, IDisposable
	{
		public Object () { }

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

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

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing) { }

		public static T? GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> GetObject<T> (handle, transfer);

		public static T? GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> (T?) GetObject (handle, transfer, typeof (T));

		static readonly Dictionary<string, Type?> registered = new Dictionary<string, Type?> ();

		/// <summary>
		/// The managed peer of a Java object: the one already bound to the handle, else a new one of
		/// the most derived bound type whose Java class the Java-side object has.
		/// </summary>
		internal static IJavaObject? GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			if (JNIEnv.FindPeer (handle) is IJavaObject peer && type.IsInstanceOfType (peer))
				return peer;
			var value = JNIEnv.FromHandle (handle);
			var peerType = type;
			for (var javaType = value?.GetType (); javaType != null; javaType = javaType.BaseType) {
				var name = javaType.GetCustomAttribute<JavaClassAttribute> ()?.Name;
				if (name != null && FindRegisteredType (name) is Type bound && type.IsAssignableFrom (bound)) {
					peerType = bound;
					break;
				}
			}
			if (peerType.IsInterface || peerType.IsAbstract)
				peerType = typeof (Object);
			return (IJavaObject) Activator.CreateInstance (peerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { handle, transfer }, null)!;
		}

		static Type? FindRegisteredType (string javaName)
		{
			lock (registered) {
				if (registered.TryGetValue (javaName, out var found) && found != null)
					return found;
				// The bindings loaded beside this stand-in: a test may run the device in a load context of its own.
				found = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext (typeof (Object).Assembly)!.Assemblies
					.SelectMany (a => { try { return a.GetTypes (); } catch (ReflectionTypeLoadException e) { return e.Types.OfType<Type> ().ToArray (); } })
					.FirstOrDefault (t => t.IsClass && t.GetCustomAttribute<RegisterAttribute> (false)?.Name == javaName);
				registered [javaName] = found;
				return found;
			}
		}
	}
}
