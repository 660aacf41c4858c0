/*
 * Data contract for the analytics event sent when a download finishes. Status goes on the wire as
 * the private uppercase string "status", which the serialization callbacks convert. The event also
 * carries the list of packages that the download produced.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Download Complete Analytics Event
    /// </summary>
    [DataContract]
    public class AnalyticsDownloadCompleted
    {
        [DataMember(Name = "profileId")]
        public string ProfileId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        /// <summary>
        /// Wire form of Status; only the two callbacks below read or write it.
        /// </summary>
        [DataMember(Name = "status")]
        private string StatusString { get; set; }

        [IgnoreDataMember]
        public AnalyticsDownloadCompletedStatus Status { get; set; }

        [DataMember(Name = "itemUrl")]
        public string ItemUrl { get; set; }

        [DataMember(Name = "downloadedPackages")]
        public List<AnalyticsDownloadedPackage> DownloadedPackages { get; set; }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // Runs just before writing, so the latest Status is what gets sent; an enum member Foo
            // would be written as "FOO".
            StatusString = Status.ToString().ToUpper();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            AnalyticsDownloadCompletedStatus status;
            // Parsing ignores case, so the uppercase form written above reads back; a missing,
            // empty or unrecognized string leaves Status at the enum's zero value instead of
            // throwing.
            Status = !string.IsNullOrEmpty(StatusString) && System.Enum.TryParse(StatusString, true, out status)
                ? status
                : default(AnalyticsDownloadCompletedStatus);
        }
    }
}
