using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// A NuGet feed.
    /// </summary>
    [DataContract]
    public class StoreItemFeed
    {
        /// <summary>
        /// The NuGet package of the feed.
        /// </summary>
        [DataMember(Name = "packageName")]
        public string PackageName { get; set; }

        /// <summary>
        /// The path of the NuGet feed.
        /// </summary>
        [DataMember(Name = "repositoryPath")]
        public string Path { get; set; }

        /// <summary>
        /// The feed type of the NuGet feed.
        /// </summary>
        [DataMember(Name = "feedType")]
        public string FeedType { get; set; }
    }
}
