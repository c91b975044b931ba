using Taltedex.Android.Core.Storage;
using static Taltedex.Tests.Storage.FreshDevice;

namespace Taltedex.Tests.Storage;

public class PurchaseAndQuotaTests
{
    [Fact]
    public void PurchasesAndTheQuotaReadBackFromTheirRecordsAndAPurchaseExpires30DaysAfterItsLastRefresh()
    {
        Start();
        var repository = Repository.GetInstance();
        var now = DateTimeOffset.UtcNow;
        // 29 days old stays inside the 30 days.
        repository.SavePurchase(new Purchase { ProductId = "premium", Token = "token-1", IsManualToken = true, LastRefreshedOn = now.AddDays(-29).ToUnixTimeMilliseconds() });
        // 30 days and one minute old is just past the 30 days, so it counts as expired.
        repository.SavePurchase(new Purchase { ProductId = "old", Token = "token-2", LastRefreshedOn = now.AddDays(-30).AddMinutes(-1).ToUnixTimeMilliseconds() });
        repository.IncreaseForwardingQuota(50);
        // Quota changes add up: 50 - 20 = 30.
        repository.IncreaseForwardingQuota(-20);

        // After a restart the values can only come from stored records.
        RestartApp();
        repository = Repository.GetInstance();

        var premium = repository.FindPurchase("premium");
        Assert.Equal(("token-1", true, now.AddDays(-29).ToUnixTimeMilliseconds()), (premium.Token, premium.IsManualToken, premium.LastRefreshedOn));
        Assert.False(premium.IsExpired());
        Assert.True(repository.FindPurchase("old").IsExpired());
        Assert.Equal(30, repository.GetForwardingQuota());
        // 30 - 100 would be -70; the quota reads back as 0.
        repository.IncreaseForwardingQuota(-100);
        RestartApp();
        Assert.Equal(0, Repository.GetInstance().GetForwardingQuota());
    }
}
