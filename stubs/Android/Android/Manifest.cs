// Stand-in for Android.Manifest: the permission names the app checks and requests.
namespace Android
{
	public sealed partial class Manifest
	{
		public static class Permission
		{
			public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
			public const string ReadCallLog = "android.permission.READ_CALL_LOG";
			public const string ReadContacts = "android.permission.READ_CONTACTS";
			public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
			public const string ReadSms = "android.permission.READ_SMS";
			public const string ReceiveMms = "android.permission.RECEIVE_MMS";
			public const string ReceiveSms = "android.permission.RECEIVE_SMS";
			public const string RequestInstallPackages = "android.permission.REQUEST_INSTALL_PACKAGES";
			public const string SendSms = "android.permission.SEND_SMS";
		}
	}
}
