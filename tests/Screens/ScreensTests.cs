using Android.App;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Taltedex.Android.Core;
using Taltedex.Android.Core.Preferences;
using Taltedex.Android.Core.Storage;
using Taltedex.Tests.Storage;

namespace Taltedex.Tests.Screens;

/// <summary>The app's screens driven as the phone's user drives them.</summary>
public class ScreensTests
{
    /// <summary>Creates the app the manifest names and opens its launcher screen, as the phone does.</summary>
    static void StartApp()
    {
        // Loaded by name with throwOnError set, so a renamed or missing application class fails
        // here.
        var type = Type.GetType("Taltedex.Android.Independent.IndependentMainApplication, TaltedexAndroidIndependent", true);
        // The (handle, ownership) constructor, with a zero handle, as for a managed-only instance.
        var application = (Application)Activator.CreateInstance(type, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        Device.Application = application;
        // OnCreate runs on the main thread and finishes before the launcher screen opens.
        Device.RunOnMainThread(application.OnCreate);
        Device.LaunchActivity(new Intent("android.intent.action.MAIN", null, application, typeof(StartActivity)));
    }

    [Fact]
    public void AnEmailRecipientWithNoSendingAccountLeadsFromTheStartToTheAccountChoiceInSettings()
    {
        FreshDevice.Start();
        Repository.GetInstance().SaveConfiguration(new Configuration
        {
            Name = "Mail",
            IsActive = true,
            Targets = Configuration.Target.Sms,
            IncomingSubscriptionIds = [],
            ForwardFromEveryone = true,
            FromContacts = [],
            FromGroupIds = [],
            ContactMatches = [],
            ToContacts = [new Contact { Resource = "me@example.org" }],
            ToGroupIds = [],
            Substrings = [],
            BreakSchedules = []
        });

        StartApp();
        // The active configuration sends to an email address and no sending account is stored, so
        // exactly one dialog shows at start.
        var accountNeeded = (global::Android.App.AlertDialog)Device.Dialogs.Single();
        // The click has to happen on the main thread, like every UI call here.
        Device.RunOnMainThread(() => accountNeeded.GetButton((int)DialogButtonType.Positive).PerformClick());

        var settings = Assert.IsType<GlobalPreferencesActivity>(Device.TopActivity);
        var fragment = (GlobalPreferencesFragment)settings.SupportFragmentManager.FindFragmentById(Resource.Id.GlobalPreferencesActivityFragment);
        var choice = (EmailServicesSelectionDialog)fragment.ChildFragmentManager.FindFragmentByTag("emailServiceSelection");
        // The account-needed dialog is gone and the email-service choice is the only dialog left.
        Assert.Same(choice.Dialog, Device.Dialogs.Single());
    }
}
