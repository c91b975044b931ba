/*
 * Holds one configuration's id, name and active flag for display, copying them to and from an
 * Android Bundle under fixed keys and filling them from a stored configuration record.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Configurations;

/// <summary>
/// <see cref="BundleableEntity"/> that stores information about a single rule configuration
/// </summary>
public class Configuration : BundleableEntity
{
	internal long Id { get; set; }
	internal string Name { get; set; }
	internal bool IsActive { get; set; }

	internal override void FromBundle(Bundle bundle)
	{
		// Keys must match those written in ToBundle; a missing key reads back as 0, null or false.
		Id = bundle.GetLong("Id");
		Name = bundle.GetString("Name")!;
		IsActive = bundle.GetBoolean("IsActive");
	}

	internal override Bundle ToBundle()
	{
		Bundle bundle = new Bundle();
		bundle.PutLong("Id", Id);
		bundle.PutString("Name", Name);
		bundle.PutBoolean("IsActive", IsActive);
		return bundle;
	}

	internal void FromStorage(Storage.Configuration configuration)
	{
		// A stored record whose Id is null makes this throw.
		Id = configuration.Id!.Value;
		Name = configuration.Name!;
		IsActive = configuration.IsActive;
	}
}
