using Android.Content;
using Taltedex.Android.Core.Sideload;

namespace Taltedex.Android.Independent.Sideload
{
    class IndependentSideloadHandler : SideloadHandler
    {
        /// <summary>
        /// Manifest read by the update check for installs from outside the store; the setting
        /// TALTEDEX_SIDELOAD_MANIFEST_URL, when present, replaces it.
        /// </summary>
        protected override string SideloadManifestUrl => Environment.GetEnvironmentVariable("TALTEDEX_SIDELOAD_MANIFEST_URL") ?? "https://files.example/SideloadManifest.xml?dl=1";

        /// <summary>
        /// Adds nothing beyond the manifest location; all checking stays in the base.
        /// </summary>
        internal IndependentSideloadHandler(Context context) : base(context)
        {
        }
    }
}
