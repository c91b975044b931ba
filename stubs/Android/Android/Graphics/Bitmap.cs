// Stand-in for Android.Graphics.Bitmap and BitmapFactory: compile stand-ins only; decoding and re-encoding images is not done here.
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Bitmap", DoNotGenerateAcw = true)]
	public sealed class Bitmap : Java.Lang.Object
	{
		internal Bitmap () { }

		public bool Compress (CompressFormat format, int quality, System.IO.Stream stream)
			=> throw new NotSupportedException ("Re-encoding an image is not part of the Android stand-in.");

		[Register ("android/graphics/Bitmap$CompressFormat", DoNotGenerateAcw = true)]
		public sealed class CompressFormat : Java.Lang.Object
		{
			CompressFormat (string name) { Name = name; }

			public string Name { get; }

			public static CompressFormat Jpeg { get; } = new CompressFormat ("JPEG");

			public static CompressFormat Png { get; } = new CompressFormat ("PNG");
		}
	}

	[Register ("android/graphics/BitmapFactory", DoNotGenerateAcw = true)]
	public class BitmapFactory : Java.Lang.Object
	{
		public static Bitmap? DecodeByteArray (byte [] data, int offset, int length)
			=> throw new NotSupportedException ("Decoding an image is not part of the Android stand-in.");
	}
}
