/*
 * Declares a flag set of action kinds and an ordered list of configuration sections.
 */
using System;

namespace Taltedex.Android.Core.Configurations
{
    /// <summary>
    /// Flags combine, so Messages | Calls is 0x3 and None means neither.
    /// </summary>
    [Flags]
    enum ConfigurationActionsMode
    {
        None = 0x0,
        Messages = 0x1,
        Calls = 0x2
    }
    enum ConfigurationSection
    {
        Name,
        Actions,
        IncomingSubscriptions,
        Scope,
        FromContacts,
        FromGroups,
        ContactMatches,
        ToSender,
        ToContacts,
        ToGroups,
        OutgoingSubscription,
        StaticContent,
        DynamicContent,
        CallNotificationContent,
        SenderInfo,
        Breaks,
        Simulation,
        Save
    }
}
