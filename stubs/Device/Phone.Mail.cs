// Stand-in for the phone's reach to the mail service: the device's local mail server, the app's setting that points at it, and the commands that show and change what it holds.
using Taltedex.DeviceProgram.Servers;

namespace Taltedex.DeviceProgram
{
	public sealed partial class Phone
	{
		readonly MailServer mailServer = new MailServer ();

		/// <summary>Starts the mail server before the app, whose sign-in waits on it from the main thread, and points the app's mail addresses at it.</summary>
		partial void InstallMail ()
		{
			mailServer.Start ();
			Environment.SetEnvironmentVariable ("TALTEDEX_MAIL_SERVICE_URL", mailServer.Url);
		}

		/// <summary>`mail` prints the mails the server received; `mail expire` refuses the access tokens issued so far; `mail revoke` withdraws the account's access.</summary>
		partial void AddMailCommands ()
		{
			commands ["mail"] = a => {
				switch (a.Length > 1 ? a [1] : "") {
				case "expire":
					mailServer.ExpireAccessToken ();
					output ("mail: access tokens expired");
					break;
				case "revoke":
					mailServer.RevokeAccount ();
					output ("mail: account revoked");
					break;
				default:
					mailServer.Mails.ToList ().ForEach (m => output ($"mail: {m}"));
					break;
				}
			};
		}
	}
}
