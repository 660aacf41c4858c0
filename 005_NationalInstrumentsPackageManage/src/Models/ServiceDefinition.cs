using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// A service definition.
    /// </summary>
    [DataContract]
    public class ServiceDefinition
    {
        /// <summary>
        /// The name of the service.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The Service Id to use when making a request.
        /// </summary>
        [DataMember(Name = "serviceId")]
        public string ServiceId { get; set; }

        /// <summary>
        /// The base URL of the service.
        /// </summary>
        [DataMember(Name = "base")]
        public string Base { get; set; }

        /// <summary>
        /// The internal base URL of the service.
        /// </summary>
        [DataMember(Name = "baseInternal")]
        public string BaseInternal { get; set; }

        /// <summary>
        /// The version of the service.
        /// </summary>
        [DataMember(Name = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Whether the service is enabled.
        /// </summary>
        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }
    }
}
