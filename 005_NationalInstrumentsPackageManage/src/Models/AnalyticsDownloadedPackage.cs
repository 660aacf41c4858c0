/*
 * Data contract for one package within a completed download. The byte count and the start and
 * completion times travel as strings. They are filled from the typed properties before
 * serialization and parsed back into them after deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Downloaded Package Analytics Event
    /// </summary>
    [DataContract]
    public class AnalyticsDownloadedPackage
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        [DataMember(Name = "bytes")]
        public string BytesString { get; set; }

        [IgnoreDataMember]
        public ulong Bytes { get; set; }

        [DataMember(Name = "start")]
        private string StartString { get; set; }

        [IgnoreDataMember]
        public DateTime Start { get; set; }

        [DataMember(Name = "complete")]
        private string CompleteString { get; set; }

        [IgnoreDataMember]
        public DateTime Complete { get; set; }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // "D" writes plain decimal digits with no separators, so 1048576 becomes "1048576".
            BytesString = Bytes.ToString("D");

            // "O" is the round-trip ISO 8601 form, which keeps fractional seconds and the offset
            // or Kind marker.
            StartString = Start.ToString("O");
            CompleteString = Complete.ToString("O");
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // A missing or empty string means 0; a non-numeric or out-of-range string makes
            // Convert.ToUInt64 throw, so deserialization fails.
            Bytes = string.IsNullOrEmpty(BytesString) ? 0 : Convert.ToUInt64(BytesString, 10);

            // An absent timestamp becomes DateTime's default value rather than an error.
            Start = !string.IsNullOrEmpty(StartString) ? DateTime.Parse(StartString) : new DateTime();
            Complete = !string.IsNullOrEmpty(CompleteString) ? DateTime.Parse(CompleteString) : new DateTime();
        }
    }
}
