/*
 * Exposes the generated resource designer class under this namespace, so code here can refer to
 * Resource.Layout and similar.
 */
namespace Taltedex.Android.Core
{
    public class Resource : global::_Microsoft.Android.Resource.Designer.Resource { }
}
