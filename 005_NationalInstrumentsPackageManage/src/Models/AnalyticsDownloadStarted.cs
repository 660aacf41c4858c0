/*
 * Data contract for the analytics event sent when a download begins, carrying the profile, the
 * item's name, version, architecture and URL; unlike the completed event it has no status or
 * package list.
 */
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Download Started Analytics Event
    /// </summary>
    [DataContract]
    public class AnalyticsDownloadStarted
    {
        [DataMember(Name = "profileId")]
        public string ProfileId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        [DataMember(Name = "itemUrl")]
        public string ItemUrl { get; set; }
    }
}
