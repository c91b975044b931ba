/*
 * Pairs a group with a checked flag and round-trips both through an Android Bundle, nesting the
 * group's own bundle under a key; restoring expects a bundle that ToBundle wrote.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Groups
{
	public class CheckableGroup : BundleableEntity
	{
		internal bool IsChecked { get; set; }
		internal Group Group { get; set; }

		public CheckableGroup()
		{
			Group = new Group();
		}

		internal override Bundle ToBundle()
		{
			var bundle = new Bundle();
			bundle.PutBoolean("IsChecked", IsChecked);
			bundle.PutBundle("Group", Group.ToBundle());
			return bundle;
		}

		internal override void FromBundle(Bundle bundle)
		{
			IsChecked = bundle.GetBoolean("IsChecked");
			Group.FromBundle(bundle.GetBundle("Group")!);
		}
	}
}
