/*
 * Models the sideload update manifest, whose root has one application element with version number,
 * version name, minimum API level, location and per-language release notes. Each nested class
 * fills itself in one of two ways: Load reads XML attributes and elements, and FromJson reads the
 * object that its ToJson wrote. XML uses lowercase attribute and element names, while JSON uses
 * the C# property names through nameof. Properties have private setters and are filled only by
 * these methods, so an instance made with new stays empty until one of them runs.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace Taltedex.Android.Core.Sideload
{
    internal class SideloadManifest
    {
        internal class Application
        {
            internal class Notes
            {
                internal class Locale
                {
                    private const string LanguageCodeAttributeName = "languageCode";
                    private const string IsDefaultAttributeName = "isDefault";

                    internal string LanguageCode { get; private set; }
                    internal bool IsDefault { get; private set; }
                    internal string Content { get; private set; }

                    internal void Load(XElement element)
                    {
                        XAttribute languageCodeAttribute = element.Attribute(LanguageCodeAttributeName);
                        // languageCode is required, and if it is missing, reading Value throws.
                        LanguageCode = languageCodeAttribute.Value;

                        XAttribute isDefaultAttribute = element.Attribute(IsDefaultAttributeName);
                        // isDefault is optional and defaults to false. When present it must parse
                        // as "true" or "false" in any case, or bool.Parse throws.
                        IsDefault = isDefaultAttribute is not null ? bool.Parse(isDefaultAttribute.Value) : false;

                        // Takes the element's concatenated text. The fragment renders this text as
                        // HTML.
                        Content = element.Value;
                    }

                    /// <summary>
                    /// A missing LanguageCode or Content key throws, while a missing IsDefault
                    /// reads as false.
                    /// </summary>
                    internal void FromJson(JsonObject json)
                    {
                        LanguageCode = json[nameof(LanguageCode)].GetValue<string>();
                        IsDefault = json[nameof(IsDefault)]?.GetValue<bool>() ?? false;
                        Content = json[nameof(Content)].GetValue<string>();
                    }

                    /// <summary>
                    /// Always writes all three keys, so FromJson never needs its IsDefault fallback
                    /// for output produced here.
                    /// </summary>
                    internal JsonObject ToJson()
                    {
                        JsonObject json = new()
                        {
                            [nameof(LanguageCode)] = LanguageCode,
                            [nameof(IsDefault)] = IsDefault,
                            [nameof(Content)] = Content,
                        };
                        return json;
                    }
                }

                private const string LocaleElementName = "locale";

                internal Locale[] Locales { get; private set; }

                internal void Load(XElement element)
                {
                    // Reads only direct child locale elements, so an empty notes element gives an
                    // empty array.
                    IEnumerable<XElement> localeElements = element.Elements(LocaleElementName);
                    List<SideloadManifest.Application.Notes.Locale> locales = new();
                    foreach (XElement localeElement in localeElements)
                    {
                        Locale locale = new();
                        locale.Load(localeElement);
                        locales.Add(locale);
                    }
                    Locales = locales.ToArray();
                }

                internal void FromJson(JsonObject json)
                {
                    // Locales keep their JSON array order, which matches the order ToJson wrote.
                    JsonArray localesArray = json[nameof(Locales)].AsArray();
                    int localesArrayLength = localesArray.Count;
                    Locale[] loadedLocales = new Locale[localesArrayLength];
                    for (int i = 0; i < localesArrayLength; ++i)
                    {
                        JsonObject localeJson = localesArray[i].AsObject();
                        Locale loadedLocale = new();
                        loadedLocale.FromJson(localeJson);
                        loadedLocales[i] = loadedLocale;
                    }
                    Locales = loadedLocales;
                }

                internal JsonObject ToJson()
                {
                    JsonObject json = new();

                    Locale[] locales = Locales;
                    int localesLength = locales.Length;
                    JsonArray localesArray = new();
                    for (int i = 0; i < localesLength; ++i)
                    {
                        Locale locale = locales[i];
                        JsonObject localeJson = locale.ToJson();
                        localesArray.Add(localeJson);
                    }
                    json[nameof(Locales)] = localesArray;

                    return json;
                }
            }

            private const string VersionNumberAttributeName = "versionNumber";
            private const string VersionNameAttributeName = "versionName";
            private const string MinimumApiLevelRequiredAttributeName = "minimumApiLevelRequired";
            private const string LocationAttributeName = "location";
            private const string NotesElementName = "notes";

            internal int VersionNumber { get; private set; }
            internal string VersionName { get; private set; }
            internal int MinimumApiLevelRequired { get; private set; }
            internal string Location { get; private set; }
            internal SideloadManifest.Application.Notes VersionNotes { get; private set; }

            internal void Load(XElement element)
            {
                XAttribute versionNumberAttribute = element.Attribute(VersionNumberAttributeName);
                // The version is required and parsed as an int. The fragment compares it with a
                // long local version number.
                VersionNumber = int.Parse(versionNumberAttribute.Value);
                XAttribute versionNameAttribute = element.Attribute(VersionNameAttributeName);
                VersionName = versionNameAttribute.Value;

                XAttribute minimumApiLevelRequiredAttribute = element.Attribute(MinimumApiLevelRequiredAttributeName);
                // Parsed as an int, and the attribute is required just like the version number.
                MinimumApiLevelRequired = int.Parse(minimumApiLevelRequiredAttribute.Value);

                XAttribute locationAttribute = element.Attribute(LocationAttributeName);
                Location = locationAttribute.Value;

                // The notes element is required, and without it notes.Load throws on the null
                // element.
                XElement notesElement = element.Element(NotesElementName);
                Notes notes = new();
                notes.Load(notesElement);
                VersionNotes = notes;
            }

            internal void FromJson(JsonObject json)
            {
                // Keys match the ones ToJson writes, and a missing key throws.
                VersionNumber = json[nameof(VersionNumber)].GetValue<int>();
                VersionName = json[nameof(VersionName)].GetValue<string>();
                MinimumApiLevelRequired = json[nameof(MinimumApiLevelRequired)].GetValue<int>();
                Location = json[nameof(Location)].GetValue<string>();

                Notes notes = new();
                JsonObject notesJson = json[nameof(VersionNotes)].AsObject();
                notes.FromJson(notesJson);
                VersionNotes = notes;
            }

            internal JsonObject ToJson()
            {
                JsonObject json = new()
                {
                    [nameof(VersionNumber)] = VersionNumber,
                    [nameof(VersionName)] = VersionName,
                    [nameof(MinimumApiLevelRequired)] = MinimumApiLevelRequired,
                    [nameof(Location)] = Location,
                };

                // Notes are nested as their own object under the VersionNotes key.
                JsonObject notesJson = VersionNotes.ToJson();
                json[nameof(VersionNotes)] = notesJson;

                return json;
            }
        }

        private const string ApplicationElementName = "application";

        internal SideloadManifest.Application App { get; private set; }

        internal void Load(XDocument xml)
        {
            // Looks only for a direct child of the root, so a missing application element makes
            // application.Load throw.
            XElement applicationElement = xml.Root.Element(ApplicationElementName);
            Application application = new();
            application.Load(applicationElement);
            App = application;
        }

        /// <summary>
        /// Rebuilds a manifest from the object ToJson produced. The fragment uses this to restore
        /// saved instance state.
        /// </summary>
        internal void FromJson(JsonObject json)
        {
            Application application = new();
            JsonObject applicationJson = json[nameof(App)].AsObject();
            application.FromJson(applicationJson);
            App = application;
        }

        /// <summary>
        /// Serializes the whole tree under an App key for the fragment's saved instance state.
        /// </summary>
        internal JsonObject ToJson()
        {
            JsonObject json = new();

            JsonObject applicationJson = App.ToJson();
            json[nameof(App)] = applicationJson;

            return json;
        }
    }
}
