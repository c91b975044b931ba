// Stand-in for Android.App.Result: the result code an activity hands back to the one that started it.
namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}
}
