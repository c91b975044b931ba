using Android.OS;

using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Messages;

/// <summary>
/// Keys written in ToBundle must match those read in FromBundle.
/// </summary>
public class Message : BundleableEntity
{
    internal long Id { get; set; }
    internal string? ReceivedFrom { get; set; }
    internal long ReceivedOn { get; set; }
    internal string Content { get; set; } = null!;
    internal int AttachmentsCount { get; set; }
    internal MessageStatus Status { get; set; }

    internal override void FromBundle(Bundle bundle)
    {
        Id = bundle.GetLong("Id");
        // A missing key yields null despite the null-forgiving operator.
        ReceivedFrom = bundle.GetString("ReceivedFrom")!;
        ReceivedOn = bundle.GetLong("ReceivedOn");
        Content = bundle.GetString("Content")!;
        AttachmentsCount = bundle.GetInt("AttachmentsCount");
        // Status is stored as its integer value, so renumbering MessageStatus changes how saved
        // bundles read back.
        Status = (MessageStatus)bundle.GetInt("Status");
    }

    internal override Bundle ToBundle()
    {
        Bundle bundle = new Bundle();
        bundle.PutLong("Id", Id);
        bundle.PutString("ReceivedFrom", ReceivedFrom);
        bundle.PutLong("ReceivedOn", ReceivedOn);
        bundle.PutString("Content", Content);
        bundle.PutInt("AttachmentsCount", AttachmentsCount);
        bundle.PutInt("Status", (int)Status);
        return bundle;
    }
}
