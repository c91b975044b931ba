/*
 * Exception for billing failures. PurchaseHandler turns it into a null result for purchases and
 * into a warning log for refreshes.
 */
using System;

namespace Taltedex.Android.Core.Billing
{
    public class BillingException: InvalidOperationException
    {
        public BillingException(string message)
            : base(message)
        {

        }

        public BillingException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
