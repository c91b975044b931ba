// Stand-in for Xamarin.Auth.AuthenticatorCompletedEventArgs and AuthenticatorErrorEventArgs: what an authenticator's Completed and Error events carry.
namespace Xamarin.Auth
{
	public class AuthenticatorCompletedEventArgs : EventArgs
	{
		public AuthenticatorCompletedEventArgs (Account? account)
		{
			Account = account;
		}

		/// <summary>The signed-in account; null when the user went back.</summary>
		public Account? Account { get; }

		public bool IsAuthenticated => Account != null;
	}

	public class AuthenticatorErrorEventArgs : EventArgs
	{
		public AuthenticatorErrorEventArgs (string message)
		{
			Message = message;
		}

		public string Message { get; }
	}
}
