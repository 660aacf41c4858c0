using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// One way of finding a package (a cache, a feed, a file, the store) for an export.
    /// </summary>
    public interface IPackageLocatorStrategy
    {
        /// <summary>
        /// Called before a package is looked up.
        /// </summary>
        Task OnGetPackagesStarted(DeploymentExportInformation exportInfo);

        /// <summary>
        /// Called after a package has been looked up, whether or not it was found.
        /// </summary>
        Task OnGetPackagesEnded(DeploymentExportInformation exportInfo);

        /// <summary>
        /// Writes the package file into <paramref name="outputPath"/> and returns its path; throws when the package cannot be had.
        /// </summary>
        Task<string> GetPackage(PackageMetadata packageMetadata, string outputPath, DeploymentExportInformation exportInfo);

        /// <summary>
        /// Returns the feeds that hold the package; throws or returns an empty list when there are none.
        /// </summary>
        Task<List<MediaFeedDefinition>> GetFeeds(PackageMetadata packageMetadata, IFeedLocatorInformation feedLocatorInfo);

        /// <summary>
        /// Returns the feeds that hold the package; throws or returns an empty list when there are none.
        /// </summary>
        Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, IFeedLocatorInformation feedLocatorInfo);
    }
}
