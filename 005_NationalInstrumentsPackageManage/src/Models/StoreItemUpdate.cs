/*
 * Data contract for one available update of a store item, with fields bound to JSON names and
 * nested installer, metadata and supported-OS data. The release date is kept as wire text and
 * exposed only through a read-only parsed DateTime, so only deserialization can set it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    [DataContract]
    public class StoreItemUpdate
    {
        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        [DataMember(Name = "updateVersion")]
        public string UpdateVersion { get; set; }

        [DataMember(Name = "installedSize")]
        public ulong InstalledSize { get; set; }

        [DataMember(Name = "releaseNotes")]
        public string ReleaseNotes { get; set; }

        /// <summary>
        /// Private but still serialized by the data contract serializer; it is the only storage
        /// behind ReleaseDate.
        /// </summary>
        [DataMember(Name = "releaseDate")]
        private string ReleaseDateString { get; set; }

        [IgnoreDataMember]
        public DateTime ReleaseDate
        {
            get
            {
                DateTime result;
                // A missing or malformed date makes the parse fail and yields DateTime.MinValue;
                // text without an offset is taken as UTC.
                DateTime.TryParseExact(ReleaseDateString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out result);
                return result;
            }
        }

        [DataMember(Name = "hardwareSupport")]
        public string HardwareSupport { get; set; }

        [DataMember(Name = "softwareSupport")]
        public string SoftwareSupport { get; set; }

        [DataMember(Name = "packageName")]
        public string PackageName { get; set; }

        [DataMember(Name = "packageDisplay")]
        public string PackageDisplay { get; set; }

        [DataMember(Name = "packageVersion")]
        public string PackageVersion { get; set; }

        [DataMember(Name = "offlineInstaller")]
        public StoreItemFeedInstaller OfflineInstaller { get; set; }

        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }

        [DataMember(Name = "supportedOS")]
        public List<StoreIdValue> SupportedOs { get; set; }
    }
}
