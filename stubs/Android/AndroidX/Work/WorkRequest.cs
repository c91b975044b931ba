// Stand-in for AndroidX.Work's work requests (WorkRequest, OneTimeWorkRequest, PeriodicWorkRequest and their builders): the worker class and input data the device's WorkManager runs.
using Java.Util.Concurrent;

namespace AndroidX.Work
{
	public abstract class WorkRequest : Java.Lang.Object
	{
		internal Guid Id { get; } = Guid.NewGuid ();
		internal Type WorkerType { get; }
		internal Data InputData { get; }

		private protected WorkRequest (Type workerType, Data inputData)
		{
			WorkerType = workerType;
			InputData = inputData;
		}
	}

	public sealed class OneTimeWorkRequest : WorkRequest
	{
		OneTimeWorkRequest (Type workerType, Data inputData) : base (workerType, inputData) { }

		public sealed class Builder : Java.Lang.Object
		{
			readonly Type workerType;
			Data inputData = Data.Empty;

			public Builder (Type workerType) { this.workerType = workerType; }

			/// <summary>The device runs all due work whenever it is told to, so expedited work needs nothing more.</summary>
			public Builder SetExpedited (OutOfQuotaPolicy policy) => this;

			/// <summary>The device is always connected and never low on battery: every constraint is met.</summary>
			public Builder SetConstraints (Constraints constraints) => this;

			public Builder SetInputData (Data inputData)
			{
				this.inputData = inputData;
				return this;
			}

			public OneTimeWorkRequest Build () => new OneTimeWorkRequest (workerType, inputData);
		}
	}

	public sealed class PeriodicWorkRequest : WorkRequest
	{
		PeriodicWorkRequest (Type workerType) : base (workerType, Data.Empty) { }

		public sealed class Builder : Java.Lang.Object
		{
			readonly Type workerType;

			/// <summary>The device runs periodic work once each time it is told to run work, whatever the interval.</summary>
			public Builder (Type workerType, long repeatInterval, TimeUnit repeatIntervalUnit, long flexInterval, TimeUnit flexIntervalUnit)
			{
				this.workerType = workerType;
			}

			/// <summary>The device is always connected and never low on battery: every constraint is met.</summary>
			public Builder SetConstraints (Constraints constraints) => this;

			public PeriodicWorkRequest Build () => new PeriodicWorkRequest (workerType);
		}
	}

	public sealed class Constraints : Java.Lang.Object
	{
		Constraints () { }

		public sealed class Builder : Java.Lang.Object
		{
			public Builder () { }

			public Builder SetRequiredNetworkType (NetworkType networkType) => this;
			public Builder SetRequiresBatteryNotLow (bool requiresBatteryNotLow) => this;
			public Constraints Build () => new Constraints ();
		}
	}

	public enum NetworkType
	{
		Connected,
	}

	public enum OutOfQuotaPolicy
	{
		RunAsNonExpeditedWorkRequest,
	}

	public enum ExistingWorkPolicy
	{
		Replace,
		Keep,
	}

	public enum ExistingPeriodicWorkPolicy
	{
		Replace,
		Keep,
	}
}
