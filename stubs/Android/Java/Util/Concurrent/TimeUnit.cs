// Stand-in for Java.Util.Concurrent.TimeUnit: the unit of a duration.
namespace Java.Util.Concurrent
{
	public enum TimeUnit
	{
		Nanoseconds,
		Microseconds,
		Milliseconds,
		Seconds,
		Minutes,
		Hours,
		Days,
	}
}
