/*
 * Group summary (id, name, contact count) that is written to and read from an Android Bundle using
 * the property names as keys; a missing key reads back as 0 or null.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Groups
{
	class Group : BundleableEntity
	{
		internal long Id { get; set; }
		internal string? Name { get; set; }
		internal int NumContacts { get; set; }

		internal override Bundle ToBundle()
		{
			var bundle = new Bundle();
			bundle.PutLong(nameof(Id), Id);
			bundle.PutString(nameof(Name), Name);
			bundle.PutInt(nameof(NumContacts), NumContacts);
			return bundle;
		}

		internal override void FromBundle(Bundle bundle)
		{
			Id = bundle.GetLong(nameof(Id));
			Name = bundle.GetString(nameof(Name));
			NumContacts = bundle.GetInt(nameof(NumContacts));
		}
	}
}
