// Stand-in for the update server of installs outside the store: serves the sideload manifest (XML, as SideloadManifest reads it) and the package file it names.
using System.Net;
using System.Xml.Linq;

namespace Taltedex.Device.Servers
{
	public class UpdateServer : LocalHttpServer
	{
		const string ManifestPath = "/SideloadManifest.xml";
		const string PackagePath = "/Package.apk";

		XDocument? manifest;
		byte [] package = Array.Empty<byte> ();

		/// <summary>The manifest's address: what the app's TALTEDEX_SIDELOAD_MANIFEST_URL is set to.</summary>
		public string ManifestUrl => Url + ManifestPath;

		/// <summary>Publishes a package: the manifest announces it, with notes in one default language, at this server's package address. Until then the manifest is not found.</summary>
		public void SetPackage (byte [] package, int versionNumber, string versionName, int minimumApiLevelRequired, string notes)
		{
			lock (Gate) {
				this.package = package;
				manifest = new XDocument (new XElement ("manifest",
					new XElement ("application",
						new XAttribute ("versionNumber", versionNumber),
						new XAttribute ("versionName", versionName),
						new XAttribute ("minimumApiLevelRequired", minimumApiLevelRequired),
						new XAttribute ("location", Url + PackagePath),
						new XElement ("notes",
							new XElement ("locale", new XAttribute ("languageCode", "en"), new XAttribute ("isDefault", true), notes)))));
			}
		}

		protected override void Answer (HttpListenerRequest request, HttpListenerResponse response)
		{
			if (manifest == null)
				Write (response, 404, "Not found");
			else if (request.Url!.AbsolutePath == ManifestPath)
				Write (response, 200, manifest.ToString (), "application/xml");
			else if (request.Url.AbsolutePath == PackagePath)
				Write (response, 200, package, "application/vnd.android.package-archive");
			else
				Write (response, 404, "Not found");
		}
	}
}
