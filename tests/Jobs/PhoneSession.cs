using System.Reflection;
using System.Runtime.Loader;

namespace Taltedex.Tests.Jobs;

/// <summary>
/// The device program on a fresh data folder, in a load context of its own, so each session has
/// its own app, repository and phone state. Commands go in as the device reads them; the lines
/// the device prints come back.
/// </summary>
public sealed class PhoneSession : IDisposable
{
    readonly AssemblyLoadContext context = new PhoneLoadContext();
    readonly object phone;
    readonly MethodInfo execute;
    readonly List<string> output = new List<string>();

    public PhoneSession(params string[] setup) : this(Path.Combine(Path.GetTempPath(), "taltedex-test-" + Guid.NewGuid().ToString("N")), setup) { }

    PhoneSession(string dataDirectory, string[] setup)
    {
        DataDirectory = dataDirectory;
        var type = context.LoadFromAssemblyName(new AssemblyName("Device")).GetType("Taltedex.DeviceProgram.Phone")!;
        phone = Activator.CreateInstance(type, DataDirectory, (Action<string>)(line => { lock (output) output.Add(line); }))!;
        execute = type.GetMethod("Execute")!;
        Run(setup);
        type.GetMethod("Start")!.Invoke(phone, null);
    }

    public string DataDirectory { get; }

    /// <summary>Everything the device printed since the session began.</summary>
    public string[] Output { get { lock (output) return output.ToArray(); } }

    /// <summary>Runs command lines; returns what the device printed while they ran.</summary>
    public string[] Run(params string[] lines)
    {
        var start = Output.Length;
        foreach (var line in lines)
        {
            try
            {
                execute.Invoke(phone, new object[] { line });
            }
            catch (TargetInvocationException e)
            {
                throw new InvalidOperationException($"'{line}' failed", e.InnerException);
            }
        }
        return Output.Skip(start).ToArray();
    }

    /// <summary>
    /// Loads the device, the app and their libraries from the test folder into the session's own
    /// context; without this the default context would hand every session its one shared copy.
    /// </summary>
    sealed class PhoneLoadContext : AssemblyLoadContext
    {
        public PhoneLoadContext() : base("phone", isCollectible: true) { }

        protected override Assembly Load(AssemblyName name)
        {
            var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }

    /// <summary>
    /// Turns the phone off and on again on the same data folder, the setup lines run before it
    /// starts; this session ends, the returned one goes on.
    /// </summary>
    public PhoneSession Restart(params string[] setup)
    {
        context.Unload();
        return new PhoneSession(DataDirectory, setup);
    }

    public void Dispose()
    {
        context.Unload();
        try { Directory.Delete(DataDirectory, true); } catch (IOException) { }
    }
}
