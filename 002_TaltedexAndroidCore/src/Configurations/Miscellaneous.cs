/*
 * Helpers for editing configurations: a default completeness for each section, and a way to find a
 * name that no existing configuration already uses by adding a numeric suffix.
 */
using Taltedex.Android.Core.Storage;
using System;
using System.Collections.Generic;

namespace Taltedex.Android.Core.Configurations;

internal static class Miscellaneous
{
    /// <summary>
    /// Sections that return true start out complete before the user touches them. Any value not
    /// listed throws ArgumentException.
    /// </summary>
    internal static bool DefautCompleteStatus(this ConfigurationSection section)
    {
        switch (section)
        {
            case ConfigurationSection.Name: return false;
            case ConfigurationSection.Actions: return false;

            case ConfigurationSection.IncomingSubscriptions: return false;
            case ConfigurationSection.Scope: return true;
            case ConfigurationSection.FromContacts: return false;
            case ConfigurationSection.FromGroups: return false;
            case ConfigurationSection.ContactMatches: return false;

            case ConfigurationSection.ToSender: return true;
            case ConfigurationSection.ToContacts: return false;
            case ConfigurationSection.ToGroups: return false;

            case ConfigurationSection.OutgoingSubscription: return false;
            case ConfigurationSection.StaticContent: return false;
            case ConfigurationSection.DynamicContent: return false;
            case ConfigurationSection.CallNotificationContent: return false;
            case ConfigurationSection.SenderInfo: return true;

            case ConfigurationSection.Breaks: return true;
            case ConfigurationSection.Simulation: return false;
            case ConfigurationSection.Save: return false;

            default: throw new ArgumentException("Invalid ConfigurationSection");
        }
    }



    /// <summary>
    /// Example: with existing names "Work" and "Work (2)", the first pass checks "Work", the second
    /// "Work (2)", and the third returns "Work (3)". No "(1)" is ever produced, and an empty list
    /// returns the name unchanged.
    /// </summary>
    internal static string ConflictFreeName(this string name, List<Storage.Configuration> others)
    {
        return ConflictFreeName(0, name, others);
    }

    private static string ConflictFreeName(int iterations, string name, List<Storage.Configuration> others)
    {
        iterations++;

        // Names are compared with ==, so the match is exact and case-sensitive.
        string nameToCheck = iterations >= 2 ? $"{name} ({iterations})" : name;
        bool clash = false;
        foreach (Storage.Configuration other in others)
        {
            if (other.Name == nameToCheck)
            {
                clash = true;
                break;
            }
        }

        if (!clash)
            return nameToCheck;

        // Recurses once for each taken name, so the depth grows with the number of consecutive
        // suffixes already in use.
        return ConflictFreeName(iterations, name, others);
    }
}
