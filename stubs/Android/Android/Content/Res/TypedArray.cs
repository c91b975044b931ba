// Stand-in for Android.Content.Res.TypedArray: the resources the app's theme gives the attributes asked for.
namespace Android.Content.Res
{
	public class TypedArray : Java.Lang.Object
	{
		readonly int [] resourceIds;

		internal TypedArray (int [] resourceIds)
		{
			this.resourceIds = resourceIds;
		}

		/// <summary>The resource the theme gives the attribute at the index; the default when it gives none.</summary>
		public int GetResourceId (int index, int defValue) => resourceIds [index] != 0 ? resourceIds [index] : defValue;
	}
}
