// Stand-in for Android.Runtime.JavaList: a Java list handed to managed code as a System.Collections.IList.
using System.Collections;

namespace Android.Runtime
{
	public class JavaList : Java.Lang.Object, IList
	{
		readonly ArrayList items;

		internal JavaList (IEnumerable items) { this.items = new ArrayList (items.Cast<object?> ().ToArray ()); }

		public object? this [int index] { get => items [index]; set => items [index] = value; }
		public int Count => items.Count;
		public bool IsFixedSize => false;
		public bool IsReadOnly => false;
		public bool IsSynchronized => false;
		public object SyncRoot => items.SyncRoot;
		public int Add (object? value) => items.Add (value);
		public void Clear () => items.Clear ();
		public bool Contains (object? value) => items.Contains (value);
		public void CopyTo (Array array, int index) => items.CopyTo (array, index);
		public IEnumerator GetEnumerator () => items.GetEnumerator ();
		public int IndexOf (object? value) => items.IndexOf (value);
		public void Insert (int index, object? value) => items.Insert (index, value);
		public void Remove (object? value) => items.Remove (value);
		public void RemoveAt (int index) => items.RemoveAt (index);
	}
}
