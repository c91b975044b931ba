/*
 * Holds one recipient's contact details, MMS flag, send time and status, and round-trips them
 * through an Android Bundle. Each value is stored under its own property name, and the status enum
 * travels as an int.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Messages
{
    internal class MessageRecipient : BundleableEntity
    {
        internal long? ContactId { get; set; }
        internal string ContactName { get; set; }
        internal string ContactResource { get; set; }
        internal bool IsMms { get; set; }
        internal long? SentAt { get; set; }
        internal MessageStatus Status { get; set;}
                
        internal override void FromBundle(Bundle bundle)
        {
            // Keys come from nameof, so renaming a property renames its key in both methods at
            // once. The nullable longs go through the Miscellaneous helpers, which pair with
            // PutNullableLong in ToBundle.
            ContactId = Miscellaneous.GetNullableLong(bundle, nameof(ContactId));
            ContactName = bundle.GetString(nameof(ContactName));
            ContactResource = bundle.GetString(nameof(ContactResource));
            IsMms = bundle.GetBoolean(nameof(IsMms));
            SentAt = Miscellaneous.GetNullableLong(bundle, nameof(SentAt));
            Status = (MessageStatus)bundle.GetInt(nameof(Status));
        }

        internal override Bundle ToBundle()
        {
            Bundle bundle = new Bundle();
            Miscellaneous.PutNullableLong(bundle, nameof(ContactId), ContactId);
            bundle.PutString(nameof(ContactName), ContactName);
            bundle.PutString(nameof(ContactResource), ContactResource);
            bundle.PutBoolean(nameof(IsMms), IsMms);
            Miscellaneous.PutNullableLong(bundle, nameof(SentAt), SentAt);
            bundle.PutInt(nameof(Status), (int)Status);
            return bundle;
        }
    }
}
