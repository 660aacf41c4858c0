using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// The response for a service defintion request.
    /// </summary>
    [DataContract]
    public class ServiceDefinitionResponse
    {
        /// <summary>
        /// One or more service definitions.
        /// </summary>
        [DataMember(Name = "Service")]
        public List<ServiceDefinition> Services { get; set; }
    }
}
