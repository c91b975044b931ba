/*
 * An extension method that makes a group name unique among the given groups by appending a counter
 * in parentheses.
 */
using Taltedex.Android.Core.Storage;
using System.Collections.Generic;

/// <summary>
/// Miscellaneous classes
/// </summary>
namespace Taltedex.Android.Core.Groups
{
    internal static class Miscellaneous
    {
        internal static string ConflictFreeName(this string name, List<Storage.Group> others)
        {
            return ConflictFreeName(0, name, others);
        }

        private static string ConflictFreeName(int iterations, string name, List<Storage.Group> others)
        {
            iterations++;
            // The first pass tests the bare name, and later passes add the count. With "Family"
            // and "Family (2)" taken, it returns "Family (3)". Matching is exact and
            // case-sensitive.
            string testName = iterations >= 2 ? $"{name} ({iterations})" : name;
            bool found = false;
            foreach (Storage.Group other in others)
                if (other.Name == testName)
                {
                    found = true;
                    break;
                }

            return found ? ConflictFreeName(iterations, name, others) : testName;
        }
    }
}
