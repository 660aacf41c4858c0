using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;
using System;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Suite properties for an installer.
    /// </summary>
    [DataContract]
    public class StoreItemSuiteContent
    {
        /// <summary>
        /// Id in the store.
        /// </summary>
        [DataMember(Name = "storeItemId")]
        public int Id { get; set; }

        /// <summary>
        /// Name of the product.
        /// </summary>
        [DataMember(Name = "productName")]
        public string Name { get; set; }

        /// <summary>
        /// A short description of the product.
        /// </summary>
        [DataMember(Name = "shortDescription")]
        public string ShortDescription { get; set; }

        /// <summary>
        /// Version for this installer.
        /// </summary>
        [DataMember(Name = "downloadItemVersion")]
        public string DownloadItemVersion { get; set; }

        /// <summary>
        /// The date and time the product was last updated, as a string.
        /// </summary>
        [DataMember(Name = "updateDate")]
        private string UpdateDateString { get; set; }

        /// <summary>
        /// The date and time the product was last updated.
        /// </summary>
        [IgnoreDataMember]
        public DateTime UpdateDate
        {
            // Parsed on every read. A null or malformed updateDate yields DateTime.MinValue rather
            // than an exception.
            get
            {
                DateTime parsedTime;
                // Uses the shared StoreItem.DateTimeFormat, the same as store items and downloads.
                // Fractions finer than a millisecond are lost on a round trip.
                DateTime.TryParseExact(UpdateDateString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out parsedTime);
                return parsedTime;
            }
            // The offset written is that of the value's Kind, so callers should set a value whose
            // Kind is correct.
            set
            {
                UpdateDateString = value.ToString(StoreItem.DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Name of the NuGet package.
        /// </summary>
        [DataMember(Name = "packageName")]
        public string PackageName { get; set; }

        /// <summary>
        /// Version of the NuGet package.
        /// </summary>
        [DataMember(Name = "packageVersion")]
        public string PackageVersion { get; set; }

        /// <summary>
        /// Whether the suite component should be installed by default.
        /// </summary>
        [DataMember(Name = "preselected")]
        public bool Preselected { get; set; }

        /// <summary>
        /// Component architecture: 32bit/64bit.
        /// </summary>
        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        /// <summary>
        /// NuGet feed repository properties.
        /// </summary>
        [DataMember(Name = "repositories")]
        public List<StoreItemFeed> Feeds { get; set; }

        /// <summary>
        /// Categories defining the suite component.
        /// </summary>
        [DataMember(Name = "categories")]
        public List<StoreIdValue> Categories { get; set; }

        /// <summary>
        /// Supported bitnesses for the suite component.
        /// </summary>
        [DataMember(Name = "bitnesses")]
        public List<StoreIdValue> Bitnesses { get; set; }
    }
}
