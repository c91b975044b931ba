// Stand-in for the carrier's MMS service: pushes an MMS notification to the phone, serves the MMS when the app downloads it, and takes the MMS the app sends.
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Telephony;
using Com.Google.Mms.JavaSide.Pdu;
using AndroidDevice = Android.Host.Device;

namespace Taltedex.DeviceProgram
{
	public sealed partial class Phone
	{
		/// <summary>SmsManager.MMS_ERROR_HTTP_FAILURE: the carrier answered the download with an HTTP error.</summary>
		const Result MmsErrorHttpFailure = (Result) 4;

		/// <summary>The m-retrieve-conf PDUs the carrier holds, by the content location their notification named.</summary>
		readonly Dictionary<string, byte []> mmsServed = new Dictionary<string, byte []> ();

		partial void AddMmsCommands ()
		{
			commands ["mms"] = a => ReceiveMms (File.ReadAllBytes (a [1]), File.ReadAllBytes (a [2]), SimArgument (a, 3));
		}

		partial void InstallMms () => AndroidDevice.MmsHook = CarryMms;

		/// <summary>
		/// The carrier keeps the MMS under the content location the notification names, then pushes
		/// the notification as a WAP push, which only an app holding RECEIVE_MMS gets.
		/// </summary>
		void ReceiveMms (byte [] notification, byte [] retrieveConf, int? simId)
		{
			if (new PduParser (notification).Parse () is NotificationInd { } parsed && parsed.GetContentLocation () is byte [] location)
				lock (mmsServed)
					mmsServed [Encoding.UTF8.GetString (location)] = retrieveConf;
			var intent = new Intent ("android.provider.Telephony.WAP_PUSH_RECEIVED");
			intent.SetType ("application/vnd.wap.mms-message");
			intent.PutExtra ("data", notification);
			if ((simId ?? AndroidDevice.Sims.FirstOrDefault ()?.Id) is int id)
				intent.PutExtra ("subscription", id);
			AndroidDevice.RunOnMainThread (() => AndroidDevice.SendBroadcast (intent, receiverPermission: global::Android.Manifest.Permission.ReceiveMms));
		}

		/// <summary>
		/// A download gets the MMS written into the app's file (404 when the carrier holds none at that
		/// location); a send puts the m-send-req in the outbox, as the device reads it. The status goes
		/// to the app's intent on another thread, as the MMS service reports.
		/// </summary>
		void CarryMms (AndroidDevice.MmsRequest request)
		{
			var resolver = AndroidDevice.Application.ContentResolver!;
			var result = Result.Ok;
			var httpStatus = 200;
			if (request.IsDownload) {
				byte []? served;
				lock (mmsServed)
					mmsServed.TryGetValue (request.LocationUrl ?? "", out served);
				if (served == null) {
					result = MmsErrorHttpFailure;
					httpStatus = 404;
				} else {
					using var stream = resolver.OpenOutputStream (request.ContentUri)!;
					stream.Write (served);
				}
				output ($"mms download {request.LocationUrl}: {httpStatus}");
			} else {
				using var stream = resolver.OpenInputStream (request.ContentUri)!;
				var pdu = new MemoryStream ();
				stream.CopyTo (pdu);
				var sent = (SendReq) new PduParser (pdu.ToArray ()).Parse ()!;
				var to = string.Join (", ", sent.GetTo ()?.Select (t => t.GetString ()) ?? Array.Empty<string> ());
				AndroidDevice.AddToOutbox (new AndroidDevice.OutboxMessage ("mms", request.SubscriptionId ?? 0, to, DescribeBody (sent.GetBody ())));
			}
			var status = new Intent ().PutExtra (SmsManager.ExtraMmsHttpStatus, httpStatus);
			Task.Run (() => request.StatusIntent?.Send (AndroidDevice.Application, result, status));
		}

		/// <summary>The text parts, then each other part as "[name type, n bytes]".</summary>
		static string DescribeBody (PduBody? body)
		{
			var parts = Enumerable.Range (0, body?.GetPartsNum () ?? 0).Select (i => body!.GetPart (i)).ToList ();
			string Text (byte []? value) => value == null ? "" : Encoding.UTF8.GetString (value);
			var texts = parts.Where (p => Text (p.GetContentType ()).StartsWith ("text/")).Select (p => Text (p.GetData ()).TrimEnd ());
			var files = parts.Where (p => !Text (p.GetContentType ()).StartsWith ("text/"))
				.Select (p => $"[{Text (p.GetFilename () ?? p.GetName ())} {Text (p.GetContentType ())}, {p.GetData ()?.Length ?? 0} bytes]");
			return string.Join ("\n", texts.Concat (files));
		}
	}
}
