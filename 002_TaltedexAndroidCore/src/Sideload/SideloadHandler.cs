/*
 * An abstract base that supplies the manifest URL for sideload downloads and keeps the Context it
 * was built with.
 */
using Android.Content;

namespace Taltedex.Android.Core.Sideload;

public abstract class SideloadHandler
{
    protected internal abstract string SideloadManifestUrl { get; }

    protected Context Context { get; private set; }

    protected SideloadHandler(Context context)
    {
        Context = context;
    }
}
