/*
 * Purchase flow for premium features, with virtual hooks for subclasses. Purchase,
 * RedeemManualToken and RefreshPurchases each build Purchase records stamped with the current Unix
 * time in milliseconds and save them in the shared Repository. In this class PerformPurchase only
 * opens the instructions screen, and FetchPurchases only re-checks a stored manual premium token.
 * Tokens are checked by VerificationManager against the device's Android ID.
 */
using Android.App;
using Android.Content;
using Android.Provider;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using Taltedex.Hut.Verification;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Taltedex.Android.Core.Billing
{
    public class PurchaseHandler
    {
        /// <summary>
        /// Defaults to the DefaultPremiumProductId string resource; subclasses can replace it
        /// through the protected setter.
        /// </summary>
        protected internal string PremiumProductId { get; protected set; }

        protected Context Context { get; private set; }

        protected internal PurchaseHandler(Context context)
        {
            Context = context;

            PremiumProductId = context.GetString(Resource.String.DefaultPremiumProductId);
        }

        /// <summary>
        /// Returns null both when the hook gives no token and when it throws BillingException. Only
        /// a non-null token is saved, marked as not manual.
        /// </summary>
        internal async Task<Purchase> Purchase(string productId)
        {
            try
            {
                var token = await PerformPurchase(productId);

                if (token == null)
                {
                    return null;
                }

                var purchase = new Purchase
                {
                    ProductId = productId,
                    Token = token,
                    IsManualToken = false,
                    LastRefreshedOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                };

                var repository = Repository.GetInstance();
                repository.SavePurchase(purchase);

                return purchase;
            }
            catch (BillingException)
            {
                return null;
            }
        }

        /// <summary>
        /// Starts the instructions activity and returns a null token, so Purchase saves nothing.
        /// NewTask is required because Context need not be an activity.
        /// </summary>
        protected virtual Task<string> PerformPurchase(string productId)
        {
            var intent = new Intent(Context, typeof(PremiumInstructionsActivity));
            intent.AddFlags(ActivityFlags.NewTask);

            Context.StartActivity(intent);

            return Task.FromResult((string)null);
        }

        /// <summary>
        /// Saves a manual purchase only when the token checks out against this device's ID. A
        /// FormatException from the check gives null, while the BillingException for a blank system
        /// ID goes to the caller.
        /// </summary>
        internal Purchase RedeemManualToken(string productId, string manualToken)
        {
            try
            {
                if (VerifyManualToken(manualToken))
                {
                    var purchase = new Purchase
                    {
                        ProductId = productId,
                        Token = manualToken,
                        IsManualToken = true,
                        LastRefreshedOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                    };

                    var repository = Repository.GetInstance();
                    repository.SavePurchase(purchase);

                    return purchase;
                }
                else
                {
                    return null;
                }
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Makes storage match the fetch: each fetched purchase is saved with a new refresh time,
        /// and each stored one whose product ID was not fetched is deleted. For example, stored A
        /// and B with fetched A and C leaves A and C saved and B deleted. A BillingException,
        /// including one from FetchPurchases, stops the refresh and is logged as a warning.
        /// </summary>
        internal async Task RefreshPurchases()
        {
            try
            {
                var fetchedPurchases = await FetchPurchases();
                LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Fetched {fetchedPurchases.Length} purchases.");

                var repository = Repository.GetInstance();
                var existingPurchases = repository.GetPurchases();
                // Starts as every stored purchase; matches are removed below so only unfetched
                // ones remain to delete.
                var deletedPurchases = new List<Purchase>(existingPurchases);

                foreach (var fetchedPurchase in fetchedPurchases)
                {
                    // Expects at most one stored purchase per product ID, since SingleOrDefault
                    // throws when there are more.
                    var existingPurchase = existingPurchases.SingleOrDefault(p => p.ProductId == fetchedPurchase.ProductId);
                    if (existingPurchase != null)
                    {
                        deletedPurchases.Remove(existingPurchase);
                    }

                    var purchase = new Purchase
                    {
                        ProductId = fetchedPurchase.ProductId,
                        Token = fetchedPurchase.Token,
                        IsManualToken = fetchedPurchase.IsManualToken,
                        LastRefreshedOn = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                    };

                    LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Saving purchase: " + purchase.ProductId + ".");
                    repository.SavePurchase(purchase);
                }

                foreach (var deletedPurchase in deletedPurchases)
                {
                    LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Deleting purchase: " + deletedPurchase.ProductId + ".");
                    repository.DeletePurchase(deletedPurchase.ProductId);
                }
            }
            catch (BillingException exception)
            {
                LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Warning, "Purchases refresh failed: " + exception.Message);
            }
        }

        /// <summary>
        /// Reports the stored manual premium purchase again only if its token still checks out. A
        /// token that now fails or is malformed is left out, so RefreshPurchases deletes it.
        /// </summary>
        protected virtual Task<FetchedPurchase[]> FetchPurchases()
        {
            var fetchedPurchases = new List<FetchedPurchase>();

            var manualTokenPremiumPurchase = FindManualTokenPurchase(PremiumProductId);
            if (manualTokenPremiumPurchase != null)
            {
                var productId = manualTokenPremiumPurchase.ProductId;
                var manualToken = manualTokenPremiumPurchase.Token;

                try
                {
                    if (VerifyManualToken(manualToken))
                    {
                        var fetchedPurchase = new FetchedPurchase(productId, manualToken, isManualToken: true);
                        fetchedPurchases.Add(fetchedPurchase);
                    }
                }
                catch (FormatException)
                {
                    // noop
                }
            }

            return Task.FromResult(fetchedPurchases.ToArray());
        }

        /// <summary>
        /// Empty in this class; subclasses override it to handle activity results passed on to
        /// them.
        /// </summary>
        protected internal virtual void OnPurchaseActivityResult(int requestCode, Result resultCode, Intent data)
        {

        }

        /// <summary>
        /// Returns the stored purchase for the product only when it came from a manual token.
        /// </summary>
        internal Purchase FindManualTokenPurchase(string productId)
        {
            var repository = Repository.GetInstance();

            var purchase = repository.FindPurchase(productId);
            if (purchase == null || !purchase.IsManualToken)
            {
                return null;
            }

            return purchase;
        }

        /// <summary>
        /// Throws BillingException instead of returning false when the system ID is null, empty or
        /// whitespace.
        /// </summary>
        private bool VerifyManualToken(string token)
        {
            var systemId = GetSystemId();
            if (string.IsNullOrWhiteSpace(systemId))
            {
                throw new BillingException("Received null system ID");
            }

            return VerifyManualToken(token, systemId);
        }

        internal string GetSystemId()
        {
            return Settings.Secure.GetString(Context.ContentResolver, Settings.Secure.AndroidId);
        }

        private bool VerifyManualToken(string token, string systemId)
        {
            using (var manager = new VerificationManager())
            {
                return manager.VerifyPremium(token, systemId);
            }
        }

        /// <summary>
        /// Product ID, token and manual flag as a fetch reports them; RefreshPurchases copies these
        /// into a stored Purchase with a new refresh time.
        /// </summary>
        protected class FetchedPurchase
        {
            public string ProductId { get; private set; }
            public string Token { get; private set; }
            public bool IsManualToken { get; private set; }

            public FetchedPurchase(string productId, string token, bool isManualToken)
            {
                ProductId = productId;
                Token = token;
                IsManualToken = isManualToken;
            }
        }
    }
}
