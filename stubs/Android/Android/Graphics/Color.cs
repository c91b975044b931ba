// Stand-in for Android.Graphics.Color: an ARGB colour value.
namespace Android.Graphics
{
	public readonly struct Color : IEquatable<Color>
	{
		readonly int argb;

		public Color (int argb) { this.argb = argb; }

		public static Color White => new Color (unchecked ((int) 0xFFFFFFFF));

		public static Color Black => new Color (unchecked ((int) 0xFF000000));

		public static Color Red => new Color (unchecked ((int) 0xFFFF0000));

		public int ToArgb () => argb;

		public static explicit operator int (Color color) => color.argb;

		public bool Equals (Color other) => argb == other.argb;

		public override bool Equals (object? obj) => obj is Color other && Equals (other);

		public override int GetHashCode () => argb;

		public override string ToString () => "#" + argb.ToString ("X8");
	}
}
