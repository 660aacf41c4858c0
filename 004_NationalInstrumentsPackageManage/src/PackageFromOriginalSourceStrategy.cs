/*
 * Downloads each package from the feed it originally came from, read from the package's
 * "SourceFeed" metadata attribute, and reports that feed from GetFeeds. GetPackage downloads into
 * the output folder and then copies the file into the download cache through DownloadCacheHelpers.
 * A PackageId carries no attributes, so for it the source feed is found by running a provider
 * lookup and listening to the manager's PackageMetadataAvailable event. When verification is
 * enabled, the feed is queried the same way to confirm it lists the exact package. Each event
 * handler is removed in a finally block once its request ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    public class PackageFromOriginalSourceStrategy : IPackageLocatorStrategy
    {
        /// <summary>
        /// When false, the private GetFeeds skips the FeedHasPackage query and returns the source
        /// feed without checking what it lists.
        /// </summary>
        public bool ShouldVerifyThatSourceFeedHasPackage { get; }

        /// <summary>
        /// Constructs a PackageFromOriginalSourceStrategy object / strategy
        /// </summary>
        /// <param name="shouldVerifyThatSourceFeedHasPackage">
        /// Flag so that when we don't need / want to check that a source feed has a package.
        /// Used when we take existing metadata from already installed packages.
        /// </param>
        public PackageFromOriginalSourceStrategy(bool shouldVerifyThatSourceFeedHasPackage = true)
        {
            ShouldVerifyThatSourceFeedHasPackage = shouldVerifyThatSourceFeedHasPackage;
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
            try
            {
                // Read with the invariant culture; an empty result fails at once with
                // FilenameNotFoundInOriginalSource, before any download starts.
                var sourceFeed = packageMetadata.GetAttribute("SourceFeed", CultureInfo.InvariantCulture);
                if (string.IsNullOrEmpty(sourceFeed))
                {
                    throw new NIPkgException(NIPkgResult.FilenameNotFoundInOriginalSource, exportInfo.PackageManager, new[] { packageMetadata.PackageName, packageMetadata.Version });
                }

                var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);
                var localFileName = string.Empty;
                using (var downloadPackageCLR = exportInfo.PackageManager.DownloadPackage(new[] { packageId.PackageString }, new[] { sourceFeed }, outputPath))
                {
                    // The blocking wait is moved to a pool thread, and the first reported download
                    // becomes the result.
                    await Task.Run(() =>
                    {
                        downloadPackageCLR.WaitUntilRequestCompletes();
                        var downloadedFilenames = downloadPackageCLR.GetDownloadedFilenames();
                        if (downloadedFilenames.Count() > 0)
                        {
                            localFileName = downloadedFilenames.First();
                        }
                    });
                }

                if (string.IsNullOrEmpty(localFileName))
                {
                    throw new DeploymentFilenameNotFoundForPackageException(packageMetadata, exportInfo.PackageManager);
                }

                // Runs only after a file name was obtained; if this copy throws, the whole call
                // fails even though the download succeeded.
                DownloadCacheHelpers.CopyPackageToDownloadCache(localFileName, exportInfo);

                return localFileName;
            }
            catch (Exception exception)
            {
                // Every failure, including the errors thrown above, reaches the caller wrapped in
                // PackageFromOriginalSourceException.
                throw new PackageFromOriginalSourceException(exportInfo.PackageManager, exception);
            }
        }

        public async Task<List<MediaFeedDefinition>> GetFeeds(PackageMetadata packageMetadata, IFeedLocatorInformation feedLocatorInfo)
        {
            try
            {
                var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);
                // The metadata carries the attribute directly, so no provider lookup is needed
                // here, unlike the PackageId overload.
                var sourceFeed = packageMetadata.GetAttribute("SourceFeed", CultureInfo.InvariantCulture);
                return await GetFeeds(packageId, sourceFeed, feedLocatorInfo);
            }
            catch (Exception exception)
            {
                throw new PackageFromOriginalSourceException(feedLocatorInfo.PackageManager, exception);
            }
        }

        public async Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, IFeedLocatorInformation feedLocatorInfo)
        {
            try
            {
                // A PackageId has no attributes, so the feed is found through the package manager
                // before the shared overload runs.
                var sourceFeed = await GetSourceFeed(packageId.PackageName, feedLocatorInfo.PackageManager);
                return await GetFeeds(packageId, sourceFeed, feedLocatorInfo);
            }
            catch (Exception exception)
            {
                throw new PackageFromOriginalSourceException(feedLocatorInfo.PackageManager, exception);
            }
        }

        /// <summary>
        /// Shared by both public overloads; the NIPkgException errors it throws are wrapped by
        /// their catch blocks.
        /// </summary>
        private async Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, string sourceFeed, IFeedLocatorInformation feedLocatorInfo)
        {
            if (string.IsNullOrEmpty(sourceFeed))
            {
                throw new NIPkgException(NIPkgResult.FilenameNotFoundInOriginalSource, feedLocatorInfo.PackageManager, new[] { packageId.PackageName, packageId.Version });
            }

            if (ShouldVerifyThatSourceFeedHasPackage == true)
            {
                bool packageFound = await FeedHasPackage(sourceFeed, packageId, feedLocatorInfo.PackageManager);
                if (!packageFound)
                {
                    throw new NIPkgException(NIPkgResult.PackageVersionNotFoundInOriginalSource, feedLocatorInfo.PackageManager, new[] { packageId.PackageName, packageId.Version, sourceFeed });
                }
            }

            var mediaFeedDefinition = new MediaFeedDefinition()
            {
                Name = feedLocatorInfo.GenerateUniqueFeedName(packageId.PackageName),
                Path = sourceFeed,
                Type = string.Empty,
            };

            return new List<MediaFeedDefinition>() { mediaFeedDefinition };
        }

        /// <summary>
        /// Records the SourceFeed attribute of each metadata event whose package name matches. If
        /// several match, the last one wins; if none match, the empty string is returned and the
        /// caller fails with FilenameNotFoundInOriginalSource.
        /// </summary>
        private async Task<string> GetSourceFeed(string packageName, PackageManager packageManager)
        {
            var sourceFeed = string.Empty;

            EventHandler<PackageMetadataEventArgs> handler = (sender, e) =>
            {
                if (e.PackageMetadata.PackageName == packageName)
                {
                    sourceFeed = e.PackageMetadata.GetAttribute("SourceFeed", CultureInfo.InvariantCulture);
                }
            };

            // The handler is attached before the request starts, so events raised while the
            // request runs are not missed.
            packageManager.PackageMetadataAvailable += handler;

            try
            {
                using (var request = packageManager.GetProviders(packageName))
                {
                    await Task.Run(() => request.WaitUntilRequestCompletes());
                }
            }
            finally
            {
                // Detaching in finally removes the handler even if the request or the wait throws,
                // so later requests on the same manager cannot change this local.
                packageManager.PackageMetadataAvailable -= handler;
            }

            return sourceFeed;
        }

        /// <summary>
        /// Lists the feed's packages and sets packageFound when an event carries the requested
        /// name, version and architecture.
        /// </summary>
        private async Task<bool> FeedHasPackage(string feed, PackageId packageToFind, PackageManager packageManager)
        {
            var packageFound = false;

            EventHandler<PackageMetadataEventArgs> handler = (sender, e) =>
            {
                // The reference comparison with e.Context keeps only events from this request,
                // because packageToFind is passed as the request's context below; metadata from
                // other requests on the shared manager is ignored.
                if (((object)packageToFind == e.Context) && (packageToFind.Equals(new PackageId(e.PackageMetadata.PackageName, e.PackageMetadata.Version, e.PackageMetadata.Architecture))))
                {
                    packageFound = true;
                }
            };

            packageManager.PackageMetadataAvailable += handler;

            try
            {
                using (var findPackageCLR = packageManager.GetPackagesFromFeed(new[] { feed }, context: packageToFind))
                {
                    await Task.Run(() => findPackageCLR.WaitUntilRequestCompletes());
                }
            }
            finally
            {
                packageManager.PackageMetadataAvailable -= handler;
            }

            return packageFound;
        }
    }
}
