// Stand-in for Guava's Google.Common.Util.Concurrent.IListenableFuture: a future others can wait on.
using Java.Util.Concurrent;

namespace Google.Common.Util.Concurrent
{
	public interface IListenableFuture : IFuture
	{
	}
}
