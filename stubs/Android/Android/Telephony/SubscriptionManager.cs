// Stand-in for Android.Telephony.SubscriptionManager and SubscriptionInfo: the active subscriptions are the SIMs the device was given.
namespace Android.Telephony
{
	public class SubscriptionManager : Java.Lang.Object
	{
		internal SubscriptionManager () { }

		static SubscriptionInfo Info (global::Android.Host.Device.Sim sim) => new SubscriptionInfo (sim);

		/// <summary>Needs READ_PHONE_STATE, as on Android.</summary>
		public IList<SubscriptionInfo> ActiveSubscriptionInfoList {
			get {
				global::Android.Host.Device.EnforcePermission (global::Android.Manifest.Permission.ReadPhoneState, "getActiveSubscriptionInfoList");
				return global::Android.Host.Device.Sims.Select (Info).ToList ();
			}
		}

		/// <summary>Needs READ_PHONE_STATE, as on Android; null for no active SIM with that id.</summary>
		public SubscriptionInfo? GetActiveSubscriptionInfo (int subscriptionId)
		{
			global::Android.Host.Device.EnforcePermission (global::Android.Manifest.Permission.ReadPhoneState, "getActiveSubscriptionInfo");
			return global::Android.Host.Device.Sims.Where (s => s.Id == subscriptionId).Select (Info).FirstOrDefault ();
		}

		/// <summary>Needs READ_PHONE_STATE, as on Android.</summary>
		public bool IsActiveSubscriptionId (int subscriptionId)
		{
			global::Android.Host.Device.EnforcePermission (global::Android.Manifest.Permission.ReadPhoneState, "isActiveSubscriptionId");
			return global::Android.Host.Device.Sims.Any (s => s.Id == subscriptionId);
		}

		public bool IsNetworkRoaming (int subscriptionId) => global::Android.Host.Device.Sims.Any (s => s.Id == subscriptionId && s.Roaming);
	}

	public class SubscriptionInfo : Java.Lang.Object
	{
		internal SubscriptionInfo (global::Android.Host.Device.Sim sim)
		{
			SubscriptionId = sim.Id;
			DisplayName = sim.Name;
			CarrierName = sim.Name;
			Number = sim.Number;
			IccId = sim.IccId;
		}

		public int SubscriptionId { get; }
		public string DisplayName { get; }
		public string CarrierName { get; }
		public string Number { get; }
		public string IccId { get; }
	}
}
