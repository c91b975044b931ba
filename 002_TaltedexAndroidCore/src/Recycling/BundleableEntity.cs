using Android.OS;

namespace Taltedex.Android.Core.Recycling
{
    /// <summary>
    /// Represents an entity that can be bundled, for example to be passed around between different Android intents.
    /// </summary>
    public abstract class BundleableEntity
    {
        /// <summary>
        /// Must write every field that FromBundle reads, using the same keys.
        /// </summary>
        internal abstract Bundle ToBundle();

        internal abstract void FromBundle(Bundle bundle);
    }
}
