/*
 * Exception with message and inner-exception constructors; IncomingSmsProcessor throws it after
 * showing a notification.
 */
namespace Taltedex.Android.Core
{
  internal class PermanentFailException : Exception
  {
    internal PermanentFailException(string message) : base(message)
    { }

    internal PermanentFailException(string message, Exception innerException) : base(message, innerException)
    { }
  }
}
