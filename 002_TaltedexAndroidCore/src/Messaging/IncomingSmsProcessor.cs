/*
 * Turns one incoming SMS event into stored outgoing messages. The public Process joins the event's
 * parts by sender and hands each joined text to the per-sender Process. That method tries the text
 * against every active configuration through the per-configuration Process. The per-configuration
 * step runs its filters in a fixed order and returns either a skip cause or a built message. The
 * collected messages are saved together in one SaveNewMessages call and then returned.
 */
using Android.Content;
using Android.Provider;
using Android.Telephony;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Contact = Taltedex.Android.Core.Storage.Contact;
using System.Text;
using Xamarin.Auth;

using static Taltedex.Android.Core.Storage.Configuration;

namespace Taltedex.Android.Core.Messaging
{
  internal class IncomingSmsProcessor : IncomingSmsLikeProcessor
  {
    internal IncomingSmsProcessor(Context context) : base(context)
    {
    }

    /// <summary>
    /// Returns the messages built and saved for this event. A sender can yield several messages
    /// when several configurations match, and the array is empty when none do.
    /// </summary>
    internal Message[] Process(IncomingSmsEvent incomingSmsEvent)
    {
      Support.LogsContentProvider.InsertLog(
        Context,
        Support.LogsContentProvider.LogType.Information,
        "Processing incoming SMS.",
        "Logs.txt");

      // Messages are sent as 140 character chunks and are subsequently delivered by the carrier as a, potentially, multi-part message.
      // More information on https://en.wikipedia.org/wiki/Concatenated_SMS.
      // To preserve message integrity, we need to stitch together all of these parts from the same sender and then process them.

      Dictionary<string, StringBuilder> sms = [];

      Support.LogsContentProvider.InsertLog(
        Context,
        Support.LogsContentProvider.LogType.Information,
        $"Looping through {incomingSmsEvent.Messages.Length} messages in PDU.",
        "Logs.txt");

      // Parts are appended in the order they appear in the event, so the joined text follows that
      // order. The first part from a sender creates its builder and later parts reuse it. Example:
      // parts A:"Hel", B:"Hi", A:"lo" give A → "Hello" and B → "Hi".
      foreach (IncomingSmsEvent.Message message in incomingSmsEvent.Messages)
      {
        string sender = message.Sender;

        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "SMS Sender Address: " + sender + ".",
          "Logs.txt");

        // Parts whose sender is null, empty or whitespace are dropped entirely, although they are
        // still logged above.
        if (!string.IsNullOrWhiteSpace(sender))
        {
          // A null body counts as empty, so it adds nothing to the joined text.
          string body = message.Body ?? string.Empty;

          StringBuilder stitched;
          if (!sms.ContainsKey(sender))
          {
            stitched = new();
            sms[sender] = stitched;
          }
          else
          {
            stitched = sms[sender];
          }

          stitched.Append(body);
        }
      }

      // Every joined message shares the event's subscription ID and receive time.
      int? incomingSubscriptionId = incomingSmsEvent.IncomingSubscriptionId;
      long receivedAt = incomingSmsEvent.ReceivedAt;
      List<Message> messages = [];
      foreach (KeyValuePair<string, StringBuilder> pair in sms)
      {
        string sender = pair.Key;
        string content = pair.Value.ToString();

        // Either catch shows its notification and rethrows as PermanentFailException. That ends
        // the loop and skips SaveNewMessages, so messages already built for earlier senders are
        // not saved.
        try
        {
          foreach (Message message in Process(sender, content, incomingSubscriptionId, receivedAt))
          {
            messages.Add(message);
          }
        }
        catch (IncomingSmsLikeProcessor.InactiveSubscriptionException)
        {
          ShowInactiveSubscriptionNotification();
          throw new PermanentFailException("Inactive outgoing subscription");
        }
        catch (Java.Lang.SecurityException)
        {
          // OPPO Smartphone A54 responds an outgoing SMS subscription ID of 1
          // But immediately throws a Java.Lang.SecurityException saying that the
          // calling app does not have the READ_PHONE_STATE permission. Mind you,
          // nowhere is this permission required in any documentation. It's also
          // granted to the app on install.
          ShowReadPhoneStatePermissionNeededNotification();
          throw new PermanentFailException("Poorly implemented device is requesting the Read Phone State permission");
        }
      }

      Message[] messagesArr = messages.ToArray();
      Support.LogsContentProvider.InsertLog(
        Context,
        Support.LogsContentProvider.LogType.Information,
        $"Saving {messagesArr.Length} new messages.",
        "Logs.txt");
      // Saving happens once, after all senders, with every message from this event.
      SaveNewMessages(messagesArr);

      return messagesArr;
    }

    /// <summary>
    /// Runs one joined message against each active configuration and keeps only the messages that
    /// were built; the skip cause from each attempt is dropped here. Example: three active
    /// configurations where one skips on sender yield two messages.
    /// </summary>
    private Message[] Process(string sender, string content, int? incomingSubscriptionId, long receivedAt)
    {
      Support.LogsContentProvider.InsertLog(
        Context,
        Support.LogsContentProvider.LogType.Information,
        $"Processing compiled message from \"{sender}\", from subscription ID \"{incomingSubscriptionId}\", with content \"{content}\".",
        "Logs.txt");

      List<Message> messages = [];

      foreach (
        var configuration in
          Repository.GetConfigurations()
            .Where(c => c.IsActive)
      )
      {
        Message? message = Process(
            configuration,
            sender,
            content,
            incomingSubscriptionId,
            receivedAt
          ).Item2;
        if (message != null)
        {
          messages.Add(message);
        }
      }

      return messages.ToArray();
    }

    /// <summary>
    /// The filters run in this order: SMS target flag, incoming subscription, receive time, sender,
    /// then substring rules, and an empty recipient list also skips. The first check that fails
    /// decides the returned cause, and every skip returns a null message. A built message comes
    /// with IgnoredMessageCause.None.
    /// </summary>
    internal (IgnoredMessageCause, Message?) Process(
      Configuration configuration,
      string sender,
      string content,
      int? incomingSubscriptionId,
      long receivedAt
    )
    {
      Support.LogsContentProvider.InsertLog(
        Context,
        Support.LogsContentProvider.LogType.Information,
        $"Processing compiled message against configuration \"{configuration.Name}\".",
        "Logs.txt");

      // Now ensure that the message is targeting this device as defined in the configuration
      if (!configuration.Targets.HasFlag(Target.Sms))
      {
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "Configuration has SMS target flag disabled. Skipping.",
          "Logs.txt");
        return (IgnoredMessageCause.NoSmsTargeting, null);
      }

      if (!IsConfigurationTargetingIncomingSubscription(configuration, incomingSubscriptionId))
      {
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "Configuration does not target incoming subscription ID. Skipping.",
          "Logs.txt");
        return (IgnoredMessageCause.IncomingSubscriptionNotTargeted, null);
      }

      // Time check

      if (!IsConfigurationTargetingAtTime(configuration, receivedAt))
      {
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "Message received outside of configuration target time. Skipping.",
          "Logs.txt");
        return (IgnoredMessageCause.BreakScheduleTargeting, null);
      }

      if (!IsConfigurationTargetingSender(configuration, sender))
      {
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "Configuration does not target sender. Skipping.",
          "Logs.txt");
        return (IgnoredMessageCause.SenderNotTargeted, null);
      }

      // A null result means the configuration's substring rules reject this content. Otherwise
      // this result, not the raw content, is what gets forwarded.
      string? processedContent = ProcessDynamicStaticContent(configuration, content);
      if (processedContent == null)
      {
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "Configuration substring rules set to skip message for this content. Skipping.",
          "Logs.txt");
        return (IgnoredMessageCause.SubstringNotTargeting, null);
      }

      // Now retrieve the contact ID belonging to the sender and compile the message based on the contact configurations
      Support.LogsContentProvider.InsertLog(
        Context,
        Support.LogsContentProvider.LogType.Information,
        "Message meets configuration requirements.",
        "Logs.txt");

      StringBuilder builder = new(processedContent);
      // Sender info is built from the processed content, which is what is sent, and goes in front
      // of it.
      string? appendedSenderInfo = ProcessAppendSenderInfo(configuration, sender, processedContent);
      if (appendedSenderInfo != null)
      {
        builder.Insert(0, appendedSenderInfo);
      }
      // The contact lookup runs before the recipient check. A missing Read Contacts permission can
      // therefore show its notification even when the configuration then skips for having no
      // recipients.
      Contact contact = new();
      try
      {
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "Retrieving contact ID for sender.",
          "Logs.txt");
        contact.ContactId = Contacts.Miscellaneous.GetContactId(
          Context.ContentResolver!,
          sender);
      }
      catch (ReadContactsUnauthorizedException)
      {
        // Without the permission the message still goes ahead, and ContactId keeps whatever value
        // a new Contact holds.
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Warning,
          "Read Contacts Permission not granted. Proceeding without contact ID.",
          "Logs.txt");
        ShowReadContactsPermissionNeededNotification();
      }
      // Resource is set to the raw sender whether or not the lookup succeeded.
      contact.Resource = sender;

      // The sender goes in as a Contact together with the configuration; an empty result means
      // there is nothing to forward to.
      Contact[] contacts = FlattenToContacts(
        configuration,
        contact
      );
      if (contacts.Length == 0)
      {
        Support.LogsContentProvider.InsertLog(
          Context,
          Support.LogsContentProvider.LogType.Information,
          "Configuration does not forward to any recipients. Skipping.",
          "Logs.txt");
        return (IgnoredMessageCause.NoTargetedRecipients, null);
      }
      // The content parameter is overwritten with the final text, sender info included, and that
      // text is what ToStorageMessage receives.
      content = builder.ToString();

      Message message = ToStorageMessage(
        configuration,
        incomingSubscriptionId,
        contact,
        contacts,
        content,
        receivedAt
      );
      return (IgnoredMessageCause.None, message);
    }
  }
}
