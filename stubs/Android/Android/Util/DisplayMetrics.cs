// Stand-in for Android.Util.DisplayMetrics: the screen's density, that of a baseline (160 dpi) screen.
namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>Pixels per density-independent pixel.</summary>
		public float Density = 1f;

		/// <summary>Pixels per scaled pixel (font size), at the default font scale.</summary>
		public float ScaledDensity = 1f;
	}
}
