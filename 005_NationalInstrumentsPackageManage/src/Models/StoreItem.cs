using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// A store item.
    /// </summary>
    [DataContract]
    public class StoreItem
    {
        /// <summary>
        /// The format of the date and time strings exchanged with the store.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffzzz";

        /// <summary>
        /// The Id of the store item.
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// The name of the store item.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// A short description of the store item.
        /// </summary>
        [DataMember(Name = "shortDescription")]
        public string ShortDescription { get; set; }

        /// <summary>
        /// A long description of the store item.
        /// </summary>
        [DataMember(Name = "longDescription")]
        public string LongDescription { get; set; }

        /// <summary>
        /// The date and time the store item was last updated, as a string.
        /// </summary>
        [DataMember(Name = "lastUpdated")]
        private string LastUpdatedString { get; set; }

        /// <summary>
        /// The date and time the store item was last updated.
        /// </summary>
        [IgnoreDataMember]
        public DateTime LastUpdated
        {
            // The wire string is parsed on every read instead of being cached. A missing or
            // malformed string makes TryParseExact fail and leave parsedTime at DateTime.MinValue,
            // so the getter never throws.
            get
            {
                DateTime parsedTime;
                // AssumeUniversal only matters when there is no offset; DateTimeFormat always
                // carries one, and the result is converted to local time.
                DateTime.TryParseExact(LastUpdatedString, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out parsedTime);
                return parsedTime;
            }
            // The value is formatted with the invariant culture and its own offset, so a Utc value
            // writes "+00:00" and a local value writes the machine's offset.
            set
            {
                LastUpdatedString = value.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Product Non-Versioned Id
        /// </summary>
        [DataMember(Name = "productNonVersionedId")]
        public string ProductNonVersionedId { get; set; }

        /// <summary>
        /// Item Company
        /// </summary>
        [DataMember(Name = "company")]
        public StoreIdValue Company { get; set; }

        /// <summary>
        /// A URL to the NIPKG associated with this store item.
        /// </summary>
        [DataMember(Name = "nipkgUrl")]
        public string NipkgUrl { get; set; }

        /// <summary>
        /// Relative url to download the items Icon
        /// </summary>
        [DataMember(Name = "icon")]
        public string Icon { get; set; }

        /// <summary>
        /// Whether the store item is visible.
        /// </summary>
        [DataMember(Name = "isVisible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// The collection of categories for the store item.
        /// </summary>
        [DataMember(Name = "categories")]
        public List<StoreIdValue> Categories { get; set; }

        /// <summary>
        /// The collection of metadata for the store item.
        /// </summary>
        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }

        /// <summary>
        /// The collection of download items.
        /// </summary>
        [DataMember(Name = "downloadItems")]
        public List<StoreItemDownload> DownloadItems { get; set; }

        /// <summary>
        /// Whether the store item is a suite.
        /// </summary>
        [DataMember(Name = "isSuite")]
        public bool IsSuite { get; set; }

        /// <summary>
        /// Gets the first category id.
        /// </summary>
        /// <returns>The id of the first category, or an empty string if there is none.</returns>
        public string GetFirstCategoryId()
        {
            // An empty string, not null, is returned when Categories is null or empty, so callers
            // can compare the result without a null check.
            return (Categories?.Count > 0) ? Categories[0].Id : string.Empty;
        }
    }
}
