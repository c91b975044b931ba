/*
 * Exports chosen configurations from the repository to a JSON document at a content URI, and
 * imports such a document back as new configurations and groups. Export builds two levels: an
 * outer object holds the format version and a data string. The data string is the base64 form of
 * the inner JSON's UTF-8 bytes after Encryption.PerformXorOperation with DataKey. Group references
 * are written as random Guids made for each export, and only the groups the exported
 * configurations name are written beside them. Import reverses these steps and saves the groups
 * first, so their new local ids can replace the Guids before each configuration is saved under a
 * conflict-free name.
 */
using Android.Content;
using Android.Provider;
using Taltedex.Android.Core.Configurations;
using Taltedex.Android.Core.Groups;
using Taltedex.Android.Core.Security;
using Taltedex.Android.Core.Storage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Configuration = Taltedex.Android.Core.Storage.Configuration;
using Contact = Taltedex.Android.Core.Storage.Contact;
using Group = Taltedex.Android.Core.Storage.Group;

namespace Taltedex.Android.Core.ImportExport
{
    /// <summary>
    /// Holds a Context for content resolution and the shared Repository instance. Each Export or
    /// Import call builds everything it needs locally and keeps no state between calls beyond these
    /// two fields.
    /// </summary>
    internal class ConfigurationsFileProvider
    {
        /// <summary>
        /// Media type of the exported document; it equals FileContentTypeMajor, a slash, then
        /// FileContentTypeMinor.
        /// </summary>
        internal static readonly string FileContentType = "application/json";

        /// <summary>
        /// Format version written on export. CheckVersion accepts files whose version is at most
        /// this value, so a file marked 2 is refused while 0 or 1 passes.
        /// </summary>
        private const int CurrentVersion = 1;

        /// <summary>
        /// Outer key for the integer format version. It is kept outside the encoded data so
        /// CheckVersion can read it before anything is decoded.
        /// </summary>
        private const string VersionProperty = "version";

        /// <summary>
        /// Outer key whose value is the base64 string produced by ToDataString and read back by
        /// FromDataString.
        /// </summary>
        private const string DataProperty = "data";

        /// <summary>
        /// Parts of FileContentType split at the slash.
        /// </summary>
        internal const string FileContentTypeMajor = "application";

        internal const string FileContentTypeMinor = "json";

        // A static XOR key to very slightly obfuscate the data.
        // Obviously, this is not a cryptographic function.
        // It is just to prevent the user from accidentally causing harm to the configuration.
        private static readonly byte[] DataKey = [0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF];

        /// <summary>
        /// Used only for its ContentResolver, both to open the URI streams and to read the device's
        /// Android id.
        /// </summary>
        private readonly Context context;

        /// <summary>
        /// Source of configurations and groups on export and target of all saves on import; fetched
        /// once from Repository.GetInstance in the constructor.
        /// </summary>
        private readonly Repository repository;

        internal ConfigurationsFileProvider(Context context)
        {
            this.context = context;
            repository = Repository.GetInstance();
        }

        // methods for export

        internal void Export(long[] configurationIds, global::Android.Net.Uri uri)
        {
            // The whole document is built in memory before the output stream is opened, so nothing
            // is written to the URI if reading a configuration or group throws.
            JsonObject newerJson = ExportJson(configurationIds);
            string newerJsonString = newerJson.ToJsonString();
            byte[] newerJsonStringBytes = Encoding.UTF8.GetBytes(newerJsonString);
            using Stream outputStream = context.ContentResolver.OpenOutputStream(uri);
            // Writes the UTF-8 bytes of the compact JSON text in one call; the using declaration
            // disposes the stream when the method returns.
            outputStream.Write(newerJsonStringBytes);
        }

        /// <summary>
        /// Returns the outer object with version and data. Configurations are written in the order
        /// of configurationIds and fetched one by one, so a repeated id yields a repeated entry in
        /// the file.
        /// </summary>
        private JsonObject ExportJson(long[] configurationIds)
        {
            JsonObject json = [];

            json[VersionProperty] = CurrentVersion;

            JsonObject dataJson = [];

            // Records the exporting device's Android id so ImportJson can decide whether
            // device-bound values such as contact ids and subscription ids still apply.
            dataJson["systemId"] = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);

            // export configurations
            JsonArray configurationsJson = [];

            // export groups together
            Dictionary<long, Guid> localIdsToLocalOrRandomPersistentIds = [];

            foreach (long configurationId in configurationIds)
            {
                Configuration configuration = repository.GetConfiguration(configurationId);
                JsonObject configurationJson = [];
                configurationJson["name"] = configuration.Name;
                configurationJson["isActive"] = configuration.IsActive;
                // Flags are converted to the file schema enum and stored as an int, so the number
                // in the file does not depend on the storage enum's values.
                configurationJson["targets"] = (int)ToJsonTarget(configuration.Targets);
                var incomingSubscriptionIdsJson = new JsonArray();
                // Subscription ids are written unchanged; ImportJson keeps them only when the file
                // is opened on the device that wrote it.
                foreach (int id in configuration.IncomingSubscriptionIds)
                {
                    incomingSubscriptionIdsJson.Add(id);
                }
                configurationJson["incomingSubscriptionIds"] = incomingSubscriptionIdsJson;
                configurationJson["forwardFromEveryone"] = configuration.ForwardFromEveryone;

                JsonArray fromContactsJson = [];
                foreach (Contact contact in configuration.FromContacts)
                {
                    JsonObject contactJson = [];
                    // contactId is device-bound and is dropped when importing on another device,
                    // while resource is restored on every device.
                    contactJson["contactId"] = contact.ContactId;
                    contactJson["resource"] = contact.Resource;
                    fromContactsJson.Add(contactJson);
                }
                configurationJson["fromContacts"] = fromContactsJson;

                JsonArray fromGroupIdsJson = [];
                foreach (long groupId in configuration.FromGroupIds)
                {
                    // The map is shared by the from and to lists of every configuration. For
                    // example, group 7 used as a source in two configurations appears twice under
                    // the same Guid, and once in the groups array.
                    if (!localIdsToLocalOrRandomPersistentIds.ContainsKey(groupId))
                    {
                        // A fresh random Guid stands in for the local id, so the local id never
                        // reaches the file, and exporting the same group twice gives two different
                        // Guids.
                        localIdsToLocalOrRandomPersistentIds[groupId] = Guid.NewGuid();
                    }
                    Guid id = localIdsToLocalOrRandomPersistentIds[groupId];
                    fromGroupIdsJson.Add(id);
                }
                configurationJson["fromGroupIds"] = fromGroupIdsJson;

                JsonArray contactMatchesJson = [];
                foreach (ContactMatch contactMatch in configuration.ContactMatches)
                {
                    JsonObject contactMatchJson = [];
                    contactMatchJson["match"] = contactMatch.Match;
                    // Match positions go through the same flag-by-flag conversion as targets.
                    contactMatchJson["matchPositions"] = (int)ToJsonContactMatchPositions(contactMatch.MatchPositions);
                    contactMatchesJson.Add(contactMatchJson);
                }
                configurationJson["contactMatches"] = contactMatchesJson;

                configurationJson["bounceToSender"] = configuration.BounceToSender;

                JsonArray toContactsJson = [];
                foreach (Contact contact in configuration.ToContacts)
                {
                    JsonObject contactJson = [];
                    contactJson["contactId"] = contact.ContactId;
                    contactJson["resource"] = contact.Resource;
                    toContactsJson.Add(contactJson);
                }
                configurationJson["toContacts"] = toContactsJson;

                JsonArray toGroupIdsJson = [];
                // Target groups reuse the same map, so a group that is both a source and a target
                // is written to the groups array once.
                foreach (long groupId in configuration.ToGroupIds)
                {
                    if (!localIdsToLocalOrRandomPersistentIds.ContainsKey(groupId))
                    {
                        localIdsToLocalOrRandomPersistentIds[groupId] = Guid.NewGuid();
                    }
                    Guid id = localIdsToLocalOrRandomPersistentIds[groupId];
                    toGroupIdsJson.Add(id);
                }
                configurationJson["toGroupIds"] = toGroupIdsJson;

                // A null value is stored as JSON null; ImportJson reads it back with ?., so null
                // and a missing key both give null.
                configurationJson["outgoingSubscriptionId"] = configuration.OutgoingSubscriptionId; // nullable

                configurationJson["fixedMessage"] = configuration.FixedMessage; // nullable

                configurationJson["callNotificationContent"] = configuration.CallNotificationContent; // nullable

                JsonArray substringsJson = [];
                foreach (Substring substring in configuration.Substrings)
                {
                    JsonObject substringJson = [];
                    substringJson["find"] = substring.Find;
                    substringJson["isRegex"] = substring.IsRegex;
                    substringJson["findPositions"] = (int)ToJsonSubstringPositions(substring.FindPositions);
                    substringJson["findMode"] = (int)ToJsonSubstringMode(substring.FindMode);
                    substringJson["replace"] = substring.Replace; // nullable
                    // OrderIndex is copied as a number; no sorting or renumbering happens on
                    // export or import.
                    substringJson["orderIndex"] = substring.OrderIndex;
                    substringsJson.Add(substringJson);
                }
                configurationJson["substrings"] = substringsJson;

                configurationJson["senderInfoToAppend"] = (int)ToJsonSenderInfoAppend(configuration.SenderInfoToAppend);

                JsonArray breakSchedulesJson = [];
                foreach (BreakSchedule breakSchedule in configuration.BreakSchedules)
                {
                    JsonObject breakScheduleJson = [];
                    breakScheduleJson["onDays"] = (int)ToJsonBreakScheduleDays(breakSchedule.OnDays);
                    // Hours and minutes are copied with no range check in either direction.
                    breakScheduleJson["fromHour"] = breakSchedule.FromHour;
                    breakScheduleJson["fromMinute"] = breakSchedule.FromMinute;
                    breakScheduleJson["toHour"] = breakSchedule.ToHour;
                    breakScheduleJson["toMinute"] = breakSchedule.ToMinute;
                    breakSchedulesJson.Add(breakScheduleJson);
                }
                configurationJson["breakSchedules"] = breakSchedulesJson;

                configurationsJson.Add(configurationJson);
            }
            dataJson["configurations"] = configurationsJson;

            // export persistent ids referenced by configurations as groups
            JsonArray groups = [];
            // Runs after all configurations, so the map holds every referenced group. Only those
            // groups are exported, each fetched from the repository by its local id.
            foreach (long localId in localIdsToLocalOrRandomPersistentIds.Keys)
            {
                Group group = repository.GetGroup(localId);
                JsonObject groupJson = [];
                // This Guid matches the ones in fromGroupIds and toGroupIds, which is how
                // ImportJson relinks configurations to the newly saved groups.
                groupJson["id"] = localIdsToLocalOrRandomPersistentIds[localId];
                groupJson["name"] = group.Name;
                JsonArray contactsJson = [];
                foreach (Contact groupContact in group.Contacts)
                {
                    JsonObject contactJson = [];
                    contactJson["contactId"] = groupContact.ContactId;
                    contactJson["resource"] = groupContact.Resource;
                    contactsJson.Add(contactJson);
                }
                groupJson["contacts"] = contactsJson;
                groups.Add(groupJson);
            }
            dataJson["groups"] = groups;
            // The inner object travels as a single encoded string, so its fields are not readable
            // as plain JSON in the file.
            string dataString = ToDataString(dataJson);

            json[DataProperty] = dataString;
            return json;
        }

        /// <summary>
        /// Serializes the inner object to compact JSON, takes its UTF-8 bytes, runs them through
        /// Encryption.PerformXorOperation with DataKey, and base64-encodes the result so it fits in
        /// a JSON string. FromDataString applies the same steps in reverse order.
        /// </summary>
        private string ToDataString(JsonObject dataJson)
        {
            string dataJsonString = dataJson.ToJsonString();
            return Convert.ToBase64String(Encryption.PerformXorOperation(Encoding.UTF8.GetBytes(dataJsonString), DataKey));
        }

        /// <summary>
        /// Copies each of the three known flags on its own. Sms plus Calls yields the schema's Sms
        /// plus Calls, no flags yields 0, and bits outside these three are not carried.
        /// </summary>
        private static ConfigurationsFileSchema.Configuration.Target ToJsonTarget(Configuration.Target target)
        {
            ConfigurationsFileSchema.Configuration.Target rv = 0;
            if ((target & Configuration.Target.Sms) == Configuration.Target.Sms)
            {
                rv |= ConfigurationsFileSchema.Configuration.Target.Sms;
            }
            if ((target & Configuration.Target.Mms) == Configuration.Target.Mms)
            {
                rv |= ConfigurationsFileSchema.Configuration.Target.Mms;
            }
            if ((target & Configuration.Target.Calls) == Configuration.Target.Calls)
            {
                rv |= ConfigurationsFileSchema.Configuration.Target.Calls;
            }
            return rv;
        }

        /// <summary>
        /// Same flag-by-flag copy for Start, Middle and End; any combination, including none,
        /// passes through.
        /// </summary>
        private static ConfigurationsFileSchema.Configuration.ContactMatch.Positions ToJsonContactMatchPositions(ContactMatch.Positions positions)
        {
            ConfigurationsFileSchema.Configuration.ContactMatch.Positions rv = 0;
            if ((positions & ContactMatch.Positions.Start) == ContactMatch.Positions.Start)
            {
                rv |= ConfigurationsFileSchema.Configuration.ContactMatch.Positions.Start;
            }
            if ((positions & ContactMatch.Positions.Middle) == ContactMatch.Positions.Middle)
            {
                rv |= ConfigurationsFileSchema.Configuration.ContactMatch.Positions.Middle;
            }
            if ((positions & ContactMatch.Positions.End) == ContactMatch.Positions.End)
            {
                rv |= ConfigurationsFileSchema.Configuration.ContactMatch.Positions.End;
            }
            return rv;
        }

        /// <summary>
        /// Mirrors ToJsonContactMatchPositions for the substring position enums.
        /// </summary>
        private static ConfigurationsFileSchema.Configuration.Substring.Positions ToJsonSubstringPositions(Substring.Positions positions)
        {
            ConfigurationsFileSchema.Configuration.Substring.Positions rv = 0;
            if ((positions & Substring.Positions.Start) == Substring.Positions.Start)
            {
                rv |= ConfigurationsFileSchema.Configuration.Substring.Positions.Start;
            }
            if ((positions & Substring.Positions.Middle) == Substring.Positions.Middle)
            {
                rv |= ConfigurationsFileSchema.Configuration.Substring.Positions.Middle;
            }
            if ((positions & Substring.Positions.End) == Substring.Positions.End)
            {
                rv |= ConfigurationsFileSchema.Configuration.Substring.Positions.End;
            }
            return rv;
        }

        /// <summary>
        /// Unlike the flag converters, any value other than the three known modes throws
        /// ArgumentException instead of being dropped, which aborts the export.
        /// </summary>
        private static ConfigurationsFileSchema.Configuration.Substring.Mode ToJsonSubstringMode(Substring.Mode mode)
        {
            return mode switch
            {
                Substring.Mode.Optional => ConfigurationsFileSchema.Configuration.Substring.Mode.Optional,
                Substring.Mode.RequireExist => ConfigurationsFileSchema.Configuration.Substring.Mode.RequireExist,
                Substring.Mode.RequireAbsent => ConfigurationsFileSchema.Configuration.Substring.Mode.RequireAbsent,
                _ => throw new ArgumentException("Unexpected substring mode")
            };
        }

        /// <summary>
        /// Starts from None and adds Name and Phone separately, so None in gives None out and both
        /// in gives both out.
        /// </summary>
        private static ConfigurationsFileSchema.Configuration.SenderInfoAppend ToJsonSenderInfoAppend(Configuration.SenderInfoAppend append)
        {
            ConfigurationsFileSchema.Configuration.SenderInfoAppend rv = ConfigurationsFileSchema.Configuration.SenderInfoAppend.None;
            if ((append & Configuration.SenderInfoAppend.Name) == Configuration.SenderInfoAppend.Name)
            {
                rv |= ConfigurationsFileSchema.Configuration.SenderInfoAppend.Name;
            }
            if ((append & Configuration.SenderInfoAppend.Phone) == Configuration.SenderInfoAppend.Phone)
            {
                rv |= ConfigurationsFileSchema.Configuration.SenderInfoAppend.Phone;
            }
            return rv;
        }

        /// <summary>
        /// Maps each weekday flag separately, so any combination passes through; for example, Sat
        /// plus Sun gives the schema's Sat plus Sun.
        /// </summary>
        private static ConfigurationsFileSchema.Configuration.BreakSchedule.Days ToJsonBreakScheduleDays(BreakSchedule.Days days)
        {
            ConfigurationsFileSchema.Configuration.BreakSchedule.Days rv = ConfigurationsFileSchema.Configuration.BreakSchedule.Days.None;
            if ((days & BreakSchedule.Days.Sun) == BreakSchedule.Days.Sun)
            {
                rv |= ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Sun;
            }
            if ((days & BreakSchedule.Days.Mon) == BreakSchedule.Days.Mon)
            {
                rv |= ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Mon;
            }
            if ((days & BreakSchedule.Days.Tue) == BreakSchedule.Days.Tue)
            {
                rv |= ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Tue;
            }
            if ((days & BreakSchedule.Days.Wed) == BreakSchedule.Days.Wed)
            {
                rv |= ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Wed;
            }
            if ((days & BreakSchedule.Days.Thu) == BreakSchedule.Days.Thu)
            {
                rv |= ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Thu;
            }
            if ((days & BreakSchedule.Days.Fri) == BreakSchedule.Days.Fri)
            {
                rv |= ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Fri;
            }
            if ((days & BreakSchedule.Days.Sat) == BreakSchedule.Days.Sat)
            {
                rv |= ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Sat;
            }
            return rv;
        }

        // methods for import

        internal long[] Import(global::Android.Net.Uri uri)
        {
            byte[] newerJsonStringBytes;
            using (Stream inputStream = context.ContentResolver.OpenInputStream(uri))
            {
                // The whole stream is copied into one buffer.
                using var memoryStream = new MemoryStream();
                inputStream.CopyTo(memoryStream);
                newerJsonStringBytes = memoryStream.ToArray();
            }

            // The top-level value must be a JSON object; AsObject throws otherwise.
            JsonObject newerJson = JsonObject.Parse(Encoding.UTF8.GetString(newerJsonStringBytes)).AsObject();

            return ImportJson(newerJson);
        }

        /// <summary>
        /// The version is checked before decoding, and groups are saved before configurations,
        /// because configurations refer to groups only by Guids that the groups loop maps to new
        /// local ids. Every item becomes a new record and nothing existing is updated. Saves happen
        /// one by one, so an exception partway leaves the groups and configurations saved so far in
        /// the repository.
        /// </summary>
        private long[] ImportJson(JsonObject json)
        {
            CheckVersion(json);
            string dataString = json[DataProperty].GetValue<string>();
            JsonObject dataJson = FromDataString(dataString);

            var systemId = dataJson["systemId"].GetValue<string>();
            var currentSystemId = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
            // When the Android ids differ, contact ids, incoming subscription ids and the outgoing
            // subscription id are left unset because they refer to the exporting device. Resources
            // and all other fields are still imported.
            var isOriginalDevice = systemId == currentSystemId;

            // Filled while groups are saved and read while configuration group lists are rebuilt.
            // A Guid with no entry makes the indexer throw KeyNotFoundException.
            Dictionary<Guid, long> persistentIdsToLocalIds = [];

            // import groups
            JsonArray groupsJson = dataJson["groups"].AsArray();
            // Starts with the existing groups and grows with each saved group, so the name check
            // also sees names chosen earlier in this import.
            var groups = new List<Group>(repository.GetGroups());
            foreach (JsonNode groupJson in groupsJson)
            {
                JsonObject groupJsonObject = groupJson.AsObject();
                var groupToSave = new Group();
                var persistentId = groupJsonObject["id"].GetValue<Guid>();
                var originalName = groupJsonObject["name"].GetValue<string>();
                // The saved name may differ from the exported one when it clashes with a group
                // already in the list.
                groupToSave.Name = Groups.Miscellaneous.ConflictFreeName(originalName, groups);
                JsonArray contactsJson = groupJsonObject["contacts"].AsArray();
                var contacts = new List<Contact>();
                foreach (JsonNode contactJson in contactsJson)
                {
                    JsonObject contactJsonObject = contactJson.AsObject();
                    var contact = new Contact();
                    if (isOriginalDevice)
                    {
                        // ?. keeps a JSON null contactId as null instead of throwing.
                        contact.ContactId = contactJsonObject["contactId"]?.GetValue<long>();
                    }
                    contact.Resource = contactJsonObject["resource"].GetValue<string>();
                    contacts.Add(contact);
                }
                groupToSave.Contacts = contacts.ToArray();
                repository.SaveGroup(groupToSave);
                groups.Add(groupToSave);
                // Id is read only after SaveGroup, and its Value is taken, so the map holds the id
                // the repository now uses for this group.
                persistentIdsToLocalIds[persistentId] = groupToSave.Id.Value;
            }

            var configurationIds = new List<long>();

            // import configurations
            JsonArray configurationsJson = dataJson["configurations"].AsArray();
            // Like the groups list: existing configurations plus each one saved below, so imported
            // names stay distinct from each other as well.
            var configurations = new List<Configuration>(repository.GetConfigurations());
            foreach (JsonNode configurationJson in configurationsJson)
            {
                JsonObject jsonObject = configurationJson.AsObject();
                var configurationToSave = new Configuration();
                var originalName = jsonObject["name"].GetValue<string>();
                configurationToSave.Name = Configurations.Miscellaneous.ConflictFreeName(originalName, configurations);
                configurationToSave.IsActive = jsonObject["isActive"].GetValue<bool>();
                // The int is cast to the schema enum and converted flag by flag, so unknown bits
                // in the file are ignored.
                ConfigurationsFileSchema.Configuration.Target jsonTarget = (ConfigurationsFileSchema.Configuration.Target)jsonObject["targets"].GetValue<int>();
                configurationToSave.Targets = ToStorageTarget(jsonTarget);
                var incomingSubscriptionIds = new List<int>();
                if (isOriginalDevice)
                {
                    // On another device the list stays empty rather than carrying ids that belong
                    // to the exporting device.
                    JsonArray incomingSubscriptionIdsJson = jsonObject["incomingSubscriptionIds"].AsArray();
                    foreach (JsonNode incomingSubscriptionIdJson in incomingSubscriptionIdsJson)
                    {
                        int incomingSubscriptionId = incomingSubscriptionIdJson.GetValue<int>();
                        incomingSubscriptionIds.Add(incomingSubscriptionId);
                    }
                }
                configurationToSave.IncomingSubscriptionIds = incomingSubscriptionIds.ToArray();
                configurationToSave.ForwardFromEveryone = jsonObject["forwardFromEveryone"].GetValue<bool>();

                JsonArray fromContactsJson = jsonObject["fromContacts"].AsArray();
                var fromContacts = new List<Contact>();
                foreach (JsonNode fromContactJson in fromContactsJson)
                {
                    JsonObject fromContactJsonObject = fromContactJson.AsObject();
                    var contact = new Contact();
                    if (isOriginalDevice)
                    {
                        contact.ContactId = fromContactJsonObject["contactId"]?.GetValue<long>();
                    }
                    contact.Resource = fromContactJsonObject["resource"].GetValue<string>();
                    fromContacts.Add(contact);
                }
                configurationToSave.FromContacts = fromContacts.ToArray();

                JsonArray fromGroupIdsJson = jsonObject["fromGroupIds"].AsArray();
                var fromGroupIds = new List<long>();
                foreach (JsonNode fromGroupIdJson in fromGroupIdsJson)
                {
                    var persistentId = fromGroupIdJson.GetValue<Guid>();
                    // Translates the file Guid to the local id of the group saved above.
                    var groupId = persistentIdsToLocalIds[persistentId];
                    fromGroupIds.Add(groupId);
                }
                configurationToSave.FromGroupIds = fromGroupIds.ToArray();

                JsonArray contactMatchesJson = jsonObject["contactMatches"].AsArray();
                var contactMatches = new List<ContactMatch>();
                foreach (JsonNode contactMatchJson in contactMatchesJson)
                {
                    JsonObject contactMatchJsonObject = contactMatchJson.AsObject();
                    var contactMatch = new ContactMatch();
                    contactMatch.Match = contactMatchJsonObject["match"].GetValue<string>();
                    ConfigurationsFileSchema.Configuration.ContactMatch.Positions jsonPositions = (ConfigurationsFileSchema.Configuration.ContactMatch.Positions)contactMatchJsonObject["matchPositions"].GetValue<int>();
                    contactMatch.MatchPositions = ToStorageContactMatchPositions(jsonPositions);
                    contactMatches.Add(contactMatch);
                }
                configurationToSave.ContactMatches = contactMatches.ToArray();

                configurationToSave.BounceToSender = jsonObject["bounceToSender"].GetValue<bool>();

                JsonArray toContactsJson = jsonObject["toContacts"].AsArray();
                var toContacts = new List<Contact>();
                foreach (JsonNode toContactJson in toContactsJson)
                {
                    JsonObject toContactJsonObject = toContactJson.AsObject();
                    var contact = new Contact();
                    if (isOriginalDevice)
                    {
                        contact.ContactId = toContactJsonObject["contactId"]?.GetValue<long>();
                    }
                    contact.Resource = toContactJsonObject["resource"].GetValue<string>();
                    toContacts.Add(contact);
                }
                configurationToSave.ToContacts = toContacts.ToArray();

                JsonArray toGroupIdsJson = jsonObject["toGroupIds"].AsArray();
                var toGroupIds = new List<long>();
                foreach (JsonNode toGroupIdJson in toGroupIdsJson)
                {
                    var persistentId = toGroupIdJson.GetValue<Guid>();
                    var groupId = persistentIdsToLocalIds[persistentId];
                    toGroupIds.Add(groupId);
                }
                configurationToSave.ToGroupIds = toGroupIds.ToArray();

                if (isOriginalDevice)
                {
                    // Left unset on another device; on the exporting device, null or a missing key
                    // gives null.
                    configurationToSave.OutgoingSubscriptionId = jsonObject["outgoingSubscriptionId"]?.GetValue<int>();
                }

                configurationToSave.FixedMessage = jsonObject["fixedMessage"]?.GetValue<string>();

                configurationToSave.CallNotificationContent = jsonObject["callNotificationContent"]?.GetValue<string>();

                JsonArray substringsJson = jsonObject["substrings"].AsArray();
                var substrings = new List<Substring>();
                foreach (JsonNode substringJson in substringsJson)
                {
                    JsonObject substringJsonObject = substringJson.AsObject();
                    var substring = new Substring();
                    substring.Find = substringJsonObject["find"].GetValue<string>();
                    substring.IsRegex = substringJsonObject["isRegex"].GetValue<bool>();
                    ConfigurationsFileSchema.Configuration.Substring.Positions jsonFindPositions = (ConfigurationsFileSchema.Configuration.Substring.Positions)substringJsonObject["findPositions"].GetValue<int>();
                    substring.FindPositions = ToStorageSubstringPositions(jsonFindPositions);
                    ConfigurationsFileSchema.Configuration.Substring.Mode jsonFindMode = (ConfigurationsFileSchema.Configuration.Substring.Mode)substringJsonObject["findMode"].GetValue<int>();
                    // An unknown mode number in the file throws ArgumentException from
                    // ToStorageSubstringMode and stops the import at this configuration.
                    substring.FindMode = ToStorageSubstringMode(jsonFindMode);
                    substring.Replace = substringJsonObject["replace"]?.GetValue<string>();
                    substring.OrderIndex = substringJsonObject["orderIndex"].GetValue<int>();
                    substrings.Add(substring);
                }
                configurationToSave.Substrings = substrings.ToArray();

                ConfigurationsFileSchema.Configuration.SenderInfoAppend jsonAppend = (ConfigurationsFileSchema.Configuration.SenderInfoAppend)jsonObject["senderInfoToAppend"].GetValue<int>();
                configurationToSave.SenderInfoToAppend = ToStorageSenderInfoAppend(jsonAppend);

                JsonArray breakSchedulesJson = jsonObject["breakSchedules"].AsArray();
                var breakSchedules = new List<BreakSchedule>();
                foreach (JsonNode breakScheduleJson in breakSchedulesJson)
                {
                    JsonObject breakScheduleJsonObject = breakScheduleJson.AsObject();
                    var breakSchedule = new BreakSchedule();
                    ConfigurationsFileSchema.Configuration.BreakSchedule.Days jsonOnDays = (ConfigurationsFileSchema.Configuration.BreakSchedule.Days)breakScheduleJsonObject["onDays"].GetValue<int>();
                    breakSchedule.OnDays = ToStorageBreakScheduleDays(jsonOnDays);
                    breakSchedule.FromHour = breakScheduleJsonObject["fromHour"].GetValue<int>();
                    breakSchedule.FromMinute = breakScheduleJsonObject["fromMinute"].GetValue<int>();
                    breakSchedule.ToHour = breakScheduleJsonObject["toHour"].GetValue<int>();
                    breakSchedule.ToMinute = breakScheduleJsonObject["toMinute"].GetValue<int>();
                    breakSchedules.Add(breakSchedule);
                }
                configurationToSave.BreakSchedules = breakSchedules.ToArray();

                // Saved one configuration at a time; the Id read below comes from this save.
                repository.SaveConfiguration(configurationToSave);

                // Added so later configurations in the file get names distinct from this one.
                configurations.Add(configurationToSave);
                configurationIds.Add(configurationToSave.Id.Value);
            }

            // The spread copies the collected ids into the returned array.
            return [.. configurationIds];
        }

        /// <summary>
        /// Refuses only newer files; equal or older versions pass without any conversion. The check
        /// runs before any data is decoded.
        /// </summary>
        private void CheckVersion(JsonObject json)
        {
            var currentVersion = json[VersionProperty].GetValue<int>();
            if (currentVersion > CurrentVersion)
            {
                throw new IncompatibleVersionException();
            }
        }

        /// <summary>
        /// Mirrors ToDataString: base64-decodes, runs the bytes through PerformXorOperation with
        /// the same DataKey, decodes UTF-8 and parses. Invalid base64 makes
        /// Convert.FromBase64String throw FormatException.
        /// </summary>
        private JsonObject FromDataString(string dataString)
        {
            byte[] dataJsonBytes = Encryption.PerformXorOperation(Convert.FromBase64String(dataString), DataKey);
            string dataJsonString = Encoding.UTF8.GetString(dataJsonBytes);

            return JsonObject.Parse(dataJsonString).AsObject();
        }

        /// <summary>
        /// Inverse of ToJsonTarget over the same three flags; for example, a file value holding
        /// only the schema's Mms yields Configuration.Target.Mms.
        /// </summary>
        private static Configuration.Target ToStorageTarget(ConfigurationsFileSchema.Configuration.Target target)
        {
            Configuration.Target rv = 0;
            if ((target & ConfigurationsFileSchema.Configuration.Target.Sms) == ConfigurationsFileSchema.Configuration.Target.Sms)
            {
                rv |= Configuration.Target.Sms;
            }
            if ((target & ConfigurationsFileSchema.Configuration.Target.Mms) == ConfigurationsFileSchema.Configuration.Target.Mms)
            {
                rv |= Configuration.Target.Mms;
            }
            if ((target & ConfigurationsFileSchema.Configuration.Target.Calls) == ConfigurationsFileSchema.Configuration.Target.Calls)
            {
                rv |= Configuration.Target.Calls;
            }
            return rv;
        }

        /// <summary>
        /// Inverse of ToJsonContactMatchPositions; bits outside Start, Middle and End are dropped.
        /// </summary>
        private static ContactMatch.Positions ToStorageContactMatchPositions(ConfigurationsFileSchema.Configuration.ContactMatch.Positions positions)
        {
            ContactMatch.Positions rv = 0;
            if ((positions & ConfigurationsFileSchema.Configuration.ContactMatch.Positions.Start) == ConfigurationsFileSchema.Configuration.ContactMatch.Positions.Start)
            {
                rv |= ContactMatch.Positions.Start;
            }
            if ((positions & ConfigurationsFileSchema.Configuration.ContactMatch.Positions.Middle) == ConfigurationsFileSchema.Configuration.ContactMatch.Positions.Middle)
            {
                rv |= ContactMatch.Positions.Middle;
            }
            if ((positions & ConfigurationsFileSchema.Configuration.ContactMatch.Positions.End) == ConfigurationsFileSchema.Configuration.ContactMatch.Positions.End)
            {
                rv |= ContactMatch.Positions.End;
            }
            return rv;
        }

        /// <summary>
        /// Inverse of ToJsonSubstringPositions with the same three flags.
        /// </summary>
        private static Substring.Positions ToStorageSubstringPositions(ConfigurationsFileSchema.Configuration.Substring.Positions positions)
        {
            Substring.Positions rv = 0;
            if ((positions & ConfigurationsFileSchema.Configuration.Substring.Positions.Start) == ConfigurationsFileSchema.Configuration.Substring.Positions.Start)
            {
                rv |= Substring.Positions.Start;
            }
            if ((positions & ConfigurationsFileSchema.Configuration.Substring.Positions.Middle) == ConfigurationsFileSchema.Configuration.Substring.Positions.Middle)
            {
                rv |= Substring.Positions.Middle;
            }
            if ((positions & ConfigurationsFileSchema.Configuration.Substring.Positions.End) == ConfigurationsFileSchema.Configuration.Substring.Positions.End)
            {
                rv |= Substring.Positions.End;
            }
            return rv;
        }

        /// <summary>
        /// Reverse of ToJsonSubstringMode. A number cast from the file that matches none of the
        /// three modes lands on the throwing default arm.
        /// </summary>
        private static Substring.Mode ToStorageSubstringMode(ConfigurationsFileSchema.Configuration.Substring.Mode mode)
        {
            return mode switch
            {
                ConfigurationsFileSchema.Configuration.Substring.Mode.Optional => Substring.Mode.Optional,
                ConfigurationsFileSchema.Configuration.Substring.Mode.RequireExist => Substring.Mode.RequireExist,
                ConfigurationsFileSchema.Configuration.Substring.Mode.RequireAbsent => Substring.Mode.RequireAbsent,
                _ => throw new ArgumentException("Unexpected substring mode")
            };
        }

        /// <summary>
        /// Inverse of ToJsonSenderInfoAppend; a file value of 0 gives None.
        /// </summary>
        private static Configuration.SenderInfoAppend ToStorageSenderInfoAppend(ConfigurationsFileSchema.Configuration.SenderInfoAppend append)
        {
            Configuration.SenderInfoAppend rv = Configuration.SenderInfoAppend.None;
            if ((append & ConfigurationsFileSchema.Configuration.SenderInfoAppend.Name) == ConfigurationsFileSchema.Configuration.SenderInfoAppend.Name)
            {
                rv |= Configuration.SenderInfoAppend.Name;
            }
            if ((append & ConfigurationsFileSchema.Configuration.SenderInfoAppend.Phone) == ConfigurationsFileSchema.Configuration.SenderInfoAppend.Phone)
            {
                rv |= Configuration.SenderInfoAppend.Phone;
            }
            return rv;
        }

        /// <summary>
        /// Inverse of ToJsonBreakScheduleDays. Each weekday is tested on its own, so a file value
        /// with no day bits gives None.
        /// </summary>
        private static BreakSchedule.Days ToStorageBreakScheduleDays(ConfigurationsFileSchema.Configuration.BreakSchedule.Days days)
        {
            BreakSchedule.Days rv = BreakSchedule.Days.None;
            if ((days & ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Sun) == ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Sun)
            {
                rv |= BreakSchedule.Days.Sun;
            }
            if ((days & ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Mon) == ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Mon)
            {
                rv |= BreakSchedule.Days.Mon;
            }
            if ((days & ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Tue) == ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Tue)
            {
                rv |= BreakSchedule.Days.Tue;
            }
            if ((days & ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Wed) == ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Wed)
            {
                rv |= BreakSchedule.Days.Wed;
            }
            if ((days & ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Thu) == ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Thu)
            {
                rv |= BreakSchedule.Days.Thu;
            }
            if ((days & ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Fri) == ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Fri)
            {
                rv |= BreakSchedule.Days.Fri;
            }
            if ((days & ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Sat) == ConfigurationsFileSchema.Configuration.BreakSchedule.Days.Sat)
            {
                rv |= BreakSchedule.Days.Sat;
            }
            return rv;
        }
    }
}
