/*
 * Extension helpers for the messaging code: OAuth expiry bookkeeping on Xamarin.Auth accounts,
 * battery-optimization and roaming checks, choosing an SmsManager for a subscription, and queuing
 * send workers for whatever is still unsent. The token helpers work as a pair.
 * UpdateAccessTokenExpiresAtProp stores an absolute expiry, and IsAccessTokenExpired later reads
 * it.
 */
using AndroidX.Core.Content;
using AndroidX.Preference;

using Taltedex.Android.Core.Messaging;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;


using Xamarin.Auth;

using static Android.Provider.Telephony;
using static Taltedex.Android.Core.Storage.Message;

namespace Taltedex.Android.Core.Messaging
{
  internal static class Miscellaneous
  {
    /// <summary>
    /// Property key for the absolute token expiry in Unix seconds, written by
    /// UpdateAccessTokenExpiresAtProp.
    /// </summary>
    private const string AccessTokenExpiresAtKey = "expires_at";

    internal const string TextContentType = "text/plain";

    /// <summary>
    /// Turns the relative expires_in lifetime into an absolute time measured from now, so it must
    /// run when the token is received. Example: expires_in "3600" read at Unix time 1000000 stores
    /// "1003600".
    /// </summary>
    internal static void UpdateAccessTokenExpiresAtProp(this Account account)
    {
      long expiresInSeconds = long.Parse(account.Properties["expires_in"]);

      DateTimeOffset nowUtc = DateTimeOffset.UtcNow;
      DateTimeOffset expiresAtUtc = nowUtc.AddSeconds(expiresInSeconds);
      long expiresAtTimestamp = expiresAtUtc.ToUnixTimeSeconds();

      account.Properties[AccessTokenExpiresAtKey] = expiresAtTimestamp.ToString();
    }

    /// <summary>
    /// Reads the value stored by UpdateAccessTokenExpiresAtProp, which must have run first. The
    /// comparison is strict, so at exactly the stored second the token still counts as valid.
    /// </summary>
    internal static bool IsAccessTokenExpired(this Account account)
    {
      DateTimeOffset nowUtc = DateTimeOffset.UtcNow;
      long nowUtcTimestamp = nowUtc.ToUnixTimeSeconds();

      long expiresAtTimestamp = long.Parse(account.Properties[AccessTokenExpiresAtKey]);

      return expiresAtTimestamp < nowUtcTimestamp;
    }

    /// <summary>
    /// Shows the notification while the app is under battery optimization and dismisses it
    /// otherwise. Each call therefore brings the notification in line with the current state.
    /// </summary>
    internal static void EvaluateBatteryOptimizationsNotification(this global::Android.Content.Context context)
    {
      global::Android.OS.PowerManager powerManager = global::Android.OS.PowerManager.FromContext(context)!;
      NotificationsManager notificationsManager = new(context);

      if (!powerManager.IsIgnoringBatteryOptimizations(context.PackageName!))
      {
        notificationsManager.ShowBatteryOptimizationsEnabledNotification();
      }
      else
      {
        notificationsManager.DismissBatteryOptimizationsEnabledNotification();
      }
    }

    internal static bool IsDisableOnNetworkRoamingPreferenceEnabled(this global::Android.Content.Context context)
    {
      var sharedPreferences =
        PreferenceManager.GetDefaultSharedPreferences(context);
      // Falls back to false when the preference has never been set.
      return
        sharedPreferences.GetBoolean(
          "disable_when_roaming",
          false);
    }

    internal static bool IsNetworkRoaming(this global::Android.Content.Context context, int? subscriptionId)
    {
      // Without a subscription ID the default TelephonyManager answers; otherwise
      // SubscriptionManager checks that one subscription.
      if (subscriptionId == null)
      {
        return ((global::Android.Telephony.TelephonyManager)context.GetSystemService(global::Android.Content.Context.TelephonyService)!)
          .IsNetworkRoaming;
      }

      return ((global::Android.Telephony.SubscriptionManager)context.GetSystemService(global::Android.Content.Context.TelephonySubscriptionService)!)
        .IsNetworkRoaming(subscriptionId.Value);
    }

    /// <summary>
    /// Returns SmsManager.Default for a null ID. It returns null only on Android Q and above, when
    /// Read Phone State is granted and the subscription is not active, so callers must handle null.
    /// Without that permission no activity check is made and a manager is always returned.
    /// </summary>
    internal static global::Android.Telephony.SmsManager? GetSmsManagerForSubscriptionId(this global::Android.Content.Context context, int? subscriptionId)
    {
      if (subscriptionId == null)
      {
        return global::Android.Telephony.SmsManager.Default;
      }

      int subscriptionIdVal = subscriptionId.Value;
      var subscriptionManager = (global::Android.Telephony.SubscriptionManager)context.GetSystemService(
        global::Android.Content.Context.TelephonySubscriptionService)!;

      if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Q)
      {
        // Semi-bug that requires additional logic
        // https://issuetracker.google.com/issues/37223878
        if (ContextCompat.CheckSelfPermission(
              context,
              global::Android.Manifest.Permission.ReadPhoneState
            )
            == global::Android.Content.PM.Permission.Granted
          && !subscriptionManager.IsActiveSubscriptionId(subscriptionIdVal)
        )
        {
          return null;
        }
      }

      return global::Android.Telephony.SmsManager.GetSmsManagerForSubscriptionId(subscriptionIdVal);
    }

    internal static void EnqueueSendPendingMessages(this global::Android.Content.Context context)
    {
      Repository repository = Repository.GetInstance();
      foreach (Storage.Message message in repository.GetMessages())
      {
        context.EnqueueSendPendingRecipients(
          message);
      }
    }

    /// <summary>
    /// An SMS recipient is queued once, as a whole, when any of its parts has no SentAt. MMS and
    /// email recipients are queued when their own SentAt is null. Each call queues work for every
    /// such recipient found at that moment.
    /// </summary>
    internal static void EnqueueSendPendingRecipients(this global::Android.Content.Context context, Storage.Message message)
    {
      foreach (Storage.Message.SmsRecipient smsRecipient in message.SmsRecipients)
      {
        bool anyPartNotSent = smsRecipient.Parts.Any(p => p.SentAt == null);
        if (anyPartNotSent)
        {
          SendSmsWorker.Enqueue(
            context,
            message,
            smsRecipient
          );
        }
      }

      foreach (Storage.Message.MmsRecipient mmsRecipient in message.MmsRecipients)
      {
        if (mmsRecipient.SentAt == null)
        {
          SendMmsWorker.Enqueue(
            context,
            message,
            mmsRecipient
          );
        }
      }

      foreach (Storage.Message.EmailRecipient emailRecipient in message.EmailRecipients)
      {
        if (emailRecipient.SentAt == null)
        {
          SendEmailWorker.Enqueue(
            context,
            message,
            emailRecipient
          );
        }
      }
    }
  }
}
