/*
 * A contact reference made of a nullable numeric id and a nullable resource string.
 */
using Android.Database;

namespace Taltedex.Android.Core.Storage
{
    internal class Contact
    {
        internal long? ContactId
        {
            get;
            set;
        }

        internal string? Resource
        {
            get;
            set;
        }
    }
}
