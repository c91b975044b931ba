// Stand-in for Mono.Android's JNIEnv: a handle table over the Java-side objects of the replacement Java libraries.
using System.Collections;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
	public static class JNIEnv
	{
		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, object> values = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr> (ReferenceEqualityComparer.Instance);
		static readonly Dictionary<IntPtr, WeakReference<IJavaObject>> peers = new Dictionary<IntPtr, WeakReference<IJavaObject>> ();
		static long next = 0x1000;

		/// <summary>The handle of a Java-side value (the same handle for the same object); zero for null.</summary>
		public static IntPtr ToHandle (object? value)
		{
			if (value == null)
				return IntPtr.Zero;
			lock (gate) {
				if (handles.TryGetValue (value, out var handle))
					return handle;
				handle = new IntPtr (next += 8);
				handles [value] = handle;
				values [handle] = value;
				return handle;
			}
		}

		/// <summary>The Java-side value a handle stands for; null for zero.</summary>
		public static object? FromHandle (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (gate) {
				if (values.TryGetValue (handle, out var value))
					return value;
			}
			throw new ArgumentException ($"Unknown JNI handle 0x{handle.ToInt64 ():x}.", nameof (handle));
		}

		internal static void RegisterPeer (IntPtr handle, IJavaObject peer)
		{
			lock (gate)
				peers [handle] = new WeakReference<IJavaObject> (peer);
		}

		internal static IJavaObject? FindPeer (IntPtr handle)
		{
			lock (gate)
				return peers.TryGetValue (handle, out var weak) && weak.TryGetTarget (out var peer) ? peer : null;
		}

		public static IntPtr NewString (string? text) => ToHandle (text == null ? null : new string (text.AsSpan ()));

		/// <summary>
		/// The transfer argument is ignored and the handle stays usable. Mono.Android deletes the
		/// reference when ownership is transferred.
		/// </summary>
		public static string? GetString (IntPtr value, JniHandleOwnership transfer) => (string?) FromHandle (value);

		public static IntPtr NewArray (byte[]? array) => ToHandle (array?.Clone ());

		public static IntPtr NewArray (string[]? array) => ToHandle (array?.Clone ());

		public static IntPtr NewArray<T> (T[]? array)
		{
			if (array == null)
				return IntPtr.Zero;
			if (typeof (T).IsPrimitive || typeof (T) == typeof (string))
				return ToHandle (array.Clone ());
			return ToHandle (array.Select (e => FromHandle (ToLocalJniHandle ((IJavaObject?) e))).ToArray ());
		}

		/// <summary>A managed copy of a Java array; elements of bound types come back as their managed peers.</summary>
		public static Array? GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			// Here too the transfer argument is ignored.
			var value = (Array?) FromHandle (array_ptr);
			if (value == null)
				return null;
			var result = Array.CreateInstance (element_type, value.Length);
			for (int i = 0; i < value.Length; i++)
				result.SetValue (ToManaged (value.GetValue (i), element_type), i);
			return result;
		}

		public static void CopyArray (IntPtr src, byte[] dest) => CopyArray<byte> (src, dest);

		public static void CopyArray (byte[] src, IntPtr dest) => CopyArray<byte> (src, dest);

		public static void CopyArray<T> (IntPtr src, T[] dest)
		{
			var source = GetArray (src, JniHandleOwnership.DoNotTransfer, typeof (T));
			if (source != null && dest != null)
				Array.Copy (source, dest, Math.Min (source.Length, dest.Length));
		}

		public static void CopyArray<T> (T[] src, IntPtr dest)
		{
			var target = (Array?) FromHandle (dest);
			if (target == null || src == null)
				return;
			for (int i = 0; i < Math.Min (src.Length, target.Length); i++)
				target.SetValue (src [i] is IJavaObject peer ? FromHandle (peer.Handle) : src [i], i);
		}

		/// <summary>Local references live as long as the table; nothing is freed.</summary>
		public static void DeleteLocalRef (IntPtr handle) { }

		public static IntPtr ToLocalJniHandle (IJavaObject? value) => value == null ? IntPtr.Zero : value.Handle;

		internal static object? ToManaged (object? value, Type type)
		{
			if (value == null || type.IsInstanceOfType (value) && !(value is Array) || type == typeof (object) && !(value is Array))
				return value;
			if (typeof (IJavaObject).IsAssignableFrom (type))
				return Java.Lang.Object.GetObject (ToHandle (value), JniHandleOwnership.DoNotTransfer, type);
			if (value is Array array && type.IsArray)
				return GetArray (ToHandle (array), JniHandleOwnership.DoNotTransfer, type.GetElementType ()!);
			return value;
		}
	}

	public static class JavaList<T>
	{
		public static IList<T>? FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var value = (IEnumerable?) JNIEnv.FromHandle (handle);
			return value?.Cast<object?> ().Select (e => (T) JNIEnv.ToManaged (e, typeof (T))!).ToList ();
		}
	}

	public static class JavaDictionary<K, V>
	{
		/// <summary>A Java-side map of the dictionary's entries, keys and values as Java-side values.</summary>
		public static IntPtr ToLocalJniHandle (IDictionary<K, V>? dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			var map = new Dictionary<object, object?> ();
			foreach (var entry in dictionary)
				map [ToJava (entry.Key!)!] = ToJava (entry.Value);
			return JNIEnv.ToHandle (map);
		}

		static object? ToJava (object? value) => value is IJavaObject peer ? JNIEnv.FromHandle (peer.Handle) : value;
	}
}
