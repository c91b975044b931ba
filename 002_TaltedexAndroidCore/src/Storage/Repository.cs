/*
 * Persists forwarding configurations, contact groups, forwarded-message records with per-recipient
 * delivery state, one proxy email account, purchases and a forwarding quota in one SQLite file,
 * reached through a lazily created singleton. Every database access runs under one static
 * ReaderWriterLockSlim: loads hold the read lock, saves and deletes the write lock, and change
 * events are raised only after the lock is released. A save upserts the parent row first so its Id
 * exists, then deletes and reinserts the child rows keyed by that Id. Single loads query children
 * per parent, while load-all calls read each child table once and bucket rows by parent id.
 * Purchase and quota records are JSON turned into UTF-8 bytes and passed through the same XOR
 * routine when written and read, with results kept in static caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using Taltedex.Android.Core.Security;
using Java.Lang;
using Org.Json;
using Xamarin.Auth;

namespace Taltedex.Android.Core.Storage
{
    /// <summary>
    ///     Database repository that is local to the app instead of stored on device.
    /// </summary>
    internal class Repository : SQLiteOpenHelper
    {
        /// <summary>
        /// Schema version handed to SQLiteOpenHelper. A new database file gets OnCreate, and a file
        /// stored at a lower version gets OnUpgrade with its old number. Raising this value needs
        /// both a new UpgradeToVersionN step in OnUpgrade and a matching change in OnCreate, or
        /// fresh and upgraded installs end up with different schemas.
        /// </summary>
        private const int                                                      DatabaseVersion      = 6;
        /// <summary>
        /// Name of the database file the helper opens. It is internal rather than private, so other
        /// code in the assembly can refer to the same file name.
        /// </summary>
        internal const string                                                  DatabaseFileName     = "core.db";
        /// <summary>
        /// One lock shared by every operation in the class, including the static caches.
        /// ReaderWriterLockSlim does not allow recursion by default, so a method that already holds
        /// it must not call another locking method. For that reason the private helpers take an
        /// open SQLiteDatabase and never lock.
        /// </summary>
        private static readonly ReaderWriterLockSlim                           SyncLock             = new ReaderWriterLockSlim();
        /// <summary>
        /// Single instance, created by GetInstance the first time it is called.
        /// </summary>
        private static          Repository                                     instance;
        /// <summary>
        /// Table and column names are kept as constants and built into every DDL and query string.
        /// Several readers look columns up by literal strings ("ContactId", "ContactResource",
        /// "GroupId", "Positions", "SentAt") that equal these values, so renaming a column means
        /// updating those literals as well.
        /// </summary>
        private const           string                                         ConfigurationsTableName                                 = "Configurations";
        private const           string                                         ConfigurationId                                         = "ID";
        private const           string                                         ConfigurationName                                       = "Name";
        private const           string                                         ConfigurationIsActive                                   = "IsActive";
        private const           string                                         ConfigurationTargets                                    = "Targets";
        private const           string                                         ConfigurationForwardFromEveryone                        = "ForwardFromEveryone";
        private const           string                                         ConfigurationBounceToSender                             = "BounceToSender";
        private const           string                                         ConfigurationOutgoingSubscriptionId                     = "OutgoingSubscriptionId";
        private const           string                                         ConfigurationFixedMessage                               = "FixedMessage";
        private const           string                                         ConfigurationCallNotificationContent                    = "CallNotificationContent";
        private const           string                                         ConfigurationSenderInfoToAppend                         = "SenderInfoToAppend";
        private const           string                                         ConfigurationIncomingSubscriptionsTableName             = "ConfigurationIncomingSubscriptions";
        private const           string                                         ConfigurationIncomingSubscriptionsConfigurationId       = "ConfigurationId";
        private const           string                                         ConfigurationIncomingSubscriptionsSubscriptionId        = "SubscriptionId";
        private const           string                                         SubstringsTableName                                     = "Substrings";
        private const           string                                         SubstringConfigurationId                                = "ConfigurationId";
        private const           string                                         SubstringFind                                           = "Find";
        private const           string                                         SubstringIsRegex                                        = "IsRegex";
        private const           string                                         SubstringPositions                                      = "Positions";
        private const           string                                         SubstringMode                                           = "Mode";
        private const           string                                         SubstringReplace                                        = "Replace";
        private const           string                                         SubstringOrderIndex                                     = "OrderIndex";
        private const           string                                         ContactMatchesTableName                                 = "ContactMatches";
        private const           string                                         ContactMatchConfigurationId                             = "ConfigurationId";
        private const           string                                         ContactMatchMatch                                       = "Match";
        private const           string                                         ContactMatchPositions                                   = "Positions";
        private const           string                                         BreakSchedulesTableName                                 = "BreakSchedules";
        private const           string                                         BreakScheduleConfigurationId                            = "ConfigurationId";
        private const           string                                         BreakScheduleDays                                       = "Days";
        private const           string                                         BreakScheduleFromTimeHour                               = "FromTimeHour";
        private const           string                                         BreakScheduleFromTimeMinute                             = "FromTimeMinute";
        private const           string                                         BreakScheduleUntilTimeHour                              = "UntilTimeHour";
        private const           string                                         BreakScheduleUntilTimeMinute                            = "UntilTimeMinute";
        private const           string                                         GroupContactsTableName                                  = "GroupContacts";
        private const           string                                         GroupContactsGroupId                                    = "GroupId";
        private const           string                                         GroupContactsContactId                                  = "ContactID";
        private const           string                                         GroupContactsContactResource                            = "ContactResource";
        private const           string                                         ConfigurationContactsTableName                          = "ConfigurationContacts";
        private const           string                                         ConfigurationContactsConfigurationId                    = "ConfigurationId";
        private const           string                                         ConfigurationContactsContactId                          = "ContactId";
        private const           string                                         ConfigurationContactsContactResource                    = "ContactResource";
        private const           string                                         ConfigurationContactsIsFrom                             = "IsFromContact";
        private const           string                                         GroupsTableName                                         = "Groups";
        private const           string                                         GroupId                                                 = "ID";
        private const           string                                         GroupName                                               = "Name";
        private const           string                                         ConfigurationGroupsTableName                            = "ConfigurationGroups";
        private const           string                                         ConfigurationGroupsConfigurationId                      = "ConfigurationId";
        private const           string                                         ConfigurationGroupsGroupId                              = "GroupId";
        private const           string                                         ConfigurationGroupsIsFrom                               = "IsFromGroup";
        private const           string                                         MessagesTableName                                       = "Messages";
        private const           string                                         MessageId                                               = "ID";
        private const           string                                         MessageConfigurationId                                  = "ConfigurationId";
        private const           string                                         MessageIncomingSubscriptionId                           = "IncomingSubscriptionId";
        private const           string                                         MessageContent                                          = "Content";
        private const           string                                         MessageReceivedAt                                       = "ReceivedAt";
        private const           string                                         MessageReceivedFromContactId                            = "ReceivedFromContactId";
        private const           string                                         MessageReceivedFromContactResource                      = "ReceivedFromContactResource";
        private const           string                                         MessageAttachmentsTableName                             = "MessageAttachments";
        private const           string                                         MessageAttachmentsMessageId                             = "MessageId";
        private const           string                                         MessageAttachmentsFileName                              = "FileName";
        private const           string                                         MessageAttachmentsContentType                           = "ContentType";
        private const           string                                         MessageAttachmentsLocation                              = "Location";
        private const           string                                         MessageSmsRecipientsTableName                           = "MessageSmsRecipients";
        private const           string                                         MessageSmsRecipientsId                                  = "ID";
        private const           string                                         MessageSmsRecipientsMessageId                           = "MessageId";
        private const           string                                         MessageSmsRecipientsContactId                           = "ContactId";
        private const           string                                         MessageSmsRecipientsResource                            = "ContactResource";
        private const           string                                         MessageSmsRecipientPartsTableName                       = "MessageSmsRecipientParts";
        private const           string                                         MessageSmsRecipientPartsRecipientId                     = "RecipientId";
        private const           string                                         MessageSmsRecipientPartsPartIndex                       = "PartIndex";
        private const           string                                         MessageSmsRecipientPartsSentAt                          = "SentAt";
        private const           string                                         MessageEmailRecipientsTableName                         = "MessageEmailRecipients";
        private const           string                                         MessageEmailRecipientsMessageId                         = "MessageId";
        private const           string                                         MessageEmailRecipientsContactId                         = "ContactId";
        private const           string                                         MessageEmailRecipientsResource                          = "ContactResource";
        private const           string                                         MessageEmailRecipientsSentAt                            = "SentAt";
        private const           string                                         MessageMmsRecipientsTableName                           = "MessageMmsRecipients";
        private const           string                                         MessageMmsRecipientsMessageId                           = "MessageId";
        private const           string                                         MessageMmsRecipientsContactId                           = "ContactId";
        private const           string                                         MessageMmsRecipientsResource                            = "ContactResource";
        private const           string                                         MessageMmsRecipientsSentAt                              = "SentAt";
        private const           string                                         ProxyEmailAccountTableName                              = "ProxyEmailAccount";
        private const           string                                         ProxyEmailAccountServiceProvider                        = "ServiceProvider";
        private const           string                                         ProxyEmailAccountAccountData                            = "AccountData";
        private const           string                                         PurchasesTableName                                      = "Purchases";
        private const           string                                         PurchasesProductId                                      = "ProductId";
        private const           string                                         PurchasesPurchaseData                                   = "PurchaseData";
        private const           string                                         ForwardingQuotaTableName                                = "ForwardingQuota";
        private const           string                                         ForwardingQuotaData                                     = "QuotaData";
        /// <summary>
        /// XOR key applied by SavePurchase before storing and by ReadPurchase after loading.
        /// Writing and reading must use the same key, and changing it leaves rows already stored
        /// unreadable as JSON.
        /// </summary>
        private static readonly byte[]                                         PurchaseDataKey                                         = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
        private const           string                                         PurchaseTokenProperty                                   = "token";
        private const           string                                         PurchaseIsManualToken                                   = "isManualToken";
        private const           string                                         PurchaseLastRefreshedOnProperty                         = "lastRefreshedOn";
        /// <summary>
        /// Purchases keyed by product id. SavePurchase, GetPurchases and a successful FindPurchase
        /// fill it, and DeletePurchase removes entries. A product that is not found is never
        /// cached, so FindPurchase queries the database again for it each time.
        /// </summary>
        private static readonly Dictionary<string, Purchase>                   PurchasesCache                                          = new Dictionary<string, Purchase>();
        /// <summary>
        /// XOR key for the forwarding quota record, applied when IncreaseForwardingQuota writes and
        /// when GetForwardingQuota reads. The two must use the same key.
        /// </summary>
        private static readonly byte[]                                         ForwardingQuotaDataKey                                  = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
        private const           string                                         ForwardingQuotaCountProperty                            = "count";
        private const           string                                         ForwardingQuotaLastChangedOnProperty                    = "lastChangedOn";
        /// <summary>
        /// Cached quota count. Null means either it has not been loaded yet or no quota row exists.
        /// GetForwardingQuota stores the null from an empty table as well, so in that case the
        /// table is read again on every call.
        /// </summary>
        private static          int?                                           ForwardingQuotaCache;
        /// <summary>
        /// Change notifications. Each one is invoked after the write lock is released, so a handler
        /// can call back into the repository without hitting lock recursion.
        /// </summary>
        internal event          ConfigurationSaved                             OnConfigurationSaved;
        internal event          ConfigurationsDeleted                          OnConfigurationsDeleted;
        internal event          MessageSaved                                   OnMessageSaved;
        internal event          MessagesDeleted                                OnMessagesDeleted;
        internal event          ProxyEmailAccountSet                           OnProxyEmailAccountSet;
        internal event          ProxyEmailAccountDeleted                       OnProxyEmailAccountDeleted;
        internal event          PurchaseSaved                                  OnPurchaseSaved;
        internal event          PurchaseDeleted                                OnPurchaseDeleted;
        internal event          ForwardingQuotaChange                          OnForwardingQuotaChange;

        /// <summary>
        /// Private so the only way to obtain an instance is GetInstance. The null argument is the
        /// cursor factory, so the platform default is used.
        /// </summary>
        private Repository(Context context) : base(context, DatabaseFileName, null, DatabaseVersion)
        {
        }

        /// <summary>
        /// Double-checked creation. The unlocked null test skips the lock once an instance exists,
        /// and the second test under the write lock keeps two racing callers from each building
        /// one. It uses the application context, so no caller needs to supply a Context.
        /// </summary>
        internal static Repository GetInstance()
        {
            if(instance == null) {
                try {
                    SyncLock.EnterWriteLock();

                    if(instance == null) {
                        instance = new Repository(global::Android.App.Application.Context);
                    }
                }
                finally {
                    SyncLock.ExitWriteLock();
                }
            }

            return instance;
        }

        /// <summary>
        /// Run by SQLiteOpenHelper when the database file does not exist yet, on first access to
        /// ReadableDatabase or WritableDatabase. It builds the full version-6 schema in one go, so
        /// it must stay equal to what OnUpgrade produces from any older version. Child tables have
        /// no keys of their own and hold parent ids; only Groups, Configurations, Messages and
        /// MessageSmsRecipients get autoincrement IDs.
        /// </summary>
        public override void OnCreate(SQLiteDatabase db)
        {
            // Group names are unique, so inserting a second group with an existing name makes
            // InsertOrThrow in SaveGroup throw.
            db.ExecSQL($"create table {GroupsTableName} ({GroupId} integer primary key autoincrement, {GroupName} text not null unique)");
            db.ExecSQL($"create table {GroupContactsTableName} ({GroupContactsGroupId} integer not null references {GroupId} ({GroupsTableName}), {GroupContactsContactId} integer null, {GroupContactsContactResource} text not null)");
            // Names are unique, so FindConfiguration returns at most one row. Boolean fields are
            // integers holding 1 or 0. Targets and SenderInfoToAppend hold enum values cast to
            // int, so renumbering those enums changes the meaning of stored rows.
            db.ExecSQL($"create table {ConfigurationsTableName} ({ConfigurationId} integer primary key autoincrement, {ConfigurationName} text not null unique, {ConfigurationIsActive} integer not null, {ConfigurationTargets} integer not null, {ConfigurationForwardFromEveryone} integer not null, {ConfigurationBounceToSender} integer not null, {ConfigurationOutgoingSubscriptionId} integer null, {ConfigurationFixedMessage} text null, {ConfigurationCallNotificationContent} text null, {ConfigurationSenderInfoToAppend} integer not null)");
            db.ExecSQL($"create table {ConfigurationIncomingSubscriptionsTableName} ({ConfigurationIncomingSubscriptionsConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {ConfigurationIncomingSubscriptionsSubscriptionId} integer not null)");
            db.ExecSQL($"create table {ContactMatchesTableName} ({ContactMatchConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {ContactMatchMatch} text not null, {ContactMatchPositions} integer not null)");
            // OrderIndex is stored as given by the caller, and none of the reads in this class
            // sort by it.
            db.ExecSQL($"create table {SubstringsTableName} ({SubstringConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {SubstringFind} text not null, {SubstringIsRegex} integer not null, {SubstringPositions} integer not null, {SubstringMode} integer not null, {SubstringReplace} text null, {SubstringOrderIndex} integer not null)");
            db.ExecSQL($"create table {BreakSchedulesTableName} ({BreakScheduleConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {BreakScheduleDays} integer not null, {BreakScheduleFromTimeHour} integer not null, {BreakScheduleFromTimeMinute} integer not null, {BreakScheduleUntilTimeHour} integer not null, {BreakScheduleUntilTimeMinute} integer not null)");
            db.ExecSQL($"create table {ConfigurationGroupsTableName} ({ConfigurationGroupsConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {ConfigurationGroupsGroupId} integer not null references {GroupId} ({GroupsTableName}), {ConfigurationGroupsIsFrom} integer not null)");
            db.ExecSQL($"create table {ConfigurationContactsTableName} ({ConfigurationContactsConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {ConfigurationContactsContactId} integer null, {ConfigurationContactsContactResource} text not null, {ConfigurationContactsIsFrom} integer not null)");
            // ReceivedAt is a 64-bit integer, read back with GetLong. Sender contact id may be
            // null, but the resource text may not.
            db.ExecSQL($"create table {MessagesTableName} ({MessageId} integer primary key autoincrement, {MessageConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {MessageIncomingSubscriptionId} integer null, {MessageContent} text not null, {MessageReceivedAt} integer not null, {MessageReceivedFromContactId} integer null, {MessageReceivedFromContactResource} text not null)");
            db.ExecSQL($"create table {MessageAttachmentsTableName} ({MessageAttachmentsMessageId} integer not null references {MessageId} ({MessagesTableName}), {MessageAttachmentsFileName} text not null, {MessageAttachmentsContentType} text not null, {MessageAttachmentsLocation} text not null)");
            // SMS recipients are the only recipient table with their own ID, because their part
            // rows point at a recipient row rather than at the message. This lets SaveMessage keep
            // existing recipient rows and their IDs across saves.
            db.ExecSQL($"create table {MessageSmsRecipientsTableName} ({MessageSmsRecipientsId} integer primary key autoincrement, {MessageSmsRecipientsMessageId} integer not null references {MessageId} ({MessagesTableName}), {MessageSmsRecipientsContactId} integer null, {MessageSmsRecipientsResource} text not null)");
            db.ExecSQL($"create table {MessageSmsRecipientPartsTableName} ({MessageSmsRecipientPartsRecipientId} integer not null references {MessageSmsRecipientsId} ({MessageSmsRecipientsTableName}), {MessageSmsRecipientPartsPartIndex} integer not null, {MessageSmsRecipientPartsSentAt} integer null)");
            db.ExecSQL($"create table {MessageEmailRecipientsTableName} ({MessageEmailRecipientsMessageId} integer not null references {MessageId} ({MessagesTableName}), {MessageEmailRecipientsContactId} integer null, {MessageEmailRecipientsResource} text not null, {MessageEmailRecipientsSentAt} integer null)");
            db.ExecSQL($"create table {MessageMmsRecipientsTableName} ({MessageMmsRecipientsMessageId} integer not null references {MessageId} ({MessagesTableName}), {MessageMmsRecipientsContactId} integer null, {MessageMmsRecipientsResource} text not null, {MessageMmsRecipientsSentAt} integer null)");
            // No key. SetProxyEmailAccount empties the table before inserting, which keeps it at
            // no more than one row.
            db.ExecSQL($"create table {ProxyEmailAccountTableName} ({ProxyEmailAccountServiceProvider} integer not null, {ProxyEmailAccountAccountData} text not null)");
            // ProductId is unique, so SavePurchase deletes any existing row for the product before
            // inserting the new one.
            db.ExecSQL($"create table {PurchasesTableName} ({PurchasesProductId} text not null unique, {PurchasesPurchaseData} blob not null)");
            // Holds a single blob row. IncreaseForwardingQuota deletes the old row before it
            // writes the new one.
            db.ExecSQL($"create table {ForwardingQuotaTableName} ({ForwardingQuotaData} blob not null)");
        }

        /// <summary>
        /// Steps are cumulative and run in ascending order, each guarded by the stored version. For
        /// example, a version-1 file runs steps 2 through 6, and a version-4 file runs only 5 and
        /// 6. Each step assumes the schema left by the one before it, so steps must not be
        /// reordered. newVersion is not consulted.
        /// </summary>
        public override void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            if(oldVersion < 2) {
                UpgradeToVersion2(db);
            }

            if(oldVersion < 3) {
                UpgradeToVersion3(db);
            }

            if(oldVersion < 4) {
                UpgradeToVersion4(db);
            }

            if(oldVersion < 5) {
                UpgradeToVersion5(db);
            }

            if(oldVersion < 6) {
                UpgradeToVersion6(db);
            }
        }

        /// <summary>
        /// Adds the incoming-subscription link table and nullable subscription id columns. Nullable
        /// columns can be added with ALTER TABLE, so existing rows simply hold NULL.
        /// </summary>
        private void UpgradeToVersion2(SQLiteDatabase db)
        {
            db.ExecSQL($"create table {ConfigurationIncomingSubscriptionsTableName} ({ConfigurationIncomingSubscriptionsConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {ConfigurationIncomingSubscriptionsSubscriptionId} integer not null)");
            db.ExecSQL($"alter table {ConfigurationsTableName} add column {ConfigurationOutgoingSubscriptionId} integer null;");
            db.ExecSQL($"alter table {MessagesTableName} add column {MessageIncomingSubscriptionId} integer null;");
            db.ExecSQL($"alter table MmsDownloadJobs add column {MessageIncomingSubscriptionId} integer null;");
        }

        /// <summary>
        /// Adds the ContactMatches table. Configurations that already exist start with no contact
        /// matches.
        /// </summary>
        private void UpgradeToVersion3(SQLiteDatabase db)
        {
            db.ExecSQL($"create table {ContactMatchesTableName} ({ContactMatchConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {ContactMatchMatch} text not null, {ContactMatchPositions} integer not null)");
        }

        /// <summary>
        /// SQLite rejects adding a NOT NULL column without a default, so BounceToSender gets
        /// default 0 and every existing configuration reads back as false. The text column is added
        /// nullable and then set to 'Call Received' for existing rows whose Targets value is 4, 5,
        /// 6 or 7.
        /// </summary>
        private void UpgradeToVersion4(SQLiteDatabase db)
        {
            db.ExecSQL($"alter table {ConfigurationsTableName} add column {ConfigurationBounceToSender} integer not null default 0;");
            db.ExecSQL($"alter table {ConfigurationsTableName} add column {ConfigurationCallNotificationContent} text null;");
            db.ExecSQL($"update {ConfigurationsTableName} set {ConfigurationCallNotificationContent} = 'Call Received' where Targets = 4 or Targets = 5 or Targets = 6 or Targets = 7;");
        }

        /// <summary>
        /// Adds two NOT NULL columns by rebuilding the table: create a _Temp copy with the new
        /// layout, copy rows with IsRegex and OrderIndex both set to 0, drop the old table, then
        /// rename. After this step, every substring that existed before it is non-regex and has
        /// OrderIndex 0.
        /// </summary>
        private void UpgradeToVersion5(SQLiteDatabase db)
        {
            db.ExecSQL($"create table {SubstringsTableName}_Temp ({SubstringConfigurationId} integer not null references {ConfigurationId} ({ConfigurationsTableName}), {SubstringFind} text not null, {SubstringIsRegex} integer not null, {SubstringPositions} integer not null, {SubstringMode} integer not null, {SubstringReplace} text null, {SubstringOrderIndex} integer not null)");
            db.ExecSQL($"insert into {SubstringsTableName}_Temp ({SubstringConfigurationId}, {SubstringFind}, {SubstringIsRegex}, {SubstringPositions}, {SubstringMode}, {SubstringReplace}, {SubstringOrderIndex}) select {SubstringConfigurationId}, {SubstringFind}, 0 as {SubstringIsRegex}, {SubstringPositions}, {SubstringMode}, {SubstringReplace}, 0 as {SubstringOrderIndex} from {SubstringsTableName}");
            db.ExecSQL($"drop table {SubstringsTableName}");
            db.ExecSQL($"alter table {SubstringsTableName}_Temp rename to {SubstringsTableName}");
        }

        /// <summary>
        /// Rebuilds the three recipient-state tables with the same create, copy, drop and rename
        /// pattern, so their definitions match OnCreate, with SentAt a nullable integer. All
        /// columns are copied across, so no recipient rows or sent timestamps are lost. SMS parts
        /// are rebuilt first, then email recipients, then MMS recipients.
        /// </summary>
        private void UpgradeToVersion6(SQLiteDatabase db)
        {
            db.ExecSQL($"create table {MessageSmsRecipientPartsTableName}_Temp ({MessageSmsRecipientPartsRecipientId} integer not null references {MessageSmsRecipientsId} ({MessageSmsRecipientsTableName}), {MessageSmsRecipientPartsPartIndex} integer not null, {MessageSmsRecipientPartsSentAt} integer null)");
            db.ExecSQL($"insert into {MessageSmsRecipientPartsTableName}_Temp ({MessageSmsRecipientPartsRecipientId}, {MessageSmsRecipientPartsPartIndex}, {MessageSmsRecipientPartsSentAt}) select {MessageSmsRecipientPartsRecipientId}, {MessageSmsRecipientPartsPartIndex}, {MessageSmsRecipientPartsSentAt} from {MessageSmsRecipientPartsTableName}");
            db.ExecSQL($"drop table {MessageSmsRecipientPartsTableName}");
            db.ExecSQL($"alter table {MessageSmsRecipientPartsTableName}_Temp rename to {MessageSmsRecipientPartsTableName}");

            db.ExecSQL($"create table {MessageEmailRecipientsTableName}_Temp ({MessageEmailRecipientsMessageId} integer not null references {MessageId} ({MessagesTableName}), {MessageEmailRecipientsContactId} integer null, {MessageEmailRecipientsResource} text not null, {MessageEmailRecipientsSentAt} integer null)");
            db.ExecSQL($"insert into {MessageEmailRecipientsTableName}_Temp ({MessageEmailRecipientsMessageId}, {MessageEmailRecipientsContactId}, {MessageEmailRecipientsResource}, {MessageEmailRecipientsSentAt}) select {MessageEmailRecipientsMessageId}, {MessageEmailRecipientsContactId}, {MessageEmailRecipientsResource}, {MessageEmailRecipientsSentAt} from {MessageEmailRecipientsTableName}");
            db.ExecSQL($"drop table {MessageEmailRecipientsTableName}");
            db.ExecSQL($"alter table {MessageEmailRecipientsTableName}_Temp rename to {MessageEmailRecipientsTableName}");

            db.ExecSQL($"create table {MessageMmsRecipientsTableName}_Temp ({MessageMmsRecipientsMessageId} integer not null references {MessageId} ({MessagesTableName}), {MessageMmsRecipientsContactId} integer null, {MessageMmsRecipientsResource} text not null, {MessageMmsRecipientsSentAt} integer null)");
            db.ExecSQL($"insert into {MessageMmsRecipientsTableName}_Temp ({MessageMmsRecipientsMessageId}, {MessageMmsRecipientsContactId}, {MessageMmsRecipientsResource}, {MessageMmsRecipientsSentAt}) select {MessageMmsRecipientsMessageId}, {MessageMmsRecipientsContactId}, {MessageMmsRecipientsResource}, {MessageMmsRecipientsSentAt} from {MessageMmsRecipientsTableName}");
            db.ExecSQL($"drop table {MessageMmsRecipientsTableName}");
            db.ExecSQL($"alter table {MessageMmsRecipientsTableName}_Temp rename to {MessageMmsRecipientsTableName}");
        }

        /// <summary>
        /// Saves a group and its member list under the write lock. A group without an Id is
        /// inserted, and the new row id is written back into group.Id. A group with an Id is
        /// updated, and ArgumentException is thrown if no row has that Id. The contact rows are
        /// then replaced wholesale, so group.Contacts must not be null and becomes the complete
        /// membership. No event is raised for groups.
        /// </summary>
        internal void SaveGroup(Group group)
        {
            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;

                using(var values = new ContentValues()) {
                    values.Put(GroupName, group.Name);

                    // The branch is chosen by Id presence alone. A caller that wants to create a
                    // new group must leave Id null, and a stale Id leads to the exception below.
                    if(!group.Id.HasValue) {
                        long groupId = db.InsertOrThrow(GroupsTableName, null, values);
                        group.Id = groupId;
                    }
                    else if(db.Update(GroupsTableName, values, $"{GroupId} = ?", new string[] { group.Id.ToString() }) == 0) {
                        // Update returns the number of rows changed. Zero means the Id does not
                        // exist, and the contacts are not touched in that case.
                        throw new ArgumentException("Group ID not found");
                    }
                }

                // Delete and reinsert all contacts into group.
                {
                    // Deleting first means saving the same group twice leaves one copy of each
                    // contact rather than two. For a group that was just inserted this deletes
                    // nothing.
                    db.Delete(GroupContactsTableName, $"{GroupContactsGroupId} = ?", new[] { group.Id.ToString() });

                    foreach(var contact in group.Contacts) {
                        using(var values = new ContentValues()) {
                            values.Put(GroupContactsGroupId, group.Id.Value);
                            // PutNullable writes SQL NULL when the contact has no id. The resource
                            // column is NOT NULL, so a null Resource makes the insert throw.
                            values.PutNullable(GroupContactsContactId, contact.ContactId);
                            values.Put(GroupContactsContactResource, contact.Resource);
                            db.InsertOrThrow(GroupContactsTableName, null, values);
                        }
                    }
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns default(Group) when no row has the id. When the group exists, its contacts are
        /// loaded through GetGroupContacts on the same database handle while the read lock is still
        /// held, since that helper does not lock.
        /// </summary>
        internal Group GetGroup(long groupId)
        {
            try {
                SyncLock.EnterReadLock();

                var db    = ReadableDatabase;
                var group = default(Group);

                using(var cursor = db.RawQuery($"select {GroupId}, {GroupName} from {GroupsTableName} where {GroupId} = ?", new[] { groupId.ToString() })) {
                    if(cursor.MoveToNext()) {
                        group = ReadGroup(cursor);
                    }

                    // The cursor is closed explicitly before the using block disposes it, so it is
                    // released before the contacts query runs.
                    cursor.Close();
                }

                if(group != null) {
                    // Contacts are filled in only after the group cursor is closed, so at most one
                    // cursor is open at a time.
                    group.Contacts = GetGroupContacts(db, group.Id.Value);
                }

                return group;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Loads every group with exactly two queries, however many groups exist: one for the
        /// groups and one for all group-contact rows. Contact rows are bucketed by group id. For
        /// example, groups 1 and 2 with contact rows (1,a), (2,b), (1,c) yield group 1 = [a, c] and
        /// group 2 = [b]. Each contact row must belong to a group returned by the first query, or
        /// the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        internal Group[] GetGroups()
        {
            try {
                SyncLock.EnterReadLock();

                var    db        = ReadableDatabase;
                var    groups    = new List<Group>();
                var    contacts  = new Dictionary<long, List<Contact>>();
                Group  group;
                Contact contact;

                using(var cursor = db.RawQuery($"select {GroupId}, {GroupName} from {GroupsTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        group = ReadGroup(cursor);
                        groups.Add(group);
                        // Every group gets an empty bucket up front, so a group with no contact
                        // rows ends with an empty array rather than null.
                        contacts[group.Id.Value] = new List<Contact>();
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {GroupContactsGroupId}, {GroupContactsContactId}, {GroupContactsContactResource} from {GroupContactsTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        // Column 0 is GroupId because of the order of the select list.
                        // ReadGroupContact then reads the remaining columns by name, so the select
                        // must also include ContactID and ContactResource.
                        var groupId = cursor.GetLong(0);
                        contact = ReadGroupContact(cursor);
                        contacts[groupId].Add(contact);
                    }
                    

                    cursor.Close();
                }

                // Turns each bucket into the group's Contacts array. Contacts keep the order in
                // which the cursor returned them.
                foreach(var t in groups) {
                    var c = contacts[t.Id.Value];
                    t.Contacts = c.ToArray();
                }

                return groups.ToArray();
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Exact, case-sensitive text match on the unique Name column, so at most one group is
        /// found. Returns default(Group) when nothing matches, and otherwise loads contacts as
        /// GetGroup does.
        /// </summary>
        internal Group FindGroup(string name)
        {
            try {
                SyncLock.EnterReadLock();

                var db    = ReadableDatabase;
                var group = default(Group);

                using(var cursor = db.RawQuery($"select {GroupId}, {GroupName} from {GroupsTableName} where {GroupsTableName}.Name = ?", new[] { name })) {
                    if(cursor.MoveToNext()) {
                        group = ReadGroup(cursor);
                    }

                    cursor.Close();
                }

                if(group != null) {
                    group.Contacts = GetGroupContacts(db, group.Id.Value);
                }

                return group;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        private Group ReadGroup(ICursor cursor)
        {
            // Reads by column name, so any query passed here must select both ID and Name, in any
            // order.
            var group = new Group {
                Id   = cursor.GetLong(GroupId),
                Name = cursor.GetString(GroupName)
            };

            return group;
        }

        private Contact[] GetGroupContacts(SQLiteDatabase db, long groupId)
        {
            // Caller supplies the open database and holds the lock. A group with no contact rows
            // produces a zero-length array.
            using(var cursor = db.RawQuery($"select {GroupContactsContactId}, {GroupContactsContactResource} from {GroupContactsTableName} where {GroupContactsGroupId} = ?", new[] { groupId.ToString() })) {
                // The array is sized from the cursor's row count before any rows are read, so the
                // loop writes every slot exactly once.
                int       count    = cursor.Count;
                var       contacts = new Contact[count];

                // For some reason, cursor.MoveNext returns false after arbitrary many
                // calls to cursor.MoveNext. Move to fixed position by index instead.
                for(int i = 0; i < count; i++) {
                    cursor.MoveToPosition(i);
                    var contact = ReadGroupContact(cursor);
                    contacts[i] = contact;
                }

                cursor.Close();
                return contacts;
            }
        }

        /// <summary>
        /// Shared by GetGroups and GetGroupContacts. Both select ContactID and ContactResource,
        /// which this method reads by name.
        /// </summary>
        private Contact ReadGroupContact(ICursor cursor)
        {
            var contact = new Contact {
                ContactId = cursor.GetNullableLong(GroupContactsContactId),
                Resource  = cursor.GetString(GroupContactsContactResource)
            };

            return contact;
        }

        /// <summary>
        /// An empty id list returns immediately, without taking the lock. Rows that refer to the
        /// groups are removed first (configuration links, then member contacts), and the group rows
        /// last. This way no ConfigurationGroups or GroupContacts row is left pointing at a deleted
        /// group. No event is raised.
        /// </summary>
        internal void DeleteGroups(params long[] ids)
        {
            if(ids.Length > 0) {
                try {
                    SyncLock.EnterWriteLock();

                    var db           = WritableDatabase;
                    // Placeholders and arguments are both built from the same ids array, so the
                    // parameter markers and the bound values line up one to one. The same pair is
                    // reused for all three deletes.
                    var placeholders = ids.ToPlaceholders();
                    var args         = ids.ToStringArray();
                    db.Delete(ConfigurationGroupsTableName, $"{ConfigurationGroupsGroupId} in ({placeholders})", args);
                    db.Delete(GroupContactsTableName, $"{GroupContactsGroupId} in ({placeholders})", args);
                    db.Delete(GroupsTableName, $"{GroupId} in ({placeholders})", args);
                }
                finally {
                    SyncLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Saves a configuration and all six kinds of child rows under one write lock. The parent
        /// row is inserted when Id is null, and the new id is written back before any child uses
        /// Id.Value. An Id with no matching row throws ArgumentException before any child is
        /// touched. Every collection property must be non-null, because each is enumerated. After
        /// the lock is released, OnConfigurationSaved receives the same object with its Id set.
        /// </summary>
        internal void SaveConfiguration(Configuration configuration)
        {
            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;

                // Inserts and updates use the same ContentValues, so every column is written on
                // both paths.
                using(var values = new ContentValues()) {
                    values.Put(ConfigurationName, configuration.Name);
                    // Booleans are stored as 1 or 0. ReadConfiguration turns them back with == 1.
                    values.Put(ConfigurationIsActive, configuration.IsActive);
                    // Enums are stored as their int value and cast back on read, so the numeric
                    // values of Target and SenderInfoAppend must stay stable.
                    values.Put(ConfigurationTargets, (int) configuration.Targets);
                    values.Put(ConfigurationForwardFromEveryone, configuration.ForwardFromEveryone);
                    values.Put(ConfigurationBounceToSender, configuration.BounceToSender);
                    // Null subscription id is stored as SQL NULL and read back as null by
                    // GetNullableInt.
                    values.PutNullable(ConfigurationOutgoingSubscriptionId, configuration.OutgoingSubscriptionId);
                    // FixedMessage and CallNotificationContent are nullable columns, so null
                    // values are stored as NULL.
                    values.Put(ConfigurationFixedMessage, configuration.FixedMessage);
                    values.Put(ConfigurationCallNotificationContent, configuration.CallNotificationContent);
                    values.Put(ConfigurationSenderInfoToAppend, (int) configuration.SenderInfoToAppend);

                    if(!configuration.Id.HasValue) {
                        long configurationId = db.InsertOrThrow(ConfigurationsTableName, null, values);
                        configuration.Id = configurationId;
                    }
                    else if(db.Update(ConfigurationsTableName, values, $"{ConfigurationId} = ?", new string[] { configuration.Id.ToString() }) == 0) {
                        throw new ArgumentException("Configuration ID not found");
                    }
                }

                // Incoming subscription ids are replaced wholesale. An empty
                // IncomingSubscriptionIds leaves the configuration with no rows in this table.
                db.Delete(ConfigurationIncomingSubscriptionsTableName, $"{ConfigurationIncomingSubscriptionsConfigurationId} = ?", new[] { configuration.Id.ToString() });

                foreach(var subscriptionId in configuration.IncomingSubscriptionIds) {
                    using(var values = new ContentValues()) {
                        values.Put(ConfigurationIncomingSubscriptionsConfigurationId, configuration.Id.Value);
                        values.Put(ConfigurationIncomingSubscriptionsSubscriptionId, subscriptionId);
                        db.InsertOrThrow(ConfigurationIncomingSubscriptionsTableName, null, values);
                    }
                }

                // Delete and reinsert contacts matching this configuration.
                {
                    // From and to contacts share one table and are told apart by IsFromContact.
                    // One delete clears both sides before the two loops reinsert them.
                    db.Delete(ConfigurationContactsTableName, $"{ConfigurationContactsConfigurationId} = ?", new[] { configuration.Id.ToString() });

                    foreach(var contact in configuration.FromContacts) {
                        using(var values = new ContentValues()) {
                            values.Put(ConfigurationContactsConfigurationId, configuration.Id.Value);
                            // True marks a from contact, false a to contact. Reads filter with
                            // IsFromContact = 1 or = 0, matching the 1/0 stored here.
                            values.Put(ConfigurationContactsIsFrom, true);
                            values.PutNullable(ConfigurationContactsContactId, contact.ContactId);
                            values.Put(ConfigurationContactsContactResource, contact.Resource);
                            db.InsertOrThrow(ConfigurationContactsTableName, null, values);
                        }
                    }

                    foreach(var contact in configuration.ToContacts) {
                        using(var values = new ContentValues()) {
                            values.Put(ConfigurationContactsConfigurationId, configuration.Id.Value);
                            values.Put(ConfigurationContactsIsFrom, false);
                            values.PutNullable(ConfigurationContactsContactId, contact.ContactId);
                            values.Put(ConfigurationContactsContactResource, contact.Resource);
                            db.InsertOrThrow(ConfigurationContactsTableName, null, values);
                        }
                    }
                }

                // Delete and reinsert groups matching this configuration.
                {
                    // Group links are handled like contacts: one delete for both sides, then from
                    // links with IsFromGroup true and to links with false. Group ids are stored
                    // without checking that the groups exist.
                    db.Delete(ConfigurationGroupsTableName, $"{ConfigurationGroupsConfigurationId} = ?", new[] { configuration.Id.ToString() });

                    foreach(var groupId in configuration.FromGroupIds) {
                        using(var values = new ContentValues()) {
                            values.Put(ConfigurationGroupsConfigurationId, configuration.Id.Value);
                            values.Put(ConfigurationGroupsGroupId, groupId);
                            values.Put(ConfigurationGroupsIsFrom, true);
                            db.InsertOrThrow(ConfigurationGroupsTableName, null, values);
                        }
                    }

                    foreach(var groupId in configuration.ToGroupIds) {
                        using(var values = new ContentValues()) {
                            values.Put(ConfigurationGroupsConfigurationId, configuration.Id.Value);
                            values.Put(ConfigurationGroupsGroupId, groupId);
                            values.Put(ConfigurationGroupsIsFrom, false);
                            db.InsertOrThrow(ConfigurationGroupsTableName, null, values);
                        }
                    }
                }

                // Delete and reinsert contact matches for this configuration
                {
                    // Contact-match rows are replaced wholesale for this configuration.
                    db.Delete(ContactMatchesTableName, $"{ContactMatchConfigurationId} = ?", new[] { configuration.Id.ToString() });

                    foreach(var contactMatch in configuration.ContactMatches) {
                        using(var values = new ContentValues()) {
                            values.Put(ContactMatchConfigurationId, configuration.Id.Value);
                            // The Match column is NOT NULL, so a null Match is stored as an empty
                            // string and comes back as "" rather than null.
                            values.Put(ContactMatchMatch, contactMatch.Match ?? string.Empty);
                            values.Put(ContactMatchPositions, (int) contactMatch.MatchPositions);
                            db.InsertOrThrow(ContactMatchesTableName, null, values);
                        }
                    }
                }
                
                // Delete and reinsert substrings for this configuration
                {
                    // Substring rows are replaced wholesale for this configuration.
                    db.Delete(SubstringsTableName, $"{SubstringConfigurationId} = ?", new[] { configuration.Id.ToString() });

                    foreach(var substring in configuration.Substrings) {
                        using(var values = new ContentValues()) {
                            values.Put(SubstringConfigurationId, configuration.Id.Value);
                            // Find is NOT NULL, so null becomes an empty string. Replace is
                            // nullable and is stored as given.
                            values.Put(SubstringFind, substring.Find ?? string.Empty);
                            values.Put(SubstringIsRegex, substring.IsRegex);
                            values.Put(SubstringPositions, (int) substring.FindPositions);
                            values.Put(SubstringMode, (int) substring.FindMode);
                            values.Put(SubstringReplace, substring.Replace);
                            // OrderIndex is stored exactly as the caller set it. None of the loads
                            // here sort by it, so a consumer that needs ordering has to sort on
                            // this value itself.
                            values.Put(SubstringOrderIndex, substring.OrderIndex);
                            db.InsertOrThrow(SubstringsTableName, null, values);
                        }
                    }
                }

                // Delete and reinsert break schedules for this configuration
                {
                    // Break schedules are replaced wholesale for this configuration.
                    db.Delete(BreakSchedulesTableName, $"{BreakScheduleConfigurationId} = ?", new[] { configuration.Id.ToString() });

                    foreach(var breakSchedule in configuration.BreakSchedules) {
                        using(var values = new ContentValues()) {
                            values.Put(BreakScheduleConfigurationId, configuration.Id.Value);
                            values.Put(BreakScheduleDays, (int) breakSchedule.OnDays);
                            // Hours and minutes are stored as given, with no range check here.
                            // Days is the OnDays enum cast to int.
                            values.Put(BreakScheduleFromTimeHour, breakSchedule.FromHour);
                            values.Put(BreakScheduleFromTimeMinute, breakSchedule.FromMinute);
                            values.Put(BreakScheduleUntilTimeHour, breakSchedule.ToHour);
                            values.Put(BreakScheduleUntilTimeMinute, breakSchedule.ToMinute);
                            db.InsertOrThrow(BreakSchedulesTableName, null, values);
                        }
                    }
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            // Raised outside the lock, so a handler may call GetConfiguration or other locking
            // methods.
            OnConfigurationSaved?.Invoke(configuration);
        }

        /// <summary>
        /// Loads one configuration by id, then fills the eight child collections with one query
        /// each, on the same database handle and under the same read lock. Returns
        /// default(Configuration) when the id does not exist, and then no child queries run.
        /// </summary>
        internal Configuration GetConfiguration(long id)
        {
            try {
                SyncLock.EnterReadLock();

                var db            = ReadableDatabase;
                var configuration = default(Configuration);

                // The select list must cover every column ReadConfiguration reads by name. The
                // same list is repeated in GetConfigurations and FindConfiguration.
                using(var cursor = db.RawQuery($"select {ConfigurationId}, {ConfigurationName}, {ConfigurationIsActive}, {ConfigurationTargets}, {ConfigurationForwardFromEveryone}, {ConfigurationBounceToSender}, {ConfigurationOutgoingSubscriptionId}, {ConfigurationFixedMessage}, {ConfigurationCallNotificationContent}, {ConfigurationSenderInfoToAppend} from {ConfigurationsTableName} where {ConfigurationId} = ?", new[] { id.ToString() })) {
                    if(cursor.MoveToNext()) {
                        configuration = ReadConfiguration(cursor);
                    }

                    cursor.Close();
                }

                if(configuration != null) {
                    // Contacts and group ids are each loaded twice, once per IsFrom flag, so from
                    // and to end up in separate arrays.
                    configuration.IncomingSubscriptionIds = GetConfigurationIncomingSubscriptionIds(db, configuration.Id.Value);
                    configuration.FromContacts = GetConfigurationContacts(db, configuration.Id.Value, true);
                    configuration.ToContacts = GetConfigurationContacts(db, configuration.Id.Value, false);
                    configuration.FromGroupIds = GetConfigurationGroupIds(db, configuration.Id.Value, true);
                    configuration.ToGroupIds = GetConfigurationGroupIds(db, configuration.Id.Value, false);
                    configuration.ContactMatches = GetConfigurationContactMatches(db, configuration.Id.Value);
                    configuration.Substrings = GetConfigurationSubstrings(db, configuration.Id.Value);
                    configuration.BreakSchedules = GetConfigurationBreakSchedules(db, configuration.Id.Value);
                }

                return configuration;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Loads every configuration with nine queries in total, however many configurations exist:
        /// the configurations themselves, then one query per child table or per from/to side. Child
        /// rows are bucketed by configuration id. Every child row must belong to a configuration
        /// returned by the first query, or its bucket lookup throws KeyNotFoundException.
        /// </summary>
        internal Configuration[] GetConfigurations()
        {
            try {
                SyncLock.EnterReadLock();

                var db            = ReadableDatabase;
                var configurations = new List<Configuration>();
                var incomingSubscriptionIds = new Dictionary<long, List<int>>();
                var fromContacts = new Dictionary<long, List<Contact>>();
                var fromGroupIds = new Dictionary<long, List<long>>();
                var toContacts = new Dictionary<long, List<Contact>>();
                var toGroupIds = new Dictionary<long, List<long>>();
                var contactMatches = new Dictionary<long, List<ContactMatch>>();
                var substrings = new Dictionary<long, List<Substring>>();
                var breakSchedules = new Dictionary<long, List<BreakSchedule>>();
                Configuration configuration;
                Contact contact;
                ContactMatch contactMatch;
                Substring substring;
                BreakSchedule breakSchedule;

                // The first query fixes the set of configurations. The child queries below are not
                // filtered and rely on their rows matching these ids.
                using(var cursor = db.RawQuery($"select {ConfigurationId}, {ConfigurationName}, {ConfigurationIsActive}, {ConfigurationTargets}, {ConfigurationForwardFromEveryone}, {ConfigurationBounceToSender}, {ConfigurationOutgoingSubscriptionId}, {ConfigurationFixedMessage}, {ConfigurationCallNotificationContent}, {ConfigurationSenderInfoToAppend} from {ConfigurationsTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        configuration = ReadConfiguration(cursor);
                        configurations.Add(configuration);

                        var configurationId = configuration.Id.Value;
                        // Empty buckets are created for every child kind, so a configuration with
                        // no rows of some kind ends up with an empty array, and the bucket lookups
                        // below find a key.
                        incomingSubscriptionIds[configurationId] = new List<int>();
                        fromContacts[configurationId] = new List<Contact>();
                        fromGroupIds[configurationId] = new List<long>();
                        toContacts[configurationId] = new List<Contact>();
                        toGroupIds[configurationId] = new List<long>();
                        contactMatches[configurationId] = new List<ContactMatch>();
                        substrings[configurationId] = new List<Substring>();
                        breakSchedules[configurationId] = new List<BreakSchedule>();
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {ConfigurationIncomingSubscriptionsConfigurationId}, {ConfigurationIncomingSubscriptionsSubscriptionId} from {ConfigurationIncomingSubscriptionsTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        // Column 0 is ConfigurationId because of the select order. The
                        // subscription id is then read by column name.
                        long configurationId = cursor.GetLong(0);
                        int subscriptionId  = ReadConfigurationIncomingSubscriptionId(cursor);
                        incomingSubscriptionIds[configurationId].Add(subscriptionId);
                    }

                    cursor.Close();
                }

                // From contacts only. The literal 1 matches the value stored when
                // SaveConfiguration puts true.
                using(var cursor = db.RawQuery($"select {ConfigurationContactsConfigurationId}, {ConfigurationContactsContactId}, {ConfigurationContactsContactResource} from {ConfigurationContactsTableName} where {ConfigurationContactsIsFrom} = 1", null)) {
                    while(cursor.MoveToNext()) {
                        var configurationId = cursor.GetLong(0);
                        contact = ReadConfigurationContact(cursor);
                        fromContacts[configurationId].Add(contact);
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {ConfigurationGroupsConfigurationId}, {ConfigurationGroupsGroupId} from {ConfigurationGroupsTableName} where {ConfigurationGroupsIsFrom} = 1", null)) {
                    while(cursor.MoveToNext()) {
                        var configurationId = cursor.GetLong(0);
                        var groupId         = cursor.GetLong(1);
                        fromGroupIds[configurationId].Add(groupId);
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {ConfigurationContactsConfigurationId}, {ConfigurationContactsContactId}, {ConfigurationContactsContactResource} from {ConfigurationContactsTableName} where {ConfigurationContactsIsFrom} = 0", null)) {
                    while(cursor.MoveToNext()) {
                        var configurationId = cursor.GetLong(0);
                        contact = ReadConfigurationContact(cursor);
                        toContacts[configurationId].Add(contact);
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {ConfigurationGroupsConfigurationId}, {ConfigurationGroupsGroupId} from {ConfigurationGroupsTableName} where {ConfigurationGroupsIsFrom} = 0", null)) {
                    while(cursor.MoveToNext()) {
                        var configurationId = cursor.GetLong(0);
                        var groupId         = cursor.GetLong(1);
                        toGroupIds[configurationId].Add(groupId);
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {ContactMatchConfigurationId}, {ContactMatchMatch}, {ContactMatchPositions} from {ContactMatchesTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        long configurationId = cursor.GetLong(0);
                        contactMatch = ReadContactMatch(cursor);
                        contactMatches[configurationId].Add(contactMatch);
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {SubstringConfigurationId}, {SubstringFind}, {SubstringIsRegex}, {SubstringPositions}, {SubstringMode}, {SubstringReplace}, {SubstringOrderIndex} from {SubstringsTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        long configurationId = cursor.GetLong(0);
                        substring = ReadSubstring(cursor);
                        substrings[configurationId].Add(substring);
                    }

                    cursor.Close();
                }

                using(var cursor = db.RawQuery($"select {BreakScheduleConfigurationId}, {BreakScheduleDays}, {BreakScheduleFromTimeHour}, {BreakScheduleFromTimeMinute}, {BreakScheduleUntilTimeHour}, {BreakScheduleUntilTimeMinute} from {BreakSchedulesTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        long configurationId = cursor.GetLong(0);
                        breakSchedule = ReadBreakSchedule(cursor);
                        breakSchedules[configurationId].Add(breakSchedule);
                    }

                    cursor.Close();
                }

                // Copies each bucket into the configuration's array properties. Within each array,
                // rows keep the cursor order.
                foreach(var configuration1 in configurations) {
                    var configurationId = configuration1.Id.Value;
                    configuration1.IncomingSubscriptionIds = incomingSubscriptionIds[configurationId].ToArray();
                    configuration1.FromContacts = fromContacts[configurationId].ToArray();
                    configuration1.FromGroupIds = fromGroupIds[configurationId].ToArray();
                    configuration1.ToContacts = toContacts[configurationId].ToArray();
                    configuration1.ToGroupIds = toGroupIds[configurationId].ToArray();
                    configuration1.ContactMatches = contactMatches[configurationId].ToArray();
                    configuration1.Substrings = substrings[configurationId].ToArray();
                    configuration1.BreakSchedules = breakSchedules[configurationId].ToArray();
                }

                return configurations.ToArray();
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        internal Configuration FindConfiguration(string name)
        {
            try {
                SyncLock.EnterReadLock();

                var db            = ReadableDatabase;
                var configuration = default(Configuration);

                // Matches the unique Name column exactly, so at most one configuration is found.
                // Children load the same way as in GetConfiguration.
                using(var cursor = db.RawQuery($"select {ConfigurationId}, {ConfigurationName}, {ConfigurationIsActive}, {ConfigurationTargets}, {ConfigurationForwardFromEveryone}, {ConfigurationBounceToSender}, {ConfigurationOutgoingSubscriptionId}, {ConfigurationFixedMessage}, {ConfigurationCallNotificationContent}, {ConfigurationSenderInfoToAppend} from {ConfigurationsTableName} where {ConfigurationName} = ?", new[] { name })) {
                    if(cursor.MoveToNext()) {
                        configuration = ReadConfiguration(cursor);
                    }

                    cursor.Close();
                }

                if(configuration != null) {
                    configuration.IncomingSubscriptionIds = GetConfigurationIncomingSubscriptionIds(db, configuration.Id.Value);
                    configuration.FromContacts = GetConfigurationContacts(db, configuration.Id.Value, true);
                    configuration.ToContacts = GetConfigurationContacts(db, configuration.Id.Value, false);
                    configuration.FromGroupIds = GetConfigurationGroupIds(db, configuration.Id.Value, true);
                    configuration.ToGroupIds = GetConfigurationGroupIds(db, configuration.Id.Value, false);
                    configuration.ContactMatches = GetConfigurationContactMatches(db, configuration.Id.Value);
                    configuration.Substrings = GetConfigurationSubstrings(db, configuration.Id.Value);
                    configuration.BreakSchedules = GetConfigurationBreakSchedules(db, configuration.Id.Value);
                }

                return configuration;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        private Configuration ReadConfiguration(ICursor cursor)
        {
            // Rows come from the three configuration queries, which all use the same select list.
            // Any flag value other than 1 reads as false.
            var configuration = new Configuration {
                Id                      = cursor.GetLong(ConfigurationId),
                Name                    = cursor.GetString(ConfigurationName),
                IsActive                = cursor.GetInt(ConfigurationIsActive) == 1,
                Targets                 = (Configuration.Target) cursor.GetInt(ConfigurationTargets),
                ForwardFromEveryone     = cursor.GetInt(ConfigurationForwardFromEveryone) == 1,
                BounceToSender          = cursor.GetInt(ConfigurationBounceToSender) == 1,
                OutgoingSubscriptionId  = cursor.GetNullableInt(ConfigurationOutgoingSubscriptionId),
                FixedMessage            = cursor.GetString(ConfigurationFixedMessage),
                CallNotificationContent = cursor.GetString(ConfigurationCallNotificationContent),
                SenderInfoToAppend      = (Configuration.SenderInfoAppend) cursor.GetInt(ConfigurationSenderInfoToAppend)
            };

            return configuration;
        }

        private int[] GetConfigurationIncomingSubscriptionIds(SQLiteDatabase db, long id)
        {
            using (var cursor = db.RawQuery($"select {ConfigurationIncomingSubscriptionsSubscriptionId} from {ConfigurationIncomingSubscriptionsTableName} where {ConfigurationIncomingSubscriptionsConfigurationId} = ?", new[] {id.ToString()}))
            {
                var result = ReadConfigurationIncomingSubscriptionIds(cursor);
                cursor.Close();
                return result;
            }
        }

        private int[] ReadConfigurationIncomingSubscriptionIds(ICursor cursor)
        {
            // Array sized from the row count. The cursor starts before the first row, so the first
            // MoveToNext lands on row 0 and each later call advances by one.
            int     count = cursor.Count;
            var subscriptionIds = new int[count];

            for(int i = 0; i < count; i++) {
                // The same count-then-MoveToNext pattern is used by every Read...s helper that
                // follows. Each helper fills an array of exactly cursor.Count elements.
                cursor.MoveToNext();
                var result = ReadConfigurationIncomingSubscriptionId(cursor);
                subscriptionIds[i] = result;
            }

            return subscriptionIds;
        }

        private int ReadConfigurationIncomingSubscriptionId(ICursor cursor)
        {
            return cursor.GetInt(ConfigurationIncomingSubscriptionsSubscriptionId);
        }

        private Contact[] GetConfigurationContacts(SQLiteDatabase db, long id, bool isFrom)
        {
            // Filters both by configuration and by side. The flag is passed as a string argument
            // through ToIntString, to compare with the stored integer flag.
            using(var cursor = db.RawQuery($"select {ConfigurationContactsContactId}, {ConfigurationContactsContactResource} from {ConfigurationContactsTableName} where {ConfigurationContactsConfigurationId} = ? and {ConfigurationContactsIsFrom} = ?", new[] { id.ToString(), isFrom.ToIntString() })) {
                var result = ReadConfigurationContacts(cursor);
                cursor.Close();
                return result;
            }
        }

        private Contact[] ReadConfigurationContacts(ICursor cursor)
        {
            int       count    = cursor.Count;
            var       contacts = new Contact[count];

            for(int i = 0; i < count; i++) {
                cursor.MoveToNext();
                var contact = ReadConfigurationContact(cursor);
                contacts[i] = contact;
            }

            return contacts;
        }

        private Contact ReadConfigurationContact(ICursor cursor)
        {
            // Uses string literals equal to the ConfigurationContacts column names. It serves both
            // the per-configuration query and the from/to queries in GetConfigurations, which
            // select these columns.
            var contact = new Contact {
                ContactId = cursor.GetNullableLong("ContactId"),
                Resource  = cursor.GetString("ContactResource")
            };

            return contact;
        }

        private long[] GetConfigurationGroupIds(SQLiteDatabase db, long id, bool isFrom)
        {
            using(var cursor = db.RawQuery($"select {ConfigurationGroupsGroupId} from {ConfigurationGroupsTableName} where {ConfigurationGroupsConfigurationId} = ? and {ConfigurationGroupsIsFrom} = ?", new[] { id.ToString(), isFrom.ToIntString() })) {
                var result = ReadConfigurationGroupIds(cursor);
                cursor.Close();
                return result;
            }
        }

        private long[] ReadConfigurationGroupIds(ICursor cursor)
        {
            int   count    = cursor.Count;
            var   groupIds = new long[count];

            for(int i = 0; i < count; i++) {
                cursor.MoveToNext();
                // "GroupId" is the value of ConfigurationGroupsGroupId, the only column selected
                // by GetConfigurationGroupIds.
                long groupId = cursor.GetLong("GroupId");
                groupIds[i] = groupId;
            }

            return groupIds;
        }

        private ContactMatch[] GetConfigurationContactMatches(SQLiteDatabase db, long configurationId)
        {
            using(var cursor = db.RawQuery($"select {ContactMatchMatch}, {ContactMatchPositions} from {ContactMatchesTableName} where {ContactMatchConfigurationId} = ?", new[] { configurationId.ToString() })) {
                var result = ReadContactMatches(cursor);
                cursor.Close();
                return result;
            }
        }

        private ContactMatch[] ReadContactMatches(ICursor cursor)
        {
            int            count        = cursor.Count;
            var            contactMatches = new ContactMatch[count];

            for(int i = 0; i < count; i++) {
                cursor.MoveToNext();
                var contactMatch = ReadContactMatch(cursor);
                contactMatches[i] = contactMatch;
            }

            return contactMatches;
        }

        private ContactMatch ReadContactMatch(ICursor cursor)
        {
            // "Positions" equals ContactMatchPositions. The stored int is cast back to
            // ContactMatch.Positions.
            var contactMatch = new ContactMatch {
                Match = cursor.GetString(ContactMatchMatch),
                MatchPositions = (ContactMatch.Positions) cursor.GetInt("Positions")
            };

            return contactMatch;
        }

        private Substring[] GetConfigurationSubstrings(SQLiteDatabase db, long configurationId)
        {
            using(var cursor = db.RawQuery($"select {SubstringFind}, {SubstringIsRegex}, {SubstringPositions}, {SubstringMode}, {SubstringReplace}, {SubstringOrderIndex} from {SubstringsTableName} where {SubstringConfigurationId} = ?", new[] { configurationId.ToString() })) {
                var result = ReadSubstrings(cursor);
                cursor.Close();
                return result;
            }
        }

        private Substring[] ReadSubstrings(ICursor cursor)
        {
            int      count     = cursor.Count;
            var      substrings = new Substring[count];

            for(int i = 0; i < count; i++) {
                cursor.MoveToNext();
                var substring = ReadSubstring(cursor);
                substrings[i] = substring;
            }

            return substrings;
        }

        private Substring ReadSubstring(ICursor cursor)
        {
            // "Positions" equals SubstringPositions. IsRegex is decoded with == 1, and Replace can
            // come back null.
            var substring = new Substring {
                Find         = cursor.GetString(SubstringFind),
                IsRegex      = cursor.GetInt(SubstringIsRegex) == 1,
                FindPositions = (Substring.Positions) cursor.GetInt("Positions"),
                FindMode     = (Substring.Mode) cursor.GetInt(SubstringMode),
                Replace      = cursor.GetString(SubstringReplace),
                OrderIndex   = cursor.GetInt(SubstringOrderIndex)
            };

            return substring;
        }

        private BreakSchedule[] GetConfigurationBreakSchedules(SQLiteDatabase db, long configurationId)
        {
            using(var cursor = db.RawQuery($"select {BreakScheduleDays}, {BreakScheduleFromTimeHour}, {BreakScheduleFromTimeMinute}, {BreakScheduleUntilTimeHour}, {BreakScheduleUntilTimeMinute} from {BreakSchedulesTableName} where {BreakScheduleConfigurationId} = ?", new[] { configurationId.ToString() })) {
                var result = ReadBreakSchedules(cursor);
                cursor.Close();
                return result;
            }
        }

        private BreakSchedule[] ReadBreakSchedules(ICursor cursor)
        {
            int           count          = cursor.Count;
            var           breakSchedules = new BreakSchedule[count];

            for(int i = 0; i < count; i++) {
                cursor.MoveToNext();
                var breakSchedule = ReadBreakSchedule(cursor);
                breakSchedules[i] = breakSchedule;
            }

            return breakSchedules;
        }

        private BreakSchedule ReadBreakSchedule(ICursor cursor)
        {
            // Days is cast back to the BreakSchedule.Days enum. The four time parts are read as
            // stored, with no validation.
            var breakSchedule = new BreakSchedule {
                OnDays   = (BreakSchedule.Days) cursor.GetInt(BreakScheduleDays),
                FromHour = cursor.GetInt(BreakScheduleFromTimeHour),
                FromMinute = cursor.GetInt(BreakScheduleFromTimeMinute),
                ToHour   = cursor.GetInt(BreakScheduleUntilTimeHour),
                ToMinute = cursor.GetInt(BreakScheduleUntilTimeMinute)
            };

            return breakSchedule;
        }

        internal void DeleteConfigurations(params long[] ids)
        {
            // An empty id list does nothing, and no event is raised.
            if(ids.Length > 0) {
                try {
                    SyncLock.EnterWriteLock();

                    var db           = WritableDatabase;
                    var placeholders = ids.ToPlaceholders();
                    var args         = ids.ToStringArray();
                    // Deletes proceed from the deepest dependents up to the configurations. Each
                    // message-level delete finds its rows through a subquery on Messages by
                    // ConfigurationId, so the Messages rows must still exist while these run. For
                    // ids [3, 7], every recipient, part and attachment of messages belonging to
                    // configurations 3 or 7 goes first.
                    db.Delete(MessageMmsRecipientsTableName, $"{MessageMmsRecipientsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} in ({placeholders}))", args);
                    db.Delete(MessageEmailRecipientsTableName, $"{MessageEmailRecipientsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} in ({placeholders}))", args);
                    // SMS parts are two levels below a message, so this delete goes through
                    // MessageSmsRecipients. It must run before the recipients delete, or the inner
                    // lookup would find no rows.
                    db.Delete(MessageSmsRecipientPartsTableName, $"{MessageSmsRecipientPartsRecipientId} in (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} in ({placeholders})))", args);
                    db.Delete(MessageSmsRecipientsTableName, $"{MessageSmsRecipientsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} in ({placeholders}))", args);
                    db.Delete(MessageAttachmentsTableName, $"{MessageAttachmentsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} in ({placeholders}))", args);
                    // Messages are removed only after all their dependent rows are gone.
                    db.Delete(MessagesTableName, $"{MessageConfigurationId} in ({placeholders})", args);
                    // Configuration child tables are keyed directly by configuration id, so they
                    // need no subqueries. Their order among themselves does not affect which rows
                    // are deleted.
                    db.Delete(BreakSchedulesTableName, $"{BreakScheduleConfigurationId} in ({placeholders})", args);
                    db.Delete(SubstringsTableName, $"{SubstringConfigurationId} in ({placeholders})", args);
                    db.Delete(ContactMatchesTableName, $"{ContactMatchConfigurationId} in ({placeholders})", args);
                    db.Delete(ConfigurationGroupsTableName, $"{ConfigurationGroupsConfigurationId} in ({placeholders})", args);
                    db.Delete(ConfigurationContactsTableName, $"{ConfigurationContactsConfigurationId} in ({placeholders})", args);
                    db.Delete(ConfigurationIncomingSubscriptionsTableName, $"{ConfigurationIncomingSubscriptionsConfigurationId} in ({placeholders})", args);
                    // The configuration rows go last, so no child table keeps rows pointing at a
                    // removed id.
                    db.Delete(ConfigurationsTableName, $"{ConfigurationId} in ({placeholders})", args);
                }
                finally {
                    SyncLock.ExitWriteLock();
                }

                // Raised after the lock with the ids exactly as passed, including ids that had no
                // rows.
                OnConfigurationsDeleted?.Invoke(ids);
            }
        }

        /// <summary>
        /// Saves a message and all its recipient state under one write lock. The message row is
        /// inserted or updated like the other aggregates, and attachments, email recipients and MMS
        /// recipients are replaced wholesale. SMS recipient rows are matched to existing rows and
        /// kept, so their IDs stay stable; only their parts are rewritten, and rows no longer
        /// present are removed at the end. The four collections and ReceivedFrom must be non-null.
        /// </summary>
        internal void SaveMessage(Message message)
        {
            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;

                using(var values = new ContentValues()) {
                    values.Put(MessageConfigurationId, message.ConfigurationId);
                    values.PutNullable(MessageIncomingSubscriptionId, message.IncomingSubscriptionId);
                    values.Put(MessageContent, message.Content);
                    values.Put(MessageReceivedAt, message.ReceivedAt);
                    // ReceivedFrom supplies both sender columns, and the resource column is NOT
                    // NULL.
                    values.PutNullable(MessageReceivedFromContactId, message.ReceivedFrom.ContactId);
                    values.Put(MessageReceivedFromContactResource, message.ReceivedFrom.Resource);

                    // A message without an Id is inserted and gets the new row id. A message with
                    // an Id that matches no row throws ArgumentException before any recipient is
                    // touched.
                    if(!message.Id.HasValue) {
                        long messageId = db.InsertOrThrow(MessagesTableName, null, values);
                        message.Id = messageId;
                    }
                    else if(db.Update(MessagesTableName, values, $"{MessageId} = ?", new string[] { message.Id.ToString() }) == 0) {
                        throw new ArgumentException("Message ID not found");
                    }
                }

                // Attachments are replaced wholesale for this message.
                db.Delete(MessageAttachmentsTableName, $"{MessageAttachmentsMessageId} = ?", new[] { message.Id.ToString() });

                foreach(var attachment in message.Attachments) {
                    using(var values = new ContentValues()) {
                        values.Put(MessageAttachmentsMessageId, message.Id.Value);
                        values.Put(MessageAttachmentsFileName, attachment.FileName);
                        values.Put(MessageAttachmentsContentType, attachment.ContentType);
                        values.Put(MessageAttachmentsLocation, attachment.Location);
                        db.InsertOrThrow(MessageAttachmentsTableName, null, values);
                    }
                }

                // Collects the row IDs of the SMS recipients written in this save. The cleanup at
                // the end deletes every other SMS recipient row of the message.
                var retainedRecipientIds = new List<long>();

                foreach(var recipient in message.SmsRecipients) {
                    var recipientId = default(long?);
                    string[] args;
                    string query;

                    // In SQL, "= ?" never matches NULL, so a recipient with no contact id has to
                    // be looked up with "is null" and has one argument fewer.
                    if(recipient.Contact.ContactId == null) {
                        query = $"select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsContactId} is null and {MessageSmsRecipientsResource} = ? and {MessageSmsRecipientsMessageId} = ?";
                        args  = new[] {
                            recipient.Contact.Resource,
                            message.Id.ToString()
                        };
                    }
                    else {
                        query = $"select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsContactId} = ? and {MessageSmsRecipientsResource} = ? and {MessageSmsRecipientsMessageId} = ?";
                        args  = new[] {
                            recipient.Contact.ContactId.ToString(),
                            recipient.Contact.Resource,
                            message.Id.ToString()
                        };
                    }

                    // A recipient is identified by contact id, resource and message id. If several
                    // rows match, the first one the cursor returns is reused.
                    using(var cursor = db.RawQuery(query, args)) {
                        if(cursor.MoveToNext()) {
                            recipientId = cursor.GetLong(MessageSmsRecipientsId);
                        }

                        cursor.Close();
                    }

                    using(var values = new ContentValues()) {
                        values.Put(MessageSmsRecipientsMessageId, message.Id.Value);
                        values.PutNullable(MessageSmsRecipientsContactId, recipient.Contact.ContactId);
                        values.Put(MessageSmsRecipientsResource, recipient.Contact.Resource);

                        // Updating the row it found keeps the recipient's ID, so its part rows and
                        // any other references stay valid. When nothing matched, the new row id
                        // from the insert is used instead.
                        if(recipientId != null) {
                            db.Update(MessageSmsRecipientsTableName, values, $"{MessageSmsRecipientsId} = ?", new[] { recipientId.ToString() });
                        }
                        else {
                            recipientId = db.InsertOrThrow(MessageSmsRecipientsTableName, null, values);
                        }
                    }

                    // The parts of this recipient are replaced wholesale. Parts whose PartIndex
                    // was dropped from recipient.Parts disappear.
                    db.Delete(MessageSmsRecipientPartsTableName, $"{MessageSmsRecipientPartsRecipientId} = ?", new[] { recipientId.ToString() });

                    foreach(var part in recipient.Parts) {
                        using(var values = new ContentValues()) {
                            values.Put(MessageSmsRecipientPartsRecipientId, recipientId.Value);
                            values.Put(MessageSmsRecipientPartsPartIndex, part.PartIndex);
                            values.PutNullable(MessageSmsRecipientPartsSentAt, part.SentAt);
                            db.InsertOrThrow(MessageSmsRecipientPartsTableName, null, values);
                        }
                    }

                    // Recording the id protects this row from the cleanup below.
                    retainedRecipientIds.Add(recipientId.Value);
                }

                db.Delete(MessageEmailRecipientsTableName, $"{MessageEmailRecipientsMessageId} = ?", new[] { message.Id.ToString() });

                foreach(var recipient in message.EmailRecipients) {
                    using(var values = new ContentValues()) {
                        values.Put(MessageEmailRecipientsMessageId, message.Id.Value);
                        values.PutNullable(MessageEmailRecipientsContactId, recipient.Contact.ContactId);
                        values.Put(MessageEmailRecipientsResource, recipient.Contact.Resource);
                        values.PutNullable(MessageEmailRecipientsSentAt, recipient.SentAt);
                        db.InsertOrThrow(MessageEmailRecipientsTableName, null, values);
                    }
                }

                db.Delete(MessageMmsRecipientsTableName, $"{MessageMmsRecipientsMessageId} = ?", new[] { message.Id.ToString() });

                foreach(var recipient in message.MmsRecipients) {
                    using(var values = new ContentValues()) {
                        values.Put(MessageMmsRecipientsMessageId, message.Id.Value);
                        values.PutNullable(MessageMmsRecipientsContactId, recipient.Contact.ContactId);
                        values.Put(MessageMmsRecipientsResource, recipient.Contact.Resource);
                        values.PutNullable(MessageMmsRecipientsSentAt, recipient.SentAt);
                        db.InsertOrThrow(MessageMmsRecipientsTableName, null, values);
                    }
                }

                // Example: the message had SMS recipient rows 10, 11 and 12, and this save matched
                // 10 and 12. retainedRecipientIds is [10, 12], so the parts of 11 and then row 11
                // itself are deleted. Parts are deleted first because they are found through the
                // recipient rows.
                if(retainedRecipientIds.Count > 0) {
                    var recipientIds   = retainedRecipientIds.ToArray();
                    var placeholders   = recipientIds.ToPlaceholders();
                    var args           = recipientIds.ToStringArray();
                    var messageIdValue = new string[] { message.Id.ToString() };
                    // The argument order has to be all recipient ids first, then the message id.
                    // That order matches the placeholders in "not in (...)", followed by the
                    // single trailing "?".
                    var argsAll        = args.Append(messageIdValue);
                    db.Delete(MessageSmsRecipientPartsTableName, $"{MessageSmsRecipientPartsRecipientId} not in ({placeholders}) and {MessageSmsRecipientPartsRecipientId} in (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} = ?)", argsAll);
                    db.Delete(MessageSmsRecipientsTableName, $"{MessageSmsRecipientsId} not in ({placeholders}) and {MessageSmsRecipientsMessageId} = ?", argsAll);
                }
                else {
                    // When the message now has no SMS recipients, every SMS part and recipient row
                    // for it is removed, parts first.
                    db.Delete(MessageSmsRecipientPartsTableName, $"{MessageSmsRecipientPartsRecipientId} in (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} = ?)", new[] { message.Id.ToString() });
                    db.Delete(MessageSmsRecipientsTableName, $"{MessageSmsRecipientsMessageId} = ?", new[] { message.Id.ToString() });
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            OnMessageSaved?.Invoke(message);
        }

        internal void SaveMessageSmsRecipient(Message message, long? contactId, string contactResource)
        {
            try {
                SyncLock.EnterWriteLock();

                var db = WritableDatabase;
                long messageId = message.Id.Value;
                // Single throws InvalidOperationException unless exactly one in-memory recipient
                // has this contact id and resource. Comparing two nullable ids with == counts null
                // == null as a match.
                var recipient = message.SmsRecipients.Single(r => r.Contact.ContactId == contactId && r.Contact.Resource == contactResource);
                string where;

                // The recipient row is found by a scalar subquery. As in SaveMessage, a null
                // contact id needs the "is null" form, and that form takes one argument fewer.
                if(contactId == null) {
                    where = $"{MessageSmsRecipientPartsRecipientId} = (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} = ? and {MessageSmsRecipientsContactId} is null and {MessageSmsRecipientsResource} = ?) and {MessageSmsRecipientPartsPartIndex} = ?";
                }
                else {
                    where = $"{MessageSmsRecipientPartsRecipientId} = (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} = ? and {MessageSmsRecipientsContactId} = ? and {MessageSmsRecipientsResource} = ?) and {MessageSmsRecipientPartsPartIndex} = ?";
                }

                // Only SentAt is written, one UPDATE per in-memory part, matched by part index.
                // Parts with no stored row are not inserted, and their update just changes zero
                // rows.
                foreach(var recipientPart in recipient.Parts) {
                    using(var values = new ContentValues()) {
                        values.PutNullable(MessageSmsRecipientPartsSentAt, recipientPart.SentAt);
                        int partIndex = recipientPart.PartIndex;

                        string[] args;

                        // Example: message 5, no contact id, resource "x", part 2 gives the
                        // arguments ["5", "x", "2"]. With contact id 9 they become ["5", "9", "x",
                        // "2"], in the order the "?" markers appear.
                        if(contactId == null) {
                            args = new[] {
                                messageId.ToString(),
                                contactResource,
                                partIndex.ToString()
                            };
                        }
                        else {
                            args = new[] {
                                messageId.ToString(),
                                contactId.ToString(),
                                contactResource,
                                partIndex.ToString()
                            };
                        }

                        // The same WHERE text is reused for every part. Only the part index in the
                        // arguments changes between iterations.
                        db.Update(MessageSmsRecipientPartsTableName, values, where, args);
                    }
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            OnMessageSaved?.Invoke(message);
        }

        internal void SaveMessageSmsRecipientPart(Message message, long? contactId, string contactResource, int partIndex)
        {
            try {
                SyncLock.EnterWriteLock();

                var db = WritableDatabase;
                long messageId       = message.Id.Value;
                // Both lookups use Single, so an unknown recipient or part index throws before the
                // lock-protected write. The lock is still released by the finally block.
                var          recipient = message.SmsRecipients.Single(r => r.Contact.ContactId == contactId && r.Contact.Resource == contactResource);
                // The part is looked up by PartIndex, not by its position in the array.
                var          part      = recipient.Parts.Single(p => p.PartIndex == partIndex);

                using(var values = new ContentValues()) {
                    values.PutNullable(MessageSmsRecipientPartsSentAt, part.SentAt);

                    string where;
                    string[] args;

                    if(contactId == null) {
                        where = $"{MessageSmsRecipientPartsRecipientId} = (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} = ? and {MessageSmsRecipientsContactId} is null and {MessageSmsRecipientsResource} = ?) and {MessageSmsRecipientPartsPartIndex} = ?";
                        args = new[] {
                            messageId.ToString(),
                            contactResource,
                            partIndex.ToString()
                        };
                    }
                    else {
                        where = $"{MessageSmsRecipientPartsRecipientId} = (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} = ? and {MessageSmsRecipientsContactId} = ? and {MessageSmsRecipientsResource} = ?) and {MessageSmsRecipientPartsPartIndex} = ?";
                        args = new[] {
                            messageId.ToString(),
                            contactId.ToString(),
                            contactResource,
                            partIndex.ToString()
                        };
                    }

                    // Writes only the SentAt of the one part identified by message, contact and
                    // part index. It changes zero rows if that part was never saved.
                    db.Update(MessageSmsRecipientPartsTableName, values, where, args);
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            OnMessageSaved?.Invoke(message);
        }

        internal void SaveMessageEmailRecipient(Message message, long? contactId, string contactResource)
        {
            try {
                SyncLock.EnterWriteLock();

                var db = WritableDatabase;
                long messageId = message.Id.Value;
                // Single throws unless exactly one in-memory email recipient matches. Only its
                // SentAt is copied to the database.
                var recipient = message.EmailRecipients.Single(r => r.Contact.ContactId == contactId && r.Contact.Resource == contactResource);

                using(var values = new ContentValues()) {
                    values.PutNullable(MessageEmailRecipientsSentAt, recipient.SentAt);

                    string where;
                    string[] args;

                    // Email recipients have no ID of their own, so the row is identified by
                    // message id, contact id and resource, with "is null" when the contact id is
                    // null.
                    if(contactId == null) {
                        where = $"{MessageEmailRecipientsMessageId} = ? and {MessageEmailRecipientsContactId} is null and {MessageEmailRecipientsResource} = ?";
                        args  = new[] {
                            messageId.ToString(),
                            contactResource
                        };
                    }
                    else {
                        where = $"{MessageEmailRecipientsMessageId} = ? and {MessageEmailRecipientsContactId} = ? and {MessageEmailRecipientsResource} = ?";
                        args  = new[] {
                            messageId.ToString(),
                            contactId.ToString(),
                            contactResource
                        };
                    }

                    // All stored rows matching the three values are updated. Duplicates of one
                    // recipient would all receive the same SentAt.
                    db.Update(MessageEmailRecipientsTableName, values, where, args);
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            OnMessageSaved?.Invoke(message);
        }

        internal void SaveMessageMmsRecipient(Message message, long? contactId, string contactResource)
        {
            try {
                SyncLock.EnterWriteLock();

                var db = WritableDatabase;
                long messageId = message.Id.Value;
                // Same approach as SaveMessageEmailRecipient, applied to the MMS recipient table.
                var recipient = message.MmsRecipients.Single(r => r.Contact.ContactId == contactId && r.Contact.Resource == contactResource);

                using(var values = new ContentValues()) {
                    values.PutNullable(MessageMmsRecipientsSentAt, recipient.SentAt);

                    string where;
                    string[] args;

                    if(contactId == null) {
                        where = $"{MessageMmsRecipientsMessageId} = ? and {MessageMmsRecipientsContactId} is null and {MessageMmsRecipientsResource} = ?";
                        args  = new[] {
                            messageId.ToString(),
                            contactResource
                        };
                    }
                    else {
                        where = $"{MessageMmsRecipientsMessageId} = ? and {MessageMmsRecipientsContactId} = ? and {MessageMmsRecipientsResource} = ?";
                        args  = new[] {
                            messageId.ToString(),
                            contactId.ToString(),
                            contactResource
                        };
                    }

                    // Updates SentAt on every MMS row matching message, contact and resource.
                    db.Update(MessageMmsRecipientsTableName, values, where, args);
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            OnMessageSaved?.Invoke(message);
        }

        internal Message GetMessage(long messageId)
        {
            try {
                SyncLock.EnterReadLock();

                var db      = ReadableDatabase;
                var message = default(Message);

                // Returns default(Message) when the id does not exist, and then no child queries
                // run.
                using(var cursor = db.RawQuery($"select {MessageId}, {MessageConfigurationId}, {MessageIncomingSubscriptionId}, {MessageContent}, {MessageReceivedAt}, {MessageReceivedFromContactId}, {MessageReceivedFromContactResource} from {MessagesTableName} where {MessageId} = ?", new[] { messageId.ToString() })) {
                    if(cursor.MoveToNext()) {
                        message = ReadMessage(cursor);
                    }

                    cursor.Close();
                }

                // Children are loaded by the id argument, which equals the Id read from the row.
                if(message != null) {
                    message.Attachments = GetMessageAttachments(db, messageId);
                    message.SmsRecipients = GetMessageSmsRecipients(db, messageId);
                    message.EmailRecipients = GetMessageEmailRecipients(db, messageId);
                    message.MmsRecipients = GetMessageMmsRecipients(db, messageId);
                }

                return message;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        private Message ReadMessage(ICursor cursor)
        {
            // ReceivedFrom is built from the two sender columns. The id may be null, the resource
            // is always present.
            var message = new Message {
                Id                   = cursor.GetLong(MessageId),
                ConfigurationId      = cursor.GetLong(MessageConfigurationId),
                IncomingSubscriptionId = cursor.GetNullableInt(MessageIncomingSubscriptionId),
                Content              = cursor.GetString(MessageContent),
                ReceivedAt           = cursor.GetLong(MessageReceivedAt),
                ReceivedFrom = new Contact {
                    ContactId = cursor.GetNullableLong(MessageReceivedFromContactId),
                    Resource  = cursor.GetString(MessageReceivedFromContactResource)
                }
            };

            return message;
        }

        private Message.Attachment[] GetMessageAttachments(SQLiteDatabase db, long messageId)
        {
            // Attachments of one message, in cursor order.
            using(var cursor = db.RawQuery($"select {MessageAttachmentsFileName}, {MessageAttachmentsContentType}, {MessageAttachmentsLocation} from {MessageAttachmentsTableName} where {MessageAttachmentsMessageId} = ?", new[] { messageId.ToString() })) {
                var attachments = new List<Message.Attachment>();

                while(cursor.MoveToNext()) {
                    var attachment = ReadMessageAttachment(cursor);
                    attachments.Add(attachment);
                }

                cursor.Close();
                return attachments.ToArray();
            }
        }

        private Message.Attachment ReadMessageAttachment(ICursor cursor)
        {
            var attachment = new Message.Attachment {
                FileName    = cursor.GetString(MessageAttachmentsFileName),
                ContentType = cursor.GetString(MessageAttachmentsContentType),
                Location    = cursor.GetString(MessageAttachmentsLocation)
            };

            return attachment;
        }

        private Message.SmsRecipient[] GetMessageSmsRecipients(SQLiteDatabase db, long messageId)
        {
            int count;

            // The inner join drops any recipient with no part rows, so such a recipient does not
            // appear in the result. Each joined row is one part. A recipient appears once per
            // part, and rows are grouped by recipient ID.
            using(var cursor = db.RawQuery($"select {MessageSmsRecipientsId}, {MessageSmsRecipientsContactId}, {MessageSmsRecipientsResource}, {MessageSmsRecipientPartsPartIndex}, {MessageSmsRecipientPartsSentAt} from {MessageSmsRecipientsTableName} inner join {MessageSmsRecipientPartsTableName} on {MessageSmsRecipientsId} = {MessageSmsRecipientPartsRecipientId} where {MessageSmsRecipientsMessageId} = ?", new[] { messageId.ToString() })) {
                var dictionary = new Dictionary<long, Message.SmsRecipient>();
                var parts      = new Dictionary<long, List<Message.SmsRecipient.Part>>();

                while(cursor.MoveToNext()) {
                    long recipientId = cursor.GetLong(MessageSmsRecipientsId);

                    // The first row seen for a recipient creates its object from that row's
                    // contact columns. Later rows for the same ID only add parts.
                    if(!dictionary.ContainsKey(recipientId)) {
                        var recipient = ReadMessageSmsRecipient(cursor);
                        dictionary[recipientId] = recipient;
                        var items = new List<Message.SmsRecipient.Part>();
                        parts[recipientId] = items;
                    }

                    // Example: joined rows (10, part 0), (10, part 1), (11, part 0) produce
                    // recipient 10 with two parts and recipient 11 with one.
                    var recipientParts = parts[recipientId];
                    var recipientPart  = ReadMessageSmsRecipientPart(cursor);
                    recipientParts.Add(recipientPart);
                }

                var recipients = new List<Message.SmsRecipient>();

                foreach(var item in dictionary) {
                    var recipientId    = item.Key;
                    var recipient      = item.Value;
                    var recipientParts = parts[recipientId];
                    // Copies the collected parts into an array sized to the count, keeping cursor
                    // order.
                    count = recipientParts.Count;
                    var partsArray = new Message.SmsRecipient.Part[count];

                    for(int i = 0; i < count; i++) {
                        partsArray[i] = recipientParts[i];
                    }

                    recipient.Parts = partsArray;
                    recipients.Add(recipient);
                }

                cursor.Close();
                return recipients.ToArray();
            }
        }

        private Message.SmsRecipient ReadMessageSmsRecipient(ICursor cursor)
        {
            // Parts is left unset here and is assigned by the caller once all of this recipient's
            // rows have been read.
            var smsRecipient = new Message.SmsRecipient {
                Contact = new Contact {
                    ContactId = cursor.GetNullableLong(MessageSmsRecipientsContactId),
                    Resource = cursor.GetString(MessageSmsRecipientsResource)
                }
            };

            return smsRecipient;
        }

        private Message.SmsRecipient.Part ReadMessageSmsRecipientPart(ICursor cursor)
        {
            // "SentAt" resolves to the parts table's column. In the joined query, the recipients
            // table has no column with that name.
            var part = new Message.SmsRecipient.Part {
                PartIndex = cursor.GetInt(MessageSmsRecipientPartsPartIndex),
                SentAt    = cursor.GetNullableLong("SentAt")
            };

            return part;
        }

        private Message.EmailRecipient[] GetMessageEmailRecipients(SQLiteDatabase db, long messageId)
        {
            // Email recipients of one message, in cursor order.
            using(var cursor = db.RawQuery($"select {MessageEmailRecipientsContactId}, {MessageEmailRecipientsResource}, {MessageEmailRecipientsSentAt} from {MessageEmailRecipientsTableName} where {MessageEmailRecipientsMessageId} = ?", new[] { messageId.ToString() })) {
                var recipients = new List<Message.EmailRecipient>();

                while(cursor.MoveToNext()) {
                    var recipient = ReadMessageEmailRecipient(cursor);
                    recipients.Add(recipient);
                }

                cursor.Close();
                return recipients.ToArray();
            }
        }

        private Message.EmailRecipient ReadMessageEmailRecipient(ICursor cursor)
        {
            // "SentAt" equals MessageEmailRecipientsSentAt. A null value means no sent time is
            // recorded.
            var emailRecipient = new Message.EmailRecipient {
                Contact = new Contact {
                    ContactId = cursor.GetNullableLong(MessageEmailRecipientsContactId),
                    Resource = cursor.GetString(MessageEmailRecipientsResource)
                },
                SentAt    = cursor.GetNullableLong("SentAt")
            };

            return emailRecipient;
        }

        private Message.MmsRecipient[] GetMessageMmsRecipients(SQLiteDatabase db, long messageId)
        {
            // MMS recipients of one message, in cursor order.
            using(var cursor = db.RawQuery($"select {MessageMmsRecipientsContactId}, {MessageMmsRecipientsResource}, {MessageMmsRecipientsSentAt} from {MessageMmsRecipientsTableName} where {MessageMmsRecipientsMessageId} = ?", new[] { messageId.ToString() })) {
                var recipients = new List<Message.MmsRecipient>();

                while(cursor.MoveToNext()) {
                    var recipient = ReadMessageMmsRecipient(cursor);
                    recipients.Add(recipient);
                }

                cursor.Close();
                return recipients.ToArray();
            }
        }

        private Message.MmsRecipient ReadMessageMmsRecipient(ICursor cursor)
        {
            // "SentAt" equals MessageMmsRecipientsSentAt.
            var mmsRecipient = new Message.MmsRecipient {
                Contact = new Contact {
                    ContactId = cursor.GetNullableLong(MessageMmsRecipientsContactId),
                    Resource = cursor.GetString(MessageMmsRecipientsResource)
                },
                SentAt    = cursor.GetNullableLong("SentAt")
            };

            return mmsRecipient;
        }

        internal Message[] GetMessages()
        {
            try {
                SyncLock.EnterReadLock();

                var db = ReadableDatabase;
                // Null asks GetFilteredMessages for every message. The read lock is held here,
                // because the helper does not lock.
                var messages = GetFilteredMessages(null, db);

                return messages;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        internal Message[] GetMessages(long configurationId)
        {
            try {
                SyncLock.EnterReadLock();

                var db = ReadableDatabase;
                // Passing the id restricts all five queries to messages of that configuration.
                var messages = GetFilteredMessages(configurationId, db);

                return messages;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Builds fully populated messages with five queries however many messages there are:
        /// messages, attachments, joined SMS recipients with their parts, email recipients and MMS
        /// recipients. Child rows are bucketed by message id. The caller must hold the read lock.
        /// Every child row must belong to a message returned by the first query, or its bucket
        /// lookup throws.
        /// </summary>
        private Message[] GetFilteredMessages(long? configurationId, SQLiteDatabase db)
        {
            var messages = new List<Message>();
            var messageAttachments = new Dictionary<long, List<Message.Attachment>>();
            var messageSmsRecipients = new Dictionary<long, List<Message.SmsRecipient>>();
            var messageEmailRecipients = new Dictionary<long, List<Message.EmailRecipient>>();
            var messageMmsRecipients = new Dictionary<long, List<Message.MmsRecipient>>();
            Message message;
            string messagesQuery, attachmentsQuery, smsRecipientsQuery, emailRecipientsQuery, mmsRecipientsQuery;
            string[] messageArgs, attachmentArgs, smsRecipientArgs, emailRecipientArgs, mmsRecipientArgs;
            int count;

            // Without a filter, every table is read in full. With a filter, each child query
            // restricts itself through a subquery selecting that configuration's message ids, so
            // child rows and message rows cover the same set of messages.
            if(!configurationId.HasValue) {
                messagesQuery = $"select {MessageId}, {MessageConfigurationId}, {MessageIncomingSubscriptionId}, {MessageContent}, {MessageReceivedAt}, {MessageReceivedFromContactId}, {MessageReceivedFromContactResource} from {MessagesTableName}";
                messageArgs   = null;
                attachmentsQuery = $"select {MessageAttachmentsMessageId}, {MessageAttachmentsFileName}, {MessageAttachmentsContentType}, {MessageAttachmentsLocation} from {MessageAttachmentsTableName}";
                attachmentArgs   = null;
                smsRecipientsQuery = $"select {MessageSmsRecipientsMessageId}, {MessageSmsRecipientsId}, {MessageSmsRecipientsContactId}, {MessageSmsRecipientsResource}, {MessageSmsRecipientPartsPartIndex}, {MessageSmsRecipientPartsSentAt} from {MessageSmsRecipientsTableName} inner join {MessageSmsRecipientPartsTableName} on {MessageSmsRecipientsId} = {MessageSmsRecipientPartsRecipientId}";
                smsRecipientArgs = null;
                emailRecipientsQuery = $"select {MessageEmailRecipientsMessageId}, {MessageEmailRecipientsContactId}, {MessageEmailRecipientsResource}, {MessageEmailRecipientsSentAt} from {MessageEmailRecipientsTableName}";
                emailRecipientArgs   = null;
                mmsRecipientsQuery = $"select {MessageMmsRecipientsMessageId}, {MessageMmsRecipientsContactId}, {MessageMmsRecipientsResource}, {MessageMmsRecipientsSentAt} from {MessageMmsRecipientsTableName}";
                mmsRecipientArgs   = null;
            }
            else {
                messagesQuery = $"select {MessageId}, {MessageConfigurationId}, {MessageIncomingSubscriptionId}, {MessageContent}, {MessageReceivedAt}, {MessageReceivedFromContactId}, {MessageReceivedFromContactResource} from {MessagesTableName} where {MessageConfigurationId} = ?";
                messageArgs   = new[] { configurationId.ToString() };
                attachmentsQuery = $"select {MessageAttachmentsMessageId}, {MessageAttachmentsFileName}, {MessageAttachmentsContentType}, {MessageAttachmentsLocation} from {MessageAttachmentsTableName} where {MessageAttachmentsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} = ?)";
                attachmentArgs   = new[] { configurationId.ToString() };
                smsRecipientsQuery = $"select {MessageSmsRecipientsMessageId}, {MessageSmsRecipientsId}, {MessageSmsRecipientsContactId}, {MessageSmsRecipientsResource}, {MessageSmsRecipientPartsPartIndex}, {MessageSmsRecipientPartsSentAt} from {MessageSmsRecipientsTableName} inner join {MessageSmsRecipientPartsTableName} on {MessageSmsRecipientsId} = {MessageSmsRecipientPartsRecipientId} where {MessageSmsRecipientsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} = ?)";
                smsRecipientArgs = new[] { configurationId.ToString() };
                emailRecipientsQuery = $"select {MessageEmailRecipientsMessageId}, {MessageEmailRecipientsContactId}, {MessageEmailRecipientsResource}, {MessageEmailRecipientsSentAt} from {MessageEmailRecipientsTableName} where {MessageEmailRecipientsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} = ?)";
                emailRecipientArgs   = new[] { configurationId.ToString() };
                mmsRecipientsQuery = $"select {MessageMmsRecipientsMessageId}, {MessageMmsRecipientsContactId}, {MessageMmsRecipientsResource}, {MessageMmsRecipientsSentAt} from {MessageMmsRecipientsTableName} where {MessageMmsRecipientsMessageId} in (select {MessageId} from {MessagesTableName} where {MessageConfigurationId} = ?)";
                mmsRecipientArgs   = new[] { configurationId.ToString() };
            }

            // Empty buckets are created for every message, so messages without attachments or
            // recipients get empty arrays rather than null.
            using(var cursor = db.RawQuery(messagesQuery, messageArgs)) {
                while(cursor.MoveToNext()) {
                    message = ReadMessage(cursor);
                    messages.Add(message);
                    var messageId = message.Id.Value;
                    messageAttachments[messageId] = new List<Message.Attachment>();
                    messageSmsRecipients[messageId] = new List<Message.SmsRecipient>();
                    messageEmailRecipients[messageId] = new List<Message.EmailRecipient>();
                    messageMmsRecipients[messageId] = new List<Message.MmsRecipient>();
                }

                cursor.Close();
            }

            // The attachment rows include MessageId so they can be bucketed. ReadMessageAttachment
            // ignores that column.
            using(var cursor = db.RawQuery(attachmentsQuery, attachmentArgs)) {
                while(cursor.MoveToNext()) {
                    var messageId = cursor.GetLong(MessageAttachmentsMessageId);
                    var attachment = ReadMessageAttachment(cursor);
                    messageAttachments[messageId].Add(attachment);
                }

                cursor.Close();
            }

            // Keyed by recipient row ID, which is unique across all messages, so one dictionary
            // can hold the recipients of every message at once.
            var smsRecipientDictionary = new Dictionary<long, Message.SmsRecipient>();
            var smsRecipientPartLists = new Dictionary<long, List<Message.SmsRecipient.Part>>();

            using(var cursor = db.RawQuery(smsRecipientsQuery, smsRecipientArgs)) {
                while(cursor.MoveToNext()) {
                    long messageId        = cursor.GetLong(MessageSmsRecipientsMessageId);
                    long smsRecipientId   = cursor.GetLong(MessageSmsRecipientsId);
                    var partList = default(List<Message.SmsRecipient.Part>);

                    if(!smsRecipientDictionary.ContainsKey(smsRecipientId)) {
                        var smsRecipient = ReadMessageSmsRecipient(cursor);
                        smsRecipientDictionary[smsRecipientId] = smsRecipient;
                        var partsList = new List<Message.SmsRecipient.Part>();
                        smsRecipientPartLists[smsRecipientId] = partsList;
                        partList = partsList;
                        // A recipient is added to its message's list only the first time its ID
                        // appears. Later rows just add parts to the same object.
                        messageSmsRecipients[messageId].Add(smsRecipient);
                    }
                    else {
                        partList = smsRecipientPartLists[smsRecipientId];
                    }

                    // Each joined row contributes exactly one part to its recipient.
                    var part = ReadMessageSmsRecipientPart(cursor);
                    partList.Add(part);
                }

                cursor.Close();
            }

            // Parts arrays are assigned through the shared recipient objects, which the message
            // lists already hold, so the messages see them without another pass.
            foreach(var item in smsRecipientDictionary) {
                var smsRecipientId = item.Key;
                var smsRecipient   = item.Value;
                var parts   = smsRecipientPartLists[smsRecipientId];
                count = parts.Count;
                var partsArray = new Message.SmsRecipient.Part[count];

                for(int i = 0; i < count; i++) {
                    partsArray[i] = parts[i];
                }

                smsRecipient.Parts = partsArray;
            }

            // Email recipients have no ID, so each row becomes its own recipient in the bucket of
            // its message.
            using(var cursor = db.RawQuery(emailRecipientsQuery, emailRecipientArgs)) {
                while(cursor.MoveToNext()) {
                    long messageId = cursor.GetLong(MessageEmailRecipientsMessageId);
                    var emailRecipient = ReadMessageEmailRecipient(cursor);
                    messageEmailRecipients[messageId].Add(emailRecipient);
                }

                cursor.Close();
            }

            using(var cursor = db.RawQuery(mmsRecipientsQuery, mmsRecipientArgs)) {
                while(cursor.MoveToNext()) {
                    long messageId = cursor.GetLong(MessageMmsRecipientsMessageId);
                    var mmsRecipient = ReadMessageMmsRecipient(cursor);
                    messageMmsRecipients[messageId].Add(mmsRecipient);
                }

                cursor.Close();
            }

            // Turns each message's buckets into its four array properties.
            foreach(var message1 in messages) {
                long messageId = message1.Id.Value;
                var   attachments       = messageAttachments[messageId];
                var   smsRecipients     = messageSmsRecipients[messageId];
                var   emailRecipients   = messageEmailRecipients[messageId];
                var   mmsRecipients     = messageMmsRecipients[messageId];
                message1.Attachments = attachments.ToArray();
                message1.SmsRecipients = smsRecipients.ToArray();
                message1.EmailRecipients = emailRecipients.ToArray();
                message1.MmsRecipients = mmsRecipients.ToArray();
            }

            return messages.ToArray();
        }

        internal void DeleteMessages(params long[] ids)
        {
            if(ids.Length > 0) {
                try {
                    SyncLock.EnterWriteLock();

                    var db           = WritableDatabase;
                    // Uses the same deepest-first order as DeleteConfigurations, but starts from
                    // the message ids. Parts go before SMS recipients, and messages go last.
                    var placeholders = ids.ToPlaceholders();
                    var args         = ids.ToStringArray();
                    db.Delete(MessageMmsRecipientsTableName, $"{MessageMmsRecipientsMessageId} in ({placeholders})", args);
                    db.Delete(MessageEmailRecipientsTableName, $"{MessageEmailRecipientsMessageId} in ({placeholders})", args);
                    // Parts are found through their recipient rows, so this must run before the
                    // SMS recipient rows are deleted.
                    db.Delete(MessageSmsRecipientPartsTableName, $"{MessageSmsRecipientPartsRecipientId} in (select {MessageSmsRecipientsId} from {MessageSmsRecipientsTableName} where {MessageSmsRecipientsMessageId} in ({placeholders}))", args);
                    db.Delete(MessageSmsRecipientsTableName, $"{MessageSmsRecipientsMessageId} in ({placeholders})", args);
                    db.Delete(MessageAttachmentsTableName, $"{MessageAttachmentsMessageId} in ({placeholders})", args);
                    // Message rows are removed only after all their dependents.
                    db.Delete(MessagesTableName, $"{MessageId} in ({placeholders})", args);
                }
                finally {
                    SyncLock.ExitWriteLock();
                }

                // Raised after the lock with the ids as passed. An empty list raises nothing,
                // because the whole body is skipped.
                OnMessagesDeleted?.Invoke(ids);
            }
        }

        internal void SetProxyEmailAccount(ProxyEmailAccount proxyEmailAccount)
        {
            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;
                // Clears any previous account, so the table never holds more than one row after
                // this call.
                db.Delete(ProxyEmailAccountTableName, null, null);

                using(var values = new ContentValues()) {
                    values.Put(ProxyEmailAccountServiceProvider, (int) proxyEmailAccount.Provider);
                    // The account is stored as the text produced by Account.Serialize, and
                    // GetProxyEmailAccount restores it with Account.Deserialize. Account must be
                    // non-null.
                    string data = proxyEmailAccount.Account.Serialize();
                    values.Put(ProxyEmailAccountAccountData, data);
                    db.InsertOrThrow(ProxyEmailAccountTableName, null, values);
                }
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            // Raised after the lock with the object as passed.
            OnProxyEmailAccountSet?.Invoke(proxyEmailAccount);
        }

        /// <summary>
        /// Returns default(ProxyEmailAccount) when no account is stored. Otherwise the provider int
        /// is cast back to the ServiceProvider enum and the account is deserialized.
        /// </summary>
        internal ProxyEmailAccount GetProxyEmailAccount()
        {
            try {
                SyncLock.EnterReadLock();

                var db = ReadableDatabase;

                var proxyEmailAccount = default(ProxyEmailAccount);

                // Only the first row is read. SetProxyEmailAccount keeps the table to one row.
                using(var cursor = db.RawQuery($"select {ProxyEmailAccountServiceProvider}, {ProxyEmailAccountAccountData} from {ProxyEmailAccountTableName}", null)) {
                    if(cursor.MoveToNext()) {
                        proxyEmailAccount = new ProxyEmailAccount();
                        proxyEmailAccount.Provider = (ProxyEmailAccount.ServiceProvider) cursor.GetInt(ProxyEmailAccountServiceProvider);
                        string data = cursor.GetString(ProxyEmailAccountAccountData);
                        proxyEmailAccount.Account = Account.Deserialize(data);
                    }

                    cursor.Close();
                }

                return proxyEmailAccount;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        internal void DeleteProxyEmailAccount()
        {
            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;
                // Deletes every row, and the event below is raised even when there was nothing to
                // delete.
                db.Delete(ProxyEmailAccountTableName, null, null);
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            OnProxyEmailAccountDeleted?.Invoke();
        }

        internal void SavePurchase(Purchase purchase)
        {
            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;
                string productId = purchase.ProductId;
                // Removing the existing row first lets the insert succeed despite the unique
                // ProductId.
                db.Delete(PurchasesTableName, $"{PurchasesProductId} = ?", new[] { productId });
                // The record is a JSON object with the token, the manual-token flag and the
                // last-refreshed value. ReadPurchase reads back exactly these three property
                // names.
                var data = new JSONObject();
                data.Put(PurchaseTokenProperty, purchase.Token);
                data.Put(PurchaseIsManualToken, purchase.IsManualToken);
                data.Put(PurchaseLastRefreshedOnProperty, purchase.LastRefreshedOn);
                string text      = data.ToString();
                // Encoding chain: JSON text, then UTF-8 bytes, then the XOR routine with
                // PurchaseDataKey, then the blob. ReadPurchase runs the same steps in reverse.
                var    textBytes = System.Text.Encoding.UTF8.GetBytes(text);
                var    xored     = textBytes.PerformXorOperation(PurchaseDataKey);

                using(var values = new ContentValues()) {
                    values.Put(PurchasesProductId, productId);
                    values.Put(PurchasesPurchaseData, xored);
                    db.InsertOrThrow(PurchasesTableName, null, values);
                }

                // The cache takes the object passed in, so later FindPurchase calls for this
                // product return it without reading the database.
                PurchasesCache[productId] = purchase;
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            // Raised after the lock with the saved object.
            OnPurchaseSaved?.Invoke(purchase);
        }

        internal Purchase[] GetPurchases()
        {
            try {
                SyncLock.EnterReadLock();

                var db        = ReadableDatabase;
                var purchases = new List<Purchase>();

                using(var cursor = db.RawQuery($"select {PurchasesProductId}, {PurchasesPurchaseData} from {PurchasesTableName}", null)) {
                    while(cursor.MoveToNext()) {
                        var purchase = ReadPurchase(cursor);
                        purchases.Add(purchase);
                        // Every row read replaces its cache entry. Entries for products no longer
                        // in the table are not removed here.
                        PurchasesCache[purchase.ProductId] = purchase;
                    }

                    cursor.Close();
                }

                return purchases.ToArray();
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        internal Purchase FindPurchase(string productId)
        {
            // The cache is checked before taking the lock, so a hit returns without touching the
            // database. A product not found is not cached, and the next call queries again.
            if (PurchasesCache.ContainsKey(productId))
            {
                return PurchasesCache[productId];
            }

            try {
                SyncLock.EnterReadLock();

                var db       = ReadableDatabase;
                var purchase = default(Purchase);

                using(var cursor = db.RawQuery($"select {PurchasesProductId}, {PurchasesPurchaseData} from {PurchasesTableName} where {PurchasesProductId} = ?", new[] { productId })) {
                    if(cursor.MoveToNext()) {
                        purchase = ReadPurchase(cursor);
                        // Only found purchases are cached. When nothing matches, the method
                        // returns default(Purchase).
                        PurchasesCache[productId] = purchase;
                    }

                    cursor.Close();
                }

                return purchase;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        private Purchase ReadPurchase(ICursor cursor)
        {
            var purchase = new Purchase {
                ProductId = cursor.GetString(PurchasesProductId)
            };

            // Reverses SavePurchase: XOR with the same key, UTF-8 decode, then JSON parse.
            var xored             = cursor.GetBlob(PurchasesPurchaseData);
            var decryptedBytes    = xored.PerformXorOperation(PurchaseDataKey);
            var    text           = System.Text.Encoding.UTF8.GetString(decryptedBytes);
            var    data           = new JSONObject(text);
            // JSONObject getters throw JSONException when a property is missing or has the wrong
            // type, so a blob that does not decode to the expected JSON makes the whole load fail.
            purchase.Token         = data.GetString(PurchaseTokenProperty);
            purchase.IsManualToken = data.GetBoolean(PurchaseIsManualToken);
            purchase.LastRefreshedOn = data.GetLong(PurchaseLastRefreshedOnProperty);

            return purchase;
        }

        internal void DeletePurchase(string productId)
        {
            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;
                db.Delete(PurchasesTableName, $"{PurchasesProductId} = ?", new[] { productId });
                // Keeps the cache in step with the table, so FindPurchase cannot return the
                // deleted purchase.
                PurchasesCache.Remove(productId);
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            OnPurchaseDeleted?.Invoke(productId);
        }

        internal void IncreaseForwardingQuota(int increaseBy)
        {
            int? existingQuota;
            int  newQuota;
            int  previous;

            try {
                SyncLock.EnterWriteLock();
                var db = WritableDatabase;
                // Current value through the cache-aware helper, called with the open writable
                // database under the write lock. It is null when no quota row exists.
                existingQuota = GetForwardingQuota(db);
                newQuota      = increaseBy;

                // A missing row is treated as 0. The old row is deleted only when one was found,
                // so exactly one row remains after the insert below.
                if(existingQuota != null) {
                    newQuota += existingQuota.Value;
                    db.Delete(ForwardingQuotaTableName, null, null);
                }

                // Negative increaseBy lowers the quota, but never below zero. Example: existing 3
                // with increaseBy -5 gives -2, which is clamped to 0.
                if(newQuota < 0) {
                    newQuota = 0;
                }

                // The record holds the new count and the current UTC time in Unix milliseconds.
                // GetForwardingQuota reads only the count.
                var data = new JSONObject();
                data.Put(ForwardingQuotaCountProperty, newQuota);
                data.Put(ForwardingQuotaLastChangedOnProperty, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                string text      = data.ToString();
                var    textBytes = System.Text.Encoding.UTF8.GetBytes(text);
                var    xored     = textBytes.PerformXorOperation(ForwardingQuotaDataKey);

                using(var values = new ContentValues()) {
                    values.Put(ForwardingQuotaData, xored);
                    db.InsertOrThrow(ForwardingQuotaTableName, null, values);
                }

                // Updating the cache lets later reads return the value without decoding the row.
                ForwardingQuotaCache = newQuota;
            }
            finally {
                SyncLock.ExitWriteLock();
            }

            // Previous counts as 0 when there was no row. Example: no row and increaseBy 10 raises
            // (0, 10), while existing 0 and increaseBy -1 stays 0 and raises nothing.
            previous = existingQuota.GetValueOrDefault();

            if(previous != newQuota) {
                OnForwardingQuotaChange?.Invoke(previous, newQuota);
            }
        }

        /// <summary>
        /// Returns the cached count when there is one. Otherwise it reads the first row, decodes it
        /// with the same XOR key and UTF-8 JSON steps, takes "count", and caches the result,
        /// including null when the table is empty. The caller supplies the database and holds the
        /// lock.
        /// </summary>
        private int? GetForwardingQuota(SQLiteDatabase db)
        {
            if (ForwardingQuotaCache != null)
            {
                return ForwardingQuotaCache.Value;
            }

            var quota = default(int?);

            using(var cursor = db.RawQuery($"select {ForwardingQuotaData} from {ForwardingQuotaTableName}", null)) {
                if(cursor.MoveToNext()) {
                    var xored             = cursor.GetBlob(ForwardingQuotaData);
                    var decryptedBytes    = xored.PerformXorOperation(ForwardingQuotaDataKey);
                    var    text           = System.Text.Encoding.UTF8.GetString(decryptedBytes);
                    var    data           = new JSONObject(text);
                    quota = data.GetInt(ForwardingQuotaCountProperty);
                }

                cursor.Close();
            }

            ForwardingQuotaCache = quota;
            return quota;
        }

        internal int GetForwardingQuota()
        {
            try {
                SyncLock.EnterReadLock();

                var db    = ReadableDatabase;
                int? quota = GetForwardingQuota(db);
                // Missing quota reads as 0 for callers outside the class.
                return quota ?? 0;
            }
            finally {
                SyncLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Receives the object passed to SaveConfiguration, with its Id filled in.
        /// </summary>
        internal delegate void ConfigurationSaved(Configuration configuration);

        /// <summary>
        /// Receives the ids as given to DeleteConfigurations. Messages deleted along with those
        /// configurations do not raise MessagesDeleted.
        /// </summary>
        internal delegate void ConfigurationsDeleted(params long[] configurationIds);

        /// <summary>
        /// previousQuota is 0 when no quota was stored, and newQuota is the value after clamping.
        /// Raised only when the two differ.
        /// </summary>
        internal delegate void ForwardingQuotaChange(int previousQuota, int newQuota);

        /// <summary>
        /// Raised by SaveMessage and by each of the four recipient-level save methods, always with
        /// the message object passed in.
        /// </summary>
        internal delegate void MessageSaved(Message message);

        /// <summary>
        /// Receives the ids as given to DeleteMessages.
        /// </summary>
        internal delegate void MessagesDeleted(params long[] messageIds);

        /// <summary>
        /// Raised on every DeleteProxyEmailAccount call, whether or not an account was stored.
        /// </summary>
        internal delegate void ProxyEmailAccountDeleted();

        /// <summary>
        /// Receives the account object passed to SetProxyEmailAccount.
        /// </summary>
        internal delegate void ProxyEmailAccountSet(ProxyEmailAccount proxyEmailAccount);

        /// <summary>
        /// Receives the product id passed to DeletePurchase, whether or not a row existed.
        /// </summary>
        internal delegate void PurchaseDeleted(string productId);

        /// <summary>
        /// Receives the purchase object passed to SavePurchase, which is also the one now cached.
        /// </summary>
        internal delegate void PurchaseSaved(Purchase purchase);
    }
}
