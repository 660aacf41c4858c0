using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Languages and bitnesses for an installer.
    /// </summary>
    [DataContract]
    public class StoreItemInstallerConfiguration
    {
        /// <summary>
        /// The languages for the installer.
        /// </summary>
        [DataMember(Name = "languages")]
        public List<StoreIdValue> Languages { get; set; }

        /// <summary>
        /// The bitnesses for the installer.
        /// </summary>
        [DataMember(Name = "bitnesses")]
        public List<StoreIdValue> Bitnesses { get; set; }
    }
}
