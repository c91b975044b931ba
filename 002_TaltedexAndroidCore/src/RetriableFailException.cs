/*
 * Exception with message and inner-exception constructors whose type alone sets it apart from
 * PermanentFailException.
 */
namespace Taltedex.Android.Core
{
  internal class RetriableFailException : Exception
  {
    internal RetriableFailException(string message) : base(message)
    { }

    internal RetriableFailException(string message, Exception innerException) : base(message, innerException)
    { }
  }
}
