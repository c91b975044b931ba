using Com.Google.Mms.Pdu;

namespace Taltedex.Tests;

/// <summary>The MMS PDU rules that can break, through 001's binding as the app calls it.</summary>
public class MmsPduTests
{
    /// <summary>
    /// Runs before each test, ahead of any PDU type being built or parsed.
    /// </summary>
    public MmsPduTests() => Com.Google.Mms.JavaLibrary.Register();

    [Fact]
    public void SendRequestWithUtf8TextAndBinaryPartParsesBack()
    {
        // 300 bytes where (byte)(i * 7) wraps past 255, e.g. i = 37 gives 259 → 3, so high and low
        // byte values both occur.
        var image = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
        var request = new SendReq();
        request.AddTo(new EncodedStringValue("+15550001111"));
        var body = new PduBody();
        var text = new PduPart();
        text.SetName(new EncodedStringValue("content").GetTextString());
        text.SetContentType(new EncodedStringValue("text/plain").GetTextString());
        // Non-ASCII text has to survive compose and parse unchanged.
        text.SetData(new EncodedStringValue("héllo ✓").GetTextString());
        body.AddPart(text);
        var picture = new PduPart();
        picture.SetFilename(new EncodedStringValue("photo.png").GetTextString());
        picture.SetContentType(new EncodedStringValue("image/png").GetTextString());
        picture.SetData(image);
        body.AddPart(picture);
        request.Body = body;

        // One full round trip: the composed bytes must parse back as a send request, not another
        // PDU type.
        var sent = Assert.IsType<SendReq>(new PduParser(new PduComposer(request).Make()).Parse());

        Assert.Equal("+15550001111", Assert.Single(sent.GetTo()).String);
        Assert.Equal(2, sent.Body.PartsNum);
        Assert.Equal("héllo ✓", new EncodedStringValue(sent.Body.GetPart(0).GetData()).String);
        var received = sent.Body.GetPart(1);
        Assert.Equal("image/png", new EncodedStringValue(received.GetContentType()).String);
        Assert.Equal("photo.png", new EncodedStringValue(received.GetFilename()).String);
        // Binary part data must come back byte for byte, with no text decoding applied.
        Assert.Equal(image, received.GetData());
    }

    [Fact]
    public void NotificationWithCharsetEncodedFromParsesAsNotificationInd()
    {
        // An m-notification-ind as a carrier pushes it (OMA-MMS-ENC 6.2).
        byte[] pdu =
        [
            0x8C, 0x82,                                        // X-Mms-Message-Type: m-notification-ind
            0x98, .. "T1"u8, 0x00,                             // X-Mms-Transaction-ID
            0x8D, 0x92,                                        // X-Mms-MMS-Version: 1.2
            0x89, 0x13, 0x80, 0x11, 0x84,                      // From: address present, ISO-8859-1 (MIBenum 4)
            .. "zo"u8, 0xEB, .. "@example.com"u8, 0x00,        //   "zoë@example.com"
            0x8A, 0x80,                                        // X-Mms-Message-Class: personal
            0x8E, 0x02, 0x04, 0xD2,                            // X-Mms-Message-Size: 1234
            0x88, 0x06, 0x80, 0x04, 0x65, 0x5F, 0x2B, 0x00,    // X-Mms-Expiry: absolute, 1700735744
            0x83, .. "http://mmsc.example/m/1"u8, 0x00,        // X-Mms-Content-Location
        ];

        // The parser must pick the PDU type from the message-type header alone.
        var notification = Assert.IsType<NotificationInd>(new PduParser(pdu).Parse());

        // The address must be decoded with the charset it declares, or the ë comes out wrong.
        Assert.Equal("zoë@example.com", notification.From?.String);
        Assert.Equal("http://mmsc.example/m/1", new EncodedStringValue(notification.GetContentLocation()).String);
        // Expiry keeps the absolute value as given, with no conversion.
        Assert.Equal(1700735744, notification.Expiry);
    }
}
