// Stand-in for AndroidX.Work.WorkManager: keeps the app's enqueued work (unique names and policies, LiveData of WorkInfo) and runs it when the device says so; no thread of its own.
using Android.Content;
using Android.Runtime;
using AndroidX.Concurrent.Futures;
using AndroidX.Lifecycle;
using Google.Common.Util.Concurrent;

namespace AndroidX.Work
{
	public sealed class WorkManager : Java.Lang.Object
	{
		sealed class Work
		{
			internal Work (WorkRequest request, string? uniqueName)
			{
				Request = request;
				UniqueName = uniqueName;
			}

			internal WorkRequest Request { get; }
			internal string? UniqueName { get; }
			internal WorkInfo.State State { get; set; } = WorkInfo.State.Enqueued;
			internal Data OutputData { get; set; } = Data.Empty;
			internal Data Progress { get; set; } = Data.Empty;
			internal ListenableWorker? Worker { get; set; }
			internal bool IsFinished => State == WorkInfo.State.Succeeded || State == WorkInfo.State.Failed || State == WorkInfo.State.Cancelled;
			internal WorkInfo ToWorkInfo () => new WorkInfo (State, OutputData, Progress);
		}

		sealed class WorkInfosLiveData : LiveData
		{
			internal void Set (Java.Lang.Object value) => SetValue (value);
		}

		sealed class Operation : Java.Lang.Object, IOperation
		{
			public IListenableFuture Result { get; } = CallbackToFutureAdapter.Completed (new OperationState.Success ());
		}

		readonly Context context;
		readonly List<Work> works = new List<Work> ();
		readonly Dictionary<string, List<WorkInfosLiveData>> uniqueWorkLiveData = new Dictionary<string, List<WorkInfosLiveData>> ();
		readonly object publishing = new object ();

		WorkManager (Context context) { this.context = context; }

		/// <summary>The one WorkManager of the running app, kept by the device.</summary>
		public static WorkManager GetInstance (Context context)
		{
			lock (typeof (WorkManager))
				return global::Android.Host.Device.WorkManager ??= new WorkManager (context.ApplicationContext);
		}

		public IOperation Enqueue (WorkRequest request)
		{
			lock (works)
				works.Add (new Work (request, null));
			return new Operation ();
		}

		/// <summary>Keep drops the request while work of that name is unfinished; otherwise the new work takes the name.</summary>
		public IOperation EnqueueUniqueWork (string uniqueWorkName, ExistingWorkPolicy existingWorkPolicy, OneTimeWorkRequest request)
			=> EnqueueUnique (uniqueWorkName, existingWorkPolicy == ExistingWorkPolicy.Keep, request);

		public IOperation EnqueueUniquePeriodicWork (string uniqueWorkName, ExistingPeriodicWorkPolicy existingPeriodicWorkPolicy, PeriodicWorkRequest request)
			=> EnqueueUnique (uniqueWorkName, existingPeriodicWorkPolicy == ExistingPeriodicWorkPolicy.Keep, request);

		IOperation EnqueueUnique (string name, bool keep, WorkRequest request)
		{
			lock (works) {
				var existing = works.Where (w => w.UniqueName == name).ToList ();
				if (keep && existing.Any (w => !w.IsFinished))
					return new Operation ();
				foreach (var work in existing)
					Cancel (work);
				works.RemoveAll (w => w.UniqueName == name);
				works.Add (new Work (request, name));
			}
			Publish (name);
			return new Operation ();
		}

		public IOperation CancelUniqueWork (string uniqueWorkName)
		{
			lock (works)
				foreach (var work in works.Where (w => w.UniqueName == uniqueWorkName))
					Cancel (work);
			Publish (uniqueWorkName);
			return new Operation ();
		}

		static void Cancel (Work work)
		{
			if (work.IsFinished)
				return;
			work.State = WorkInfo.State.Cancelled;
			if (work.Worker != null)
				work.Worker.IsStopped = true;
		}

		/// <summary>A new LiveData of the list of WorkInfo of the work with that unique name, as each call gives on Android; it changes whenever that work does.</summary>
		public LiveData GetWorkInfosForUniqueWorkLiveData (string uniqueWorkName)
		{
			lock (works) {
				if (!uniqueWorkLiveData.TryGetValue (uniqueWorkName, out var liveDatas))
					uniqueWorkLiveData [uniqueWorkName] = liveDatas = new List<WorkInfosLiveData> ();
				var liveData = new WorkInfosLiveData ();
				liveData.Set (WorkInfos (uniqueWorkName));
				liveDatas.Add (liveData);
				return liveData;
			}
		}

		JavaList WorkInfos (string name) => new JavaList (works.Where (w => w.UniqueName == name).Select (w => w.ToWorkInfo ()));

		/// <summary>Observers hear the work's states in the order they happened, from whichever thread publishes.</summary>
		void Publish (string? name)
		{
			lock (publishing) {
				WorkInfosLiveData [] liveDatas;
				JavaList infos;
				lock (works) {
					if (name == null || !uniqueWorkLiveData.TryGetValue (name, out var all))
						return;
					liveDatas = all.ToArray ();
					infos = WorkInfos (name);
				}
				foreach (var liveData in liveDatas)
					liveData.Set (infos);
			}
		}

		/// <summary>
		/// Runs every enqueued one-time work, including work enqueued meanwhile, and every periodic
		/// work once. Work that asks for a retry is enqueued again for the next call. Returns how
		/// many works ran.
		/// </summary>
		internal int RunDue ()
		{
			var ran = new HashSet<Work> ();
			while (true) {
				Work? work;
				lock (works)
					work = works.FirstOrDefault (w => w.State == WorkInfo.State.Enqueued && !ran.Contains (w));
				if (work == null)
					return ran.Count;
				ran.Add (work);
				Run (work);
			}
		}

		void Run (Work work)
		{
			var type = work.Request.WorkerType;
			var name = type.DeclaringType == null ? type.Name : $"{type.DeclaringType.Name}.{type.Name}";
			// Progress a worker reports from other threads counts only while it runs.
			var parameters = new WorkerParameters (work.Request.InputData, progress => {
				lock (publishing) {
					if (work.State != WorkInfo.State.Running)
						return;
					work.Progress = progress;
					Publish (work.UniqueName);
				}
			});
			var worker = (ListenableWorker) Activator.CreateInstance (type, context, parameters)!;
			work.Worker = worker;
			work.State = WorkInfo.State.Running;
			Publish (work.UniqueName);
			ListenableWorker.Result result;
			try {
				result = worker.Run ();
			} catch (Exception e) {
				global::Android.Host.Device.Print ($"work {name}: threw {e.GetType ().Name}: {e.Message}");
				result = ListenableWorker.Result.InvokeFailure ();
			}
			work.Worker = null;
			if (work.State == WorkInfo.State.Cancelled) {
				global::Android.Host.Device.Print ($"work {name}: cancelled");
			} else {
				// Periodic work goes back to the queue for its next period whatever the result.
				work.State = work.Request is PeriodicWorkRequest ? WorkInfo.State.Enqueued : result.State;
				work.OutputData = result.OutputData;
				work.Progress = Data.Empty;
				global::Android.Host.Device.Print ($"work {name}: {(result.State == WorkInfo.State.Enqueued ? "retry" : result.State.ToString ().ToLowerInvariant ())}");
			}
			Publish (work.UniqueName);
		}
	}
}
