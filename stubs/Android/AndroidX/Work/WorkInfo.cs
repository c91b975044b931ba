// Stand-in for AndroidX.Work.WorkInfo, IOperation and OperationState: what WorkManager reports about work and about an enqueue.
using Android.Runtime;
using Google.Common.Util.Concurrent;

namespace AndroidX.Work
{
	public sealed class WorkInfo : Java.Lang.Object
	{
		readonly State state;

		internal WorkInfo (State state, Data outputData, Data progress)
		{
			this.state = state;
			OutputData = outputData;
			Progress = progress;
		}

		public State GetState () => state;

		public Data OutputData { get; }

		public Data Progress { get; }

		public enum State
		{
			Enqueued,
			Running,
			Succeeded,
			Failed,
			Cancelled,
		}
	}

	public interface IOperation : IJavaObject
	{
		/// <summary>The future of the enqueue; its value is an OperationState.</summary>
		IListenableFuture Result { get; }
	}

	public abstract class OperationState : Java.Lang.Object
	{
		OperationState () { }

		public sealed class Success : OperationState
		{
			internal Success () { }
		}
	}
}
