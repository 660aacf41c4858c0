/*
 * Fetches packages from one feed path given at construction. GetPackage asks the package manager
 * to download the package, identified by name, version and architecture, from that feed into the
 * output folder, and returns the first downloaded file name. GetFeeds reports that same feed as
 * the single feed for any package. The start and end hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    public class PackageFromFeedStrategy : IPackageLocatorStrategy
    {
        /// <summary>
        /// Set once in the constructor; it is both the download source and the Path of every feed
        /// definition this class returns.
        /// </summary>
        string _feedPath;

        public PackageFromFeedStrategy(string feedPath)
        {
            _feedPath = feedPath;
        }

        public Task OnGetPackagesStarted(DeploymentExportInformation exportInfo)
        {
            return Task.CompletedTask;
        }

        public Task OnGetPackagesEnded(DeploymentExportInformation exportInfo)
        {
            return Task.CompletedTask;
        }

        public async Task<string> GetPackage(
            PackageMetadata packageMetadata,
            string outputPath,
            DeploymentExportInformation exportInfo)
        {
            var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);
            var localFileName = string.Empty;
            try
            {
                using (var downloadPackageCLR = exportInfo.PackageManager.DownloadPackage(new string[] { packageId.PackageString }, new string[] { _feedPath }, outputPath))
                {
                    // The blocking wait runs on a pool thread. The lambda writes localFileName,
                    // which is read only after the await completes.
                    await Task.Run(() =>
                    {
                        downloadPackageCLR.WaitUntilRequestCompletes();
                        var downloadedFilenames = downloadPackageCLR.GetDownloadedFilenames();
                        // If the download reports several files, only the first is returned.
                        if (downloadedFilenames.Any())
                        {
                            localFileName = downloadedFilenames.First();
                        }
                    });
                }

                // An empty name means nothing was downloaded; the exception thrown here is caught
                // just below and wrapped like any other failure.
                if (string.IsNullOrEmpty(localFileName))
                {
                    throw new DeploymentFilenameNotFoundForPackageException(packageMetadata, exportInfo.PackageManager);
                }
            }
            catch (Exception exception)
            {
                throw new PackageFromFeedException(_feedPath, exportInfo.PackageManager, exception);
            }
            return localFileName;
        }

        public Task<List<MediaFeedDefinition>> GetFeeds(PackageMetadata packageMetadata, IFeedLocatorInformation feedLocatorInfo)
        {
            var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);
            return GetFeeds(packageId, feedLocatorInfo);
        }

        public Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, IFeedLocatorInformation feedLocatorInfo)
        {
            try
            {
                // The feed name is generated by feedLocatorInfo from the package name, and Type is
                // left empty.
                var mediaFeedDefinition = new MediaFeedDefinition()
                {
                    Name = feedLocatorInfo.GenerateUniqueFeedName(packageId.PackageName),
                    Path = _feedPath,
                    Type = string.Empty,
                };

                return Task.FromResult(new List<MediaFeedDefinition>() { mediaFeedDefinition });
            }
            catch (Exception exception)
            {
                // Failures come back as a faulted task wrapping PackageFromFeedException, not as a
                // synchronous throw.
                return Task.FromException<List<MediaFeedDefinition>>(new PackageFromFeedException(_feedPath, feedLocatorInfo.PackageManager, exception));
            }
        }
    }
}
