/*
 * Holds a simulated message's text, attachment flag and recipients, and converts it to and from an
 * Android Bundle. Recipients are stored as an array of nested Bundles under one key, and each one
 * is written and read by SimulationMessageRecipient's own Bundle methods.
 */
global using Taltedex.Android.Core.Recycling;

using Android.OS;

namespace Taltedex.Android.Core.Simulation
{
    public class SimulationMessage : BundleableEntity
    {
        const string ContentKey = "Content";
        const string HasAttachmentKey = "HasAttachment";
        const string RecipientsKey = "Recipients";

        internal string Content { get; set; }
        internal bool HasAttachment { get; set; }
        internal SimulationMessageRecipient[] Recipients { get; set; }

        internal override void FromBundle(Bundle bundle)
        {
            Content = bundle.GetString(ContentKey)!;
            HasAttachment = bundle.GetBoolean(HasAttachmentKey);

            // The recipients array must be present. An empty array gives zero recipients, and each
            // element is cast back to Bundle, matching what ToBundle writes.
            var recipientBundles = bundle.GetParcelableArray(RecipientsKey)!;
            int recipientCount = recipientBundles.Length;
            Recipients = new SimulationMessageRecipient[recipientCount];

            for (int i = 0; i < recipientCount; i++)
            {
                var recipientBundle = (Bundle)recipientBundles[i];
                var recipient = new SimulationMessageRecipient();
                recipient.FromBundle(recipientBundle);

                Recipients[i] = recipient;
            }
        }

        internal override Bundle ToBundle()
        {
            var bundle = new Bundle();
            bundle.PutString(ContentKey, Content);
            bundle.PutBoolean(HasAttachmentKey, HasAttachment);

            int recipientCount = Recipients.Length;
            // A Bundle is parcelable, so each recipient Bundle goes straight into the array. Index
            // order is kept, so Recipients[i] round-trips to the same position.
            var recipientBundles = new IParcelable[recipientCount];

            for (int i = 0; i < recipientCount; i++)
            {
                var recipientBundle = Recipients[i].ToBundle();
                recipientBundles[i] = recipientBundle;
            }

            bundle.PutParcelableArray(RecipientsKey, recipientBundles);
            return bundle;
        }
    }
}
