// Stand-in for Android.App.Result: the result code of an activity or of a broadcast such as an SMS sent status.
namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}
}
