// Stand-in for Android.Provider.ContactsContract: the address book's URIs and column names, answered by the device's contacts provider.
namespace Android.Provider
{
	public sealed class ContactsContract
	{
		ContactsContract () { }

		const string Authority = global::Android.Host.ContactsProvider.Authority;

		public sealed class Contacts
		{
			Contacts () { }

			public static global::Android.Net.Uri ContentUri => global::Android.Net.Uri.Parse ($"content://{Authority}/contacts");

			public static class InterfaceConsts
			{
				public const string Id = "_id";
				public const string DisplayName = "display_name";
			}
		}

		public sealed class PhoneLookup
		{
			PhoneLookup () { }

			public static global::Android.Net.Uri ContentFilterUri => global::Android.Net.Uri.Parse ($"content://{Authority}/phone_lookup");

			public static class InterfaceConsts
			{
				public const string Id = "_id";
				public const string DisplayName = "display_name";
			}
		}

		public sealed class CommonDataKinds
		{
			CommonDataKinds () { }

			public sealed class Phone
			{
				Phone () { }

				public const string Number = "data1";

				public static class InterfaceConsts
				{
					public const string ContactId = "contact_id";
					public const string DisplayName = "display_name";
				}
			}

			public sealed class Email
			{
				Email () { }

				public static class InterfaceConsts
				{
					public const string ContactId = "contact_id";
					public const string DisplayName = "display_name";
					public const string Data1 = "data1";
				}
			}
		}
	}
}
