using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// A single installer for a product.
    /// </summary>
    [DataContract]
    public class StoreItemInstaller
    {
        /// <summary>
        /// The unique Id of the installer.
        /// </summary>
        [DataMember(Name = "guid")]
        public string Guid { get; set; }

        /// <summary>
        /// The various configuration parameters for the installer.
        /// </summary>
        [DataMember(Name = "configuration")]
        public StoreItemInstallerConfiguration Configuration { get; set; }

        /// <summary>
        /// The installer for the product.
        /// </summary>
        [DataMember(Name = "onlineInstaller")]
        public StoreItemFeedInstaller OnlineInstaller { get; set; }

        /// <summary>
        /// The NuGet feeds for the installer.
        /// </summary>
        [DataMember(Name = "repositories")]
        public List<StoreItemFeed> Repositories { get; set; }

        /// <summary>
        /// The recommended updates for the feed.
        /// </summary>
        [DataMember(Name = "updates")]
        public List<StoreItemUpdate> Updates { get; set; }

        /// <summary>
        /// A list of StoreItemSuiteContent objects that contains information about suite components.
        /// Each product identified in the suite is described in this list.
        /// </summary>
        [DataMember(Name = "suiteContents")]
        public List<StoreItemSuiteContent> SuiteContents { get; set; }
    }
}
