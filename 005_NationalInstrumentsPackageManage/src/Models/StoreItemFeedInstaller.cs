using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// An InstallerSet.
    /// </summary>
    [DataContract]
    public class StoreItemFeedInstaller
    {
        /// <summary>
        /// The relative path to the installer.
        /// </summary>
        [DataMember(Name = "installerPath")]
        public string InstallerPath { get; set; }

        /// <summary>
        /// The byte size of the installerset.
        /// </summary>
        [DataMember(Name = "installerSize")]
        public long InstallerSize { get; set; }
    }
}
