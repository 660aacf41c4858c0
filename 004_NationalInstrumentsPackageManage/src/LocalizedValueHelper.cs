/*
 * Holds the data-contract classes that a media suite JSON file maps onto, and a helper that picks
 * a localized string for the current UI culture. A suite holds products, and each product holds
 * package dependencies, feeds and localized names and descriptions. MediaSuiteReader reads a file
 * into MediaSuiteDefinition. The Name and ShortDescription getters of suites and products ask
 * LocalizedValueHelper first and fall back to the plain string set through the setter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Deployment
{
    internal static class LocalizedValueHelper
    {
        /// <summary>
        /// Returns null for a null list, and also when neither the current language nor "en" has an
        /// entry; callers then use their plain value. A matching entry whose Value is null also
        /// yields null, without trying "en". For example, under fr-FR it looks for "fr", then "en".
        /// </summary>
        public static string GetLocalizedValue(IEnumerable<LocalizedValueDefinition> localizedValues)
        {
            var language = GetISOLanguageName(CultureInfo.CurrentUICulture);
            var value = localizedValues?.FirstOrDefault(lv => lv.Language == language) ?? localizedValues?.FirstOrDefault(lv => lv.Language == "en");
            return value?.Value;
        }

        private static string GetISOLanguageName(CultureInfo cultureInfo)
        {
            // Only "zh-CN" keeps its full culture name; every other culture becomes its two-letter
            // code, so "de-AT" becomes "de" and "zh-TW" becomes "zh". Language entries must use
            // exactly these strings, because the comparison is case-sensitive.
            var language = cultureInfo.Name == "zh-CN" ? cultureInfo.Name : cultureInfo.TwoLetterISOLanguageName;
            // "iv" is the two-letter code of the invariant culture, and this maps it to English.
            if (language == "iv")//sometimes this value is dynamic but we want a constant value
                return "en";

            return language;
        }
    }

    /// <summary>
    /// A package reference, identified by name, version and architecture, as listed in a product's
    /// Dependencies.
    /// </summary>
    [DataContract]
    public class MediaPackageDefinition
    {
        /// <summary>
        /// Contains the name of required NIPKG in media.
        /// </summary>
        [DataMember(Name = "packageName")]
        public string PackageName
        {
            get;
            set;
        }

        [DataMember(Name = "version")]
        public string Version
        {
            get;
            set;
        }

        [DataMember(Name = "architecture")]
        public string Architecture
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Describes one feed. InlinePackageDependenciesSource returns these from GetFeedDefinitions
    /// after a partial export.
    /// </summary>
    [DataContract]
    public class MediaFeedDefinition
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "path")]
        public string Path { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// The repository-named properties only forward to Name, Path and Type, so writing through
        /// either name changes the same value.
        /// </summary>
        [DataMember(Name = "repositoryName")]
        [IgnoreDataMember]
        [Obsolete("This property is obsolete. Use Name instead.")]
        public string RepositoryName
        {
            get { return Name; }
            set { Name = value; }
        }

        [DataMember(Name = "repositoryPath")]
        [IgnoreDataMember]
        [Obsolete("This property is obsolete. Use Path instead.")]
        public string RepositoryPath
        {
            get { return Path; }
            set { Path = value; }
        }

        [DataMember(Name = "repositoryType")]
        [IgnoreDataMember]
        [Obsolete("This property is obsolete. Use Type instead.")]
        public string RepositoryType
        {
            get { return Type; }
            set { Type = value; }
        }
    }

    [DataContract]
    public class MediaProductDefinition
    {

        /// <summary>
        /// A matching localized entry always wins over the value set here. The setter writes only
        /// the fallback, so setting Name has no visible effect while such an entry exists.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get { return LocalizedValueHelper.GetLocalizedValue(_localizedNames) ?? _name; }
            set { _name = value; }
        }

        [DataMember(Name = "shortDescription")]
        public string ShortDescription
        {
            get { return LocalizedValueHelper.GetLocalizedValue(_localizedShortDescriptions) ?? _shortDescription; }
            set { _shortDescription = value; }
        }

        /// <summary>
        /// Setting this to null is tolerated: GetLocalizedValue returns null and Name falls back to
        /// the plain value.
        /// </summary>
        [DataMember(Name = "names")]
        internal List<LocalizedValueDefinition> LocalizedNames
        {
            get { return _localizedNames; }
            set { _localizedNames = value; }
        }

        [DataMember(Name = "shortDescriptions")]
        internal List<LocalizedValueDefinition> LocalizedShortDescriptions
        {
            get { return _localizedShortDescriptions; }
            set { _localizedShortDescriptions = value; }
        }

        [DataMember(Name = "majorVersion")]
        public string MajorVersion
        {
            get;
            set;
        }

        [DataMember(Name = "packageName")]
        public string PackageName
        {
            get;
            set;
        }

        [DataMember(Name = "packageVersion")]
        public string PackageVersion
        {
            get;
            set;
        }

        [DataMember(Name = "architecture")]
        public string Architecture
        {
            get;
            set;
        }

        [DataMember(Name = "section")]
        public string Section
        {
            get;
            set;
        }

        [DataMember(Name = "checkboxDisabled")]
        public bool CheckBoxDisabled
        {
            get;
            set;
        }

        /// <summary>
        /// Optional flags; when the key is absent the value stays false.
        /// </summary>
        [DataMember(Name = "preselect", IsRequired = false)]
        public bool Preselect
        {
            get;
            set;
        }

        [DataMember(Name = "forceVersion", IsRequired = false)]
        public bool ForceVersion
        {
            get;
            set;
        }

        [DataMember(Name = "test_installed", IsRequired = false)]
        public bool TestInstalled
        {
            get;
            set;
        }

        [DataMember(Name = "dependencies")]
        public List<MediaPackageDefinition> Dependencies
        {
            get;
            set;
        }

        [DataMember(Name = "filters", IsRequired = false)]
        public Dictionary<string, string[]> Filters
        {
            get;
            set;
        }

        [DataMember(Name = "feeds")]
        public List<MediaFeedDefinition> Feeds
        {
            get;
            set;
        }

        /// <summary>
        /// Forwards to Feeds; both names share one list.
        /// </summary>
        [DataMember(Name = "repositories")]
        [IgnoreDataMember]
        [Obsolete("This property is obsolete. Use Feeds instead.")]
        public List<MediaFeedDefinition> Repositories
        {
            get { return Feeds; }
            set { Feeds = value; }
        }


        [DataMember(Name = "bitnessCodes")]
        public List<string> BitnessCodes
        {
            get;
            set;
        }

        /// <summary>
        /// The fallbacks start empty, so Name and ShortDescription return an empty string, not
        /// null, when nothing was set and no localization matches.
        /// </summary>
        private string _name = string.Empty;
        private string _shortDescription = string.Empty;
        private List<LocalizedValueDefinition> _localizedNames = new List<LocalizedValueDefinition>();
        private List<LocalizedValueDefinition> _localizedShortDescriptions = new List<LocalizedValueDefinition>();
    }

    [DataContract]
    public class MediaSuiteDefinition
    {
        [DataMember(Name = "schemaVersion", IsRequired = false)]
        public string SchemaVersion
        {
            get;
            set;
        }

        [DataMember(Name = "name")]
        public string Name
        {
            // Uses the same lookup-then-fallback rule as MediaProductDefinition, reading the
            // auto-properties directly instead of backing fields.
            get { return LocalizedValueHelper.GetLocalizedValue(LocalizedNames) ?? _name; }
            set { _name = value; }
        }

        [DataMember(Name = "shortDescription")]
        public string ShortDescription
        {
            get { return LocalizedValueHelper.GetLocalizedValue(LocalizedShortDescriptions) ?? _shortDescription; }
            set { _shortDescription = value; }
        }

        [DataMember(Name = "names")]
        internal List<LocalizedValueDefinition> LocalizedNames { get; set; } = new List<LocalizedValueDefinition>();

        [DataMember(Name = "shortDescriptions")]
        internal List<LocalizedValueDefinition> LocalizedShortDescriptions { get; set; } = new List<LocalizedValueDefinition>();

        /// <summary>
        /// MediaSuiteReader passes SelfContainedProduct as a known type when reading, so an entry
        /// here may be that type.
        /// </summary>
        [DataMember(Name = "suiteContents")]
        public List<MediaProductDefinition> SuiteContents
        {
            get;
            set;
        }

        private string _name = string.Empty;
        private string _shortDescription = string.Empty;
    }

    /// <summary>
    /// A single language/value pair. Language is compared by exact string equality against a
    /// two-letter code, "zh-CN" or "en".
    /// </summary>
    [DataContract]
    public class LocalizedValueDefinition
    {
        [DataMember(Name = "language")]
        public string Language
        {
            get;
            set;
        }

        [DataMember(Name = "value")]
        public string Value
        {
            get;
            set;
        }
    }
}
