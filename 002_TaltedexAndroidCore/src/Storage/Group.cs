/*
 * A named group with a nullable id and a nullable array of Contact references; it carries data
 * only.
 */
using Android.Content;
using Android.Database;

namespace Taltedex.Android.Core.Storage
{
    internal class Group
    {
        internal long? Id
        {
            get;
            set;
        }

        internal string? Name
        {
            get;
            set;
        }

        internal Contact[]? Contacts
        {
            get;
            set;
        }
    }
}
