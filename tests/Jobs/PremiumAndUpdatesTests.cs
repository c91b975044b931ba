using Taltedex.Android.Core.Billing;
using Taltedex.Android.Core.Storage;
using Taltedex.Tests.Storage;

namespace Taltedex.Tests.Jobs;

public class PremiumAndUpdatesTests
{
    /// <summary>A first configuration (every sender's SMS, replied to the sender), made in the editor; the battery dialog that follows is confirmed.</summary>
    internal static readonly string[] FirstConfiguration =
    {
        "tap ConfigurationsFragmentAdd", "type EditConfigurationNameFragmentName Work", "tap EditConfigurationNameFragmentNext",
        "tap EditConfigurationActionsFragmentSms", "tap EditConfigurationActionsFragmentNext", "tap EditConfigurationIncomingSubscriptionsFragmentNext",
        "tap EditConfigurationScopeFragmentEveryone", "tap Reply to sender", "tap EditConfigurationToSenderFragmentPositive",
        "tap Message", "tap EditConfigurationStaticContentFragmentDynamic", "tap Save", "tap EditConfigurationSaveFragmentDone", "tap OK",
    };

    [Fact]
    public void TheQuotaDialogsAdFindingNoAdTopsTheQuotaUpToTheGiftAndGivesNothingOnceItIsThere()
    {
        using var phone = new PhoneSession("sim 1 Work +15550001");
        // Adding "screen" after the battery dialog's OK shows the quota dialog.
        var dialog = phone.Run(FirstConfiguration.Append("screen").ToArray());
        Assert.Contains(dialog, line => line.Contains("\"You have no forwards left.\""));

        var gift = phone.Run("button positive", "screen");
        // Finding no ad tops the quota up to 25 forwards.
        Assert.Contains(gift, line => line.Contains("\"No video is available right now, so here are 25 forwards as a gift.\""));

        // Reopens the quota dialog, which now shows the 25 forwards.
        var again = phone.Run("button positive", "tap ConfigurationsActivityForwardingQuotaView", "screen");
        Assert.Contains(again, line => line.Contains("\"You have 25 forwards left.\""));
        // With the quota already at the gift, no more forwards are given.
        var noGift = phone.Run("button positive", "screen");
        Assert.Contains(noGift, line => line.Contains("\"No video is available right now. Please try again later.\""));
    }

    [Fact]
    public void AManualPremiumTokenIsRefusedAndNothingIsStored()
    {
        using var phone = new PhoneSession();
        phone.Run("menu Settings", "tap Premium", "type PremiumInstructionsFragmentTokenInputView ABCD-1234");

        var applied = phone.Run("tap PremiumInstructionsFragmentTokenApplyButton", "screen");
        Assert.Contains("toast: This token is not valid.", applied);
        Assert.Contains(applied, line => line.Contains("#PremiumInstructionsFragmentPremiumErrorImageView"));

        var reopened = phone.Run("back", "tap Premium", "screen");
        Assert.Contains("screen PremiumInstructionsActivity", reopened);
        // The token input is still offered and premium is not unlocked, so nothing was stored.
        Assert.Contains(reopened, line => line.EndsWith("#PremiumInstructionsFragmentTokenInputView"));
        Assert.DoesNotContain(reopened, line => line.Contains("Premium is unlocked."));
    }

    [Fact]
    public void AStoredManualPurchaseThatNoLongerVerifiesIsDeletedAtTheRefresh()
    {
        // Works on storage directly, without a PhoneSession.
        FreshDevice.Start();
        var repository = Repository.GetInstance();
        repository.SavePurchase(new Purchase { ProductId = "premium", Token = "token-1", IsManualToken = true, LastRefreshedOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });

        // Waits for the refresh to finish before the restart, so the deletion has happened.
        new PurchaseHandler(global::Android.Host.Device.Application).RefreshPurchases().Wait();

        // The restart reloads the repository from storage, which shows the deletion was persisted.
        FreshDevice.RestartApp();
        Assert.Null(Repository.GetInstance().FindPurchase("premium"));
    }

    [Fact]
    public void TheUpdateCheckNotifiesANewerVersionOnlyWhenTheDeviceMeetsItsApiLevel()
    {
        using var phone = new PhoneSession();

        Assert.Contains(phone.Run("update 2", "work"), line => line.Contains("Update available: Version 2.0 is available."));
        Assert.DoesNotContain(phone.Run("update 1", "work"), line => line.Contains("Update available"));
        // The same version 2 with 35 given is not notified either, while the plain "update 2"
        // above is.
        Assert.DoesNotContain(phone.Run("update 2 35", "work"), line => line.Contains("Update available"));
    }

    [Fact]
    public void TheDownloadWritesThePackageForTheProviderAndEndsWithTheInstallIntent()
    {
        using var phone = new PhoneSession();
        var package = Path.Combine(phone.DataDirectory, "update.apk");
        // 3000 zero bytes. Only the size is checked, when the package reaches the viewer.
        File.WriteAllBytes(package, new byte[3000]);

        // Passing the path makes the update serve that file as its package.
        var check = phone.Run($"update 2 {package}", "menu Settings", "tap Updates", "work", "screen");
        Assert.Contains(check, line => line.Contains("\"Version 2.0 is available.\""));

        var download = phone.Run("tap SideloadManagementFragmentDownload", "work", "screen");
        Assert.Contains(download, line => line.Contains("\"Version 2.0 is ready to install.\""));
        // The progress notification went when the download ended.
        Assert.Equal(["notification 0: [sideload] Update ready: Version 2.0 is downloaded. Tap to install it."], phone.Run("notifications"));

        var install = phone.Run("tap SideloadManagementFragmentInstall");
        Assert.Contains("other app: android.intent.action.VIEW content://net.ixledex.taltedex.sideload/Package.apk", install);
        Assert.Contains("viewer: application/vnd.android.package-archive, 3000 bytes", install);
        // The worker reports its progress from other threads; by now the progress notification was shown.
        Assert.Contains(phone.Output, line => line.Contains("Downloading update: Downloading version 2.0.") && line.EndsWith("| actions: Cancel"));
    }

    [Fact]
    public void ACancelledDownloadClosesTheScreenAndNeverRuns()
    {
        // The update is offered at session start, so the first "work" raises notification 0.
        using var phone = new PhoneSession("update 2");
        phone.Run("work");

        Assert.Contains("screen SideloadManagementActivity", phone.Run("notification 0"));
        Assert.Contains("finished SideloadManagementActivity", phone.Run("tap SideloadManagementFragmentCancel"));
        // No DownloadWorker line appears at all once the download is cancelled.
        Assert.DoesNotContain(phone.Run("work"), line => line.Contains("DownloadWorker"));
    }

    [Fact]
    public void TheShareItemSendsTheEditionsWebAddress()
    {
        using var phone = new PhoneSession();

        Assert.Contains("share sheet \"Share the app\": android.intent.action.SEND text/plain https://www.app-site.example/message-forwarder",
            phone.Run("menu Settings", "tap Share"));
    }
}
