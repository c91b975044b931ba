/*
 * One recipient of a simulated message, with an optional contact id, a name and a resource string,
 * round-tripped through a Bundle. ContactId uses the nullable Bundle helpers from the contacts
 * namespace so the id can stay null.
 */
using Android.OS;

using Taltedex.Android.Core.Contacts;

namespace Taltedex.Android.Core.Simulation
{
    internal class SimulationMessageRecipient : BundleableEntity
    {
        const string ContactIdKey = "ContactId";
        const string ContactNameKey = "ContactName";
        const string ContactResourceKey = "ContactResource";

        /// <summary>
        /// Nullable: a recipient need not be tied to a stored contact.
        /// </summary>
        internal long? ContactId { get; set; }
        internal string ContactName { get; set; }
        internal string ContactResource { get; set; }

        internal override void FromBundle(Bundle bundle)
        {
            ContactId = bundle.GetNullableLong(ContactIdKey);
            ContactName = bundle.GetString(ContactNameKey)!;
            ContactResource = bundle.GetString(ContactResourceKey)!;
        }

        internal override Bundle ToBundle()
        {
            var bundle = new Bundle();
            bundle.PutNullableLong(ContactIdKey, ContactId);
            bundle.PutString(ContactNameKey, ContactName);
            bundle.PutString(ContactResourceKey, ContactResource);
            return bundle;
        }
    }
}
