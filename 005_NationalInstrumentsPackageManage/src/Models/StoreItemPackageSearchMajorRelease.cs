/*
 * Data contract for one major release in a store package search result, with each field mapped to
 * its JSON name. The release's matched packages and feeds arrive as nested lists. The last-updated
 * time travels as text in the StoreItem date format and is converted both ways by a DateTime
 * property that is not serialized.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    [DataContract]
    public class StoreItemPackageSearchMajorRelease
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Private, yet still serialized, because data contract serialization includes private
        /// members marked DataMember; it holds the raw wire text behind LastUpdated.
        /// </summary>
        [DataMember(Name = "itemLastUpdated")]
        private string LastUpdatedString { get; set; }

        [IgnoreDataMember]
        public DateTime LastUpdated
        {
            get
            {
                DateTime result;
                // A null, missing or malformed string makes TryParseExact fail and leaves result
                // as DateTime.MinValue; text without an offset is read as UTC.
                DateTime.TryParseExact(LastUpdatedString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out result);
                return result;
            }
            set
            {
                LastUpdatedString = value.ToString(StoreItem.DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        [DataMember(Name = "isSuite")]
        public bool IsSuite { get; set; }

        [DataMember(Name = "majorVersion")]
        public string MajorVersion { get; set; }

        [DataMember(Name = "vppPackageName")]
        public string VirtualProductPackageName { get; set; }

        [DataMember(Name = "vppPackageVersion", IsRequired = false)]
        public string VirtualProductPackageVersion { get; set; }

        [DataMember(Name = "matchedPackages")]
        public List<StorePackage> MatchedPackages { get; set; }

        [DataMember(Name = "repositories")]
        public List<StoreItemFeed> Feeds { get; set; }
    }
}
