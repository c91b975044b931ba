using System.Text;
using Com.Google.Mms.JavaSide.Pdu;

namespace Taltedex.Tests.Jobs;

public class MmsTests
{
    /// <summary>
    /// Through the configuration screens: MMS from +15550002 forwarded to +15550003; then the quota
    /// dialog's video, which has no fill, so the app gives its own forwards.
    /// </summary>
    static readonly string[] ForwardMmsFromAnn =
    [
        "tap ConfigurationsFragmentAdd", "type EditConfigurationNameFragmentName Fwd", "tap EditConfigurationNameFragmentNext",
        "tap EditConfigurationActionsFragmentMms", "tap EditConfigurationActionsFragmentNext", "tap EditConfigurationIncomingSubscriptionsFragmentNext",
        "tap EditConfigurationScopeFragmentSome", "tap EditConfigurationScopeFragmentNext",
        "tap EditContactsFragmentAdd", "type EditContactDialogResource +15550002", "button positive", "tap EditConfigurationFromContactsFragmentNext",
        "tap EditConfigurationFromGroupsFragmentNext", "tap EditConfigurationContactMatchesFragmentNext",
        "tap EditConfigurationToSenderFragmentNegative", "tap EditConfigurationToSenderFragmentNext",
        "tap EditContactsFragmentAdd", "type EditContactDialogResource +15550003", "button positive", "tap EditConfigurationToContactsFragmentNext",
        "tap EditConfigurationToGroupsFragmentNext", "tap EditConfigurationOutgoingSubscriptionFragmentNext",
        "tap EditConfigurationStaticContentFragmentDynamic", "tap EditConfigurationStaticContentFragmentNext", "tap EditConfigurationDynamicContentFragmentNext",
        "tap EditConfigurationAppendFragmentNext", "tap EditConfigurationBreaksFragmentNext", "tap EditConfigurationSimulationFragmentNext",
        "tap EditConfigurationSaveFragmentDone", "button positive", "button positive", "button positive",
    ];

    /// <summary>
    /// Writes what the carrier has for an MMS from the sender: the m-notification-ind it pushes and
    /// the m-retrieve-conf (a text part and a 300-byte image) it serves; returns the mms command.
    /// </summary>
    static string Mms(PhoneSession phone, string from, string contentLocation, string content = "Look at this")
    {
        // Called before any PDU object is built.
        Com.Google.Mms.JavaLibrary.Register();
        var notification = new NotificationInd();
        notification.SetFrom(new EncodedStringValue(from));
        // Expiry a week ahead keeps the notification valid when the phone handles it.
        notification.SetExpiry(DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeSeconds());
        notification.SetContentLocation(Encoding.ASCII.GetBytes(contentLocation));
        var body = new PduBody();
        var text = new PduPart();
        text.SetContentType(Encoding.ASCII.GetBytes("text/plain"));
        // 106 is the IANA MIBenum for UTF-8, which matches the encoding of the data on the next
        // line.
        text.SetCharset(106);
        text.SetData(Encoding.UTF8.GetBytes(content));
        body.AddPart(text);
        var image = new PduPart();
        image.SetContentType(Encoding.ASCII.GetBytes("image/png"));
        image.SetFilename(Encoding.ASCII.GetBytes("photo.png"));
        // Gives 300 bytes. The cast wraps after 255, so bytes 256 to 299 hold 0 to 43. The later
        // assertions check only the size.
        image.SetData(Enumerable.Range(0, 300).Select(i => (byte)i).ToArray());
        body.AddPart(image);
        var message = new RetrieveConf();
        message.SetFrom(new EncodedStringValue(from));
        message.SetBody(body);
        // A fresh GUID name per call means two MMS in one test never overwrite each other's files
        // in the session's data directory.
        var name = Path.Combine(phone.DataDirectory, Guid.NewGuid().ToString("N"));
        File.WriteAllBytes(name + ".ind", new PduComposer(notification).Make());
        File.WriteAllBytes(name + ".conf", new PduComposer(message).Make());
        // The command names both files: the notification that is pushed, and the retrieve-conf
        // that is served at its content location.
        return $"mms {name}.ind {name}.conf";
    }

    [Fact]
    public void OnlyAnMmsAConfigurationTakesIsDownloadedForwardedWithItsImageAndItsAttachmentOpensFromTheHistory()
    {
        using var phone = new PhoneSession("sim 1 Work +15550001");
        phone.Run(ForwardMmsFromAnn);

        // +15550009 matches no configuration. The worker still succeeds, but nothing is downloaded
        // or sent.
        var stranger = phone.Run(Mms(phone, "+15550009", "http://mmsc.example/m/9"), "work");
        Assert.Contains("work IncomingMmsWorker: succeeded", stranger);
        Assert.DoesNotContain(stranger, line => line.StartsWith("mms"));

        var ann = phone.Run(Mms(phone, "+15550002", "http://mmsc.example/m/1"), "work");
        // The download goes to the content location carried in the notification.
        Assert.Contains("mms download http://mmsc.example/m/1: 200", ann);
        // The device parsed the m-send-req the app composed: its recipient, text and image.
        Assert.Contains("mms to +15550003 via sim 1: Look at this\\n[photo.png image/png, 300 bytes]", ann);
        Assert.Contains("work SendMmsWorker: succeeded", ann);

        var opened = phone.Run("menu Messages", "tap +15550002", "tap photo.png");
        // The attachment opens through the app's own content provider, not from a file path.
        Assert.Contains(opened, line => line.StartsWith("other app: android.intent.action.VIEW content://net.ixledex.taltedex.messageAttachments/"));
        Assert.Contains("viewer: image/png, 300 bytes", opened);
    }

    [Fact]
    public void AFixedMessageSentForAPictureWithNoTextKeepsTheSenderLinesBreak()
    {
        using var phone = new PhoneSession("sim 1 Work +15550001");
        // Rewrites the shared steps. The dynamic message becomes a fixed one, and the dynamic
        // content step is dropped. The sender's number is appended just before the append
        // section's Next.
        phone.Run(ForwardMmsFromAnn.SelectMany(step => step switch
        {
            "tap EditConfigurationStaticContentFragmentDynamic" =>
                ["tap EditConfigurationStaticContentFragmentStatic", "type EditConfigurationStaticContentFragmentMessage New picture"],
            // A fixed message has no text rules: their section is skipped.
            "tap EditConfigurationDynamicContentFragmentNext" => [],
            "tap EditConfigurationAppendFragmentNext" => ["tap EditConfigurationAppendFragmentPhone", step],
            _ => new[] { step },
        }).ToArray());

        // An empty text, so the forwarded MMS holds only the image.
        var sent = phone.Run(Mms(phone, "+15550002", "http://mmsc.example/m/2", ""), "work");

        // The sender line and the fixed message still stay on separate lines, and the image
        // follows them.
        Assert.Contains("mms to +15550003 via sim 1: From +15550002:\\nNew picture\\n[photo.png image/png, 300 bytes]", sent);
    }
}
