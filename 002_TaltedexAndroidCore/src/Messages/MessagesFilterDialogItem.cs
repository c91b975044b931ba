/*
 * One entry in the filter dialog. A null ConfigurationId stands for no filter. It converts to and
 * from a Bundle so the dialog's list survives recreation.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Messages;

internal class MessagesFilterDialogItem : BundleableEntity
{
    internal long? ConfigurationId { get; set; }
    internal string ConfigurationName { get; set; }

    internal override void FromBundle(Bundle bundle)
    {
        // Keys must match those in ToBundle; the nullable helpers keep a null id as null instead
        // of a number.
        ConfigurationId = Miscellaneous.GetNullableLong(bundle, "ConfigurationId");
        ConfigurationName = bundle.GetString("ConfigurationName");
    }

    internal override Bundle ToBundle()
    {
        var bundle = new Bundle();
        Miscellaneous.PutNullableLong(bundle, "ConfigurationId", ConfigurationId);
        bundle.PutString("ConfigurationName", ConfigurationName);
        return bundle;
    }
}
