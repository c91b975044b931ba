// Stand-in for Android.Content.Res.TypedArray: theme attribute values looked up for a view; the stand-in has no theme, so each lookup gives its default.
using Android.Runtime;

namespace Android.Content.Res
{
	[Register ("android/content/res/TypedArray", DoNotGenerateAcw = true)]
	public class TypedArray : Java.Lang.Object
	{
		internal TypedArray (int [] attrs) { Attributes = attrs; }

		/// <summary>The attribute ids asked for.</summary>
		public int [] Attributes { get; }

		public int GetResourceId (int index, int defValue) => defValue;

		public void Recycle () { }
	}
}
