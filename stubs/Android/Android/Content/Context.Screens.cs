// Stand-in for Android.Content.Context's screen members: starting an activity, which the device launches.
namespace Android.Content
{
	public abstract partial class Context
	{
		/// <summary>Starts the activity an intent names (or another app's, for an intent none of the app's activities takes); no one waits for its result.</summary>
		public virtual void StartActivity (Intent? intent) => global::Android.Host.Device.StartActivity (intent!, null);
	}
}
