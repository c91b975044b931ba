// Stand-in for the phone's owner: starts the app on a data folder (the argument, or a new temporary one), then runs the commands read from standard input.
using Taltedex.Device;

var dataDirectory = args.Length > 0 ? args [0] : Path.Combine (Path.GetTempPath (), "taltedex-" + Guid.NewGuid ().ToString ("N"));
var phone = new Phone (dataDirectory, Console.WriteLine);
phone.Start ();
string? line;
while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	try {
		phone.Execute (line);
	} catch (Exception e) {
		Console.WriteLine ($"error: {e.GetType ().Name}: {e.Message}");
	}
}
