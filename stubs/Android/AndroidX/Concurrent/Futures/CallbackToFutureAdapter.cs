// Stand-in for AndroidX.Concurrent.Futures.CallbackToFutureAdapter: a future completed through the Completer handed to a resolver.
using Android.Runtime;
using System.Threading;
using Google.Common.Util.Concurrent;

namespace AndroidX.Concurrent.Futures
{
	public sealed class CallbackToFutureAdapter
	{
		CallbackToFutureAdapter () { }

		public interface IResolver : IJavaObject
		{
			Java.Lang.Object? AttachCompleter (Completer completer);
		}

		public static IListenableFuture GetFuture (IResolver resolver)
		{
			var completer = new Completer ();
			resolver.AttachCompleter (completer);
			return completer.Future;
		}

		/// <summary>A future that already holds its value.</summary>
		internal static IListenableFuture Completed (Java.Lang.Object? value)
		{
			var completer = new Completer ();
			completer.Set (value);
			return completer.Future;
		}

		public sealed class Completer : Java.Lang.Object
		{
			internal SafeFuture Future { get; } = new SafeFuture ();

			internal Completer () { }

			/// <summary>Completes the future; false when it was completed already.</summary>
			public bool Set (Java.Lang.Object? value)
			{
				lock (Future) {
					if (Future.IsDone)
						return false;
					Future.Value = value;
					Future.IsDone = true;
					Monitor.PulseAll (Future);
					return true;
				}
			}
		}

		internal sealed class SafeFuture : Java.Lang.Object, IListenableFuture
		{
			internal Java.Lang.Object? Value { get; set; }
			internal bool IsDone { get; set; }

			/// <summary>Waits until the completer sets the value.</summary>
			public Java.Lang.Object? Get ()
			{
				lock (this) {
					while (!IsDone)
						Monitor.Wait (this);
					return Value;
				}
			}
		}
	}
}
