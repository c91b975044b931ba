// Stand-in for a server on the internet: an HTTP listener on 127.0.0.1 at a free port that answers one request at a time; MailServer and UpdateServer are its kinds.
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Taltedex.Device.Servers
{
	public abstract class LocalHttpServer : IDisposable
	{
		HttpListener? listener;

		/// <summary>Guards the server's state between the requests it answers and the device's calls.</summary>
		protected readonly object Gate = new object ();

		/// <summary>The server's address, "http://127.0.0.1:&lt;port&gt;", once started.</summary>
		public string Url { get; private set; } = "";

		public void Start ()
		{
			var probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			var port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop ();
			Url = $"http://127.0.0.1:{port}";
			listener = new HttpListener ();
			listener.Prefixes.Add (Url + "/");
			listener.Start ();
			Task.Run (Listen);
		}

		async Task Listen ()
		{
			while (listener is HttpListener running && running.IsListening) {
				HttpListenerContext context;
				try {
					context = await running.GetContextAsync ();
				} catch (Exception exception) when (exception is HttpListenerException or ObjectDisposedException) {
					return;
				}
				try {
					lock (Gate)
						Answer (context.Request, context.Response);
				} catch (Exception exception) {
					Write (context.Response, 500, exception.Message);
				} finally {
					context.Response.Close ();
				}
			}
		}

		/// <summary>Answers one request; the path names the endpoint.</summary>
		protected abstract void Answer (HttpListenerRequest request, HttpListenerResponse response);

		protected static void Write (HttpListenerResponse response, int statusCode, string text, string contentType = "text/plain")
			=> Write (response, statusCode, System.Text.Encoding.UTF8.GetBytes (text), contentType + "; charset=utf-8");

		protected static void Write (HttpListenerResponse response, int statusCode, byte [] body, string contentType)
		{
			response.StatusCode = statusCode;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write (body);
		}

		public void Stop ()
		{
			listener?.Close ();
			listener = null;
		}

		public void Dispose () => Stop ();
	}
}
