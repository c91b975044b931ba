/*
 * Data for one purchase: product id, token, a flag for a manually supplied token, and the last
 * refresh time.
 */
namespace Taltedex.Android.Core.Storage
{
    internal class Purchase
    {
        internal string? ProductId
        {
            get;
            set;
        }

        internal string? Token
        {
            get;
            set;
        }

        internal bool IsManualToken
        {
            get;
            set;
        }

        /// <summary>
        /// Unix milliseconds. IsExpired in Miscellaneous adds thirty days to this value and
        /// compares the result with the current UTC time.
        /// </summary>
        internal long LastRefreshedOn
        {
            get;
            set;
        }
    }
}
