// Stand-in for AndroidX.Lifecycle.LiveData, IObserver and ILifecycleOwner: a value whose observers hear every change at once; nothing is posted to another thread.
using Android.Runtime;

namespace AndroidX.Lifecycle
{
	public interface ILifecycleOwner : IJavaObject
	{
	}

	public interface IObserver : IJavaObject
	{
		void OnChanged (Java.Lang.Object? value);
	}

	public abstract class LiveData : Java.Lang.Object
	{
		readonly List<(ILifecycleOwner Owner, IObserver Observer)> observers = new List<(ILifecycleOwner, IObserver)> ();
		Java.Lang.Object? value;
		bool hasValue;

		public virtual bool HasObservers {
			get { lock (observers) return observers.Count != 0; }
		}

		/// <summary>Adds the observer, which hears the current value at once if there is one, then every change.</summary>
		public virtual void Observe (ILifecycleOwner owner, IObserver observer)
		{
			lock (observers)
				observers.Add ((owner, observer));
			if (hasValue)
				observer.OnChanged (value);
		}

		public virtual void RemoveObservers (ILifecycleOwner owner)
		{
			lock (observers)
				observers.RemoveAll (o => o.Owner == owner);
		}

		protected virtual void SetValue (Java.Lang.Object? newValue)
		{
			value = newValue;
			hasValue = true;
			IObserver [] current;
			lock (observers)
				current = observers.Select (o => o.Observer).ToArray ();
			foreach (var observer in current)
				observer.OnChanged (newValue);
		}
	}
}
