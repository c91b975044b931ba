// Stand-in for AndroidX.Work's ListenableWorker, Worker, WorkerParameters, ForegroundInfo and the worker Result: the device's WorkManager creates the worker and runs DoWork on the device's thread.
using Android.App;
using Android.Content;
using Google.Common.Util.Concurrent;
using AndroidX.Concurrent.Futures;

namespace AndroidX.Work
{
	public abstract class ListenableWorker : Java.Lang.Object
	{
		readonly WorkerParameters parameters;

		protected ListenableWorker (Context appContext, WorkerParameters workerParams)
		{
			ApplicationContext = appContext;
			parameters = workerParams;
		}

		public Context ApplicationContext { get; }

		public Data InputData => parameters.InputData;

		/// <summary>True once the work is cancelled.</summary>
		public bool IsStopped { get; internal set; }

		/// <summary>Only called by WorkManager for expedited work before Android 12; the device's Android 14 never asks.</summary>
		public virtual IListenableFuture ForegroundInfoAsync => throw new InvalidOperationException ("Expedited work needs a foreground notification only before Android 12.");

		/// <summary>Keeps the progress on the work's WorkInfo, which its observers hear at once.</summary>
		public IListenableFuture SetProgressAsync (Data data)
		{
			parameters.SetProgress (data);
			return CallbackToFutureAdapter.Completed (null);
		}

		/// <summary>Runs the work and gives its result; the device's WorkManager calls it.</summary>
		internal abstract Result Run ();

		public abstract class Result : Java.Lang.Object
		{
			internal WorkInfo.State State { get; }
			internal Data OutputData { get; }

			Result (WorkInfo.State state, Data outputData)
			{
				State = state;
				OutputData = outputData;
			}

			public static Result InvokeSuccess () => new Outcome (WorkInfo.State.Succeeded, Data.Empty);
			public static Result InvokeSuccess (Data outputData) => new Outcome (WorkInfo.State.Succeeded, outputData);
			public static Result InvokeFailure () => new Outcome (WorkInfo.State.Failed, Data.Empty);
			/// <summary>Retry puts the work back in the queue.</summary>
			public static Result InvokeRetry () => new Outcome (WorkInfo.State.Enqueued, Data.Empty);

			sealed class Outcome : Result
			{
				internal Outcome (WorkInfo.State state, Data outputData) : base (state, outputData) { }
			}
		}
	}

	public abstract class Worker : ListenableWorker
	{
		protected Worker (Context context, WorkerParameters workerParams) : base (context, workerParams) { }

		public abstract Result DoWork ();

		internal override Result Run () => DoWork ();
	}

	public sealed class WorkerParameters : Java.Lang.Object
	{
		readonly Action<Data> setProgress;

		internal WorkerParameters (Data inputData, Action<Data> setProgress)
		{
			InputData = inputData;
			this.setProgress = setProgress;
		}

		internal Data InputData { get; }

		internal void SetProgress (Data data) => setProgress (data);
	}

	public sealed class ForegroundInfo : Java.Lang.Object
	{
		public ForegroundInfo (int notificationId, Notification? notification)
		{
			NotificationId = notificationId;
			Notification = notification;
		}

		internal int NotificationId { get; }
		internal Notification? Notification { get; }
	}
}
