// Stand-in for Android.Util.TypedValue and ComplexUnitType: converting dimensions by the screen's density.
using Android.Runtime;

namespace Android.Util
{
	[Register ("android/util/TypedValue", DoNotGenerateAcw = true)]
	public class TypedValue : Java.Lang.Object
	{
		/// <summary>
		/// Sp, pt, in and mm throw here, while Android converts them.
		/// </summary>
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics? metrics) => unit switch {
			ComplexUnitType.Px => value,
			ComplexUnitType.Dip => value * (metrics?.Density ?? 1f),
			_ => throw new ArgumentOutOfRangeException (nameof (unit), unit, "Only px and dip are converted by the stand-in."),
		};
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
	}
}
