/*
 * Carries a contact between three forms: the UI entity with id, name and resource, an Android
 * Bundle keyed by property names, and the storage contact, which holds only the id and resource.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Contacts
{
    public class Contact : BundleableEntity
    {
        internal long? Id { get; set; }
        internal string? Name { get; set; }
        internal string? Resource { get; set; }

        public Contact() { }

        /// <summary>
        /// Keys are the property names, matching the reads in FromBundle.
        /// </summary>
        internal override Bundle ToBundle()
        {
            Bundle bundle = new Bundle();
            bundle.PutNullableLong(nameof(Id), Id);
            bundle.PutString(nameof(Name), Name);
            bundle.PutString(nameof(Resource), Resource);
            return bundle;
        }

        internal override void FromBundle(Bundle bundle)
        {
            Id = bundle.GetNullableLong(nameof(Id));
            Name = bundle.GetString(nameof(Name));
            Resource = bundle.GetString(nameof(Resource));
        }

        /// <summary>
        /// Name is not carried into storage, and FromStorage likewise leaves Name as it was.
        /// </summary>
        internal Storage.Contact ToStorage()
        {
            return new Storage.Contact() { ContactId = Id, Resource = Resource };
        }

        internal void FromStorage(Storage.Contact contact)
        {
            Id = contact.ContactId;
            Resource = contact.Resource;
        }
    }
}
