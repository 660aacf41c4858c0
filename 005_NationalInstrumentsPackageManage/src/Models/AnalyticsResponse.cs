/*
 * Data contract for the reply to an analytics post, holding a numeric code and a message, with no
 * conversion.
 */
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Analytics Response
    /// </summary>
    [DataContract]
    public class AnalyticsResponse
    {
        [DataMember(Name = "code")]
        public int Code { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

    }
}
