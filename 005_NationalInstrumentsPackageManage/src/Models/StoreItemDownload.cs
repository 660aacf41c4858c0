using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// A downloadable item.
    /// </summary>
    [DataContract]
    public class StoreItemDownload
    {
        /// <summary>
        /// The version of the downloadable item.
        /// </summary>
        [DataMember(Name = "downloadItemVersion")]
        public string DownloadItemVersion { get; set; }

        /// <summary>
        /// The date and time the downloadable item was last updated, as a string.
        /// </summary>
        [DataMember(Name = "lastUpdated")]
        private string LastUpdatedString { get; set; }

        /// <summary>
        /// The date and time the downloadable item was last updated.
        /// </summary>
        [IgnoreDataMember]
        public DateTime LastUpdated
        {
            // Same parsing as StoreItem.LastUpdated: a missing or malformed value yields
            // DateTime.MinValue instead of throwing.
            get
            {
                DateTime parsedTime;
                // Reuses StoreItem.DateTimeFormat so both item and download timestamps stay in one
                // format; changing that constant affects both.
                DateTime.TryParseExact(LastUpdatedString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out parsedTime);
                return parsedTime;
            }
            // Writes in the same format the getter expects, so a value set here reads back to the
            // same instant, precise to the millisecond.
            set
            {
                LastUpdatedString = value.ToString(StoreItem.DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Url to view support/services associated with the item. This URL may include title and release note information.
        /// </summary>
        [DataMember(Name = "supportInfoLink")]
        public string SupportInfoLink { get; set; }

        /// <summary>
        /// Link to view readme file for this store item (for installed products where the readme is not part of the installer). 
        /// For store items where the readme is part of the installer, this value can be null.
        /// </summary>
        [DataMember(Name = "readMeLink", IsRequired = false)]
        public string ReadMeLink { get; set; }

        /// <summary>
        /// Whether the downloadable item is visible.
        /// </summary>
        [DataMember(Name = "isVisible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// The Id of the downloadable item.
        /// </summary>
        [DataMember(Name = "productVersionedId")]
        public string ProductVersionedId { get; set; }

        /// <summary>
        /// The list of installers for the downloadable item.
        /// </summary>
        [DataMember(Name = "installers")]
        public List<StoreItemInstaller> Installers { get; set; }
    }
}
