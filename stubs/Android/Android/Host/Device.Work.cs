// Stand-in for the phone's job scheduler: the device keeps the app's WorkManager and runs its due work when told to.
namespace Android.Host
{
	public static partial class Device
	{
		/// <summary>The app's WorkManager, made on first use.</summary>
		internal static AndroidX.Work.WorkManager? WorkManager { get; set; }

		/// <summary>Runs the work that is due (see WorkManager); returns how many works ran.</summary>
		public static int RunDueWork () => WorkManager?.RunDue () ?? 0;
	}
}
