using Android.OS;

using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Messages;

/// <summary>
/// Keys written in ToBundle must match those read in FromBundle; null values come back as null.
/// </summary>
internal class Attachment : BundleableEntity
{
    internal string? ContentType { get; set; }
    internal string? FileName { get; set; }
    internal string? Location { get; set; }

    internal override void FromBundle(Bundle bundle)
    {
        ContentType = bundle.GetString("ContentType");
        FileName = bundle.GetString("FileName");
        Location = bundle.GetString("Location");
    }

    internal override Bundle ToBundle()
    {
        Bundle bundle = new Bundle();
        bundle.PutString("ContentType", ContentType);
        bundle.PutString("FileName", FileName);
        bundle.PutString("Location", Location);
        return bundle;
    }
}
