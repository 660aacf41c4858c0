/*
 * Implements two package locator strategies that differ in where a package file comes from. In
 * both, the start and end hooks do nothing. GetPackage builds a PackageId from the metadata and
 * waits on a package manager request on a worker thread. It takes the first filename the request
 * returns and wraps failures in a strategy-specific exception. The available-feeds strategy finds
 * feeds by listening to FeedConfigurationAvailable while a list request runs, keeping only events
 * whose Context is the same PackageId instance passed to that request. The cache strategy cannot
 * supply feeds, so its GetFeeds returns a faulted task.
 */
using NationalInstruments.PackageManagement.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Package locator strategy for locating pacakges within the available feeds.
    /// </summary>
    public class PackageFromAvailableStrategy : IPackageLocatorStrategy
    {
        /// <inheritdoc/>
        public Task OnGetPackagesStarted(DeploymentExportInformation exportInfo)
        {
            // Nothing to do
            return Task.CompletedTask;
        }

        /// <inheritdoc/>
        public Task OnGetPackagesEnded(DeploymentExportInformation exportInfo)
        {
            // Nothing to do
            return Task.CompletedTask;
        }

        /// <inheritdoc/>
        /// <exception cref="DeploymentFilenameNotFoundForPackageException">Thrown if the package filename was not found.</exception>
        /// <exception cref="PackageFromAvailableFeedsException">Thrown if the package cannot be exported from the available feeds.</exception>
        public async Task<string> GetPackage(PackageMetadata packageMetadata, string outputPath, DeploymentExportInformation exportInfo)
        {
            // Starting empty means a request that returns no names leaves it empty, which trips
            // the check after the request.
            var filename = string.Empty;
            try
            {
                var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);

                // Download the package to make it available in the pool cache
                using (var downloadPackageRequest = exportInfo.PackageManager.DownloadPackage(new[] { packageId.PackageString }, outputPath))
                {
                    // WaitUntilRequestCompletes blocks, so it runs on a thread-pool thread; the
                    // lambda assigns the captured filename local.
                    await Task.Run(() =>
                    {
                        downloadPackageRequest.WaitUntilRequestCompletes();
                        var filenames = downloadPackageRequest.GetDownloadedFilenames();
                        if (filenames.Count() > 0)
                        {
                            // Only the first reported name is used, since a single package string
                            // is requested.
                            filename = filenames.First();
                        }
                    });
                }

                // This throw is inside the try, so callers receive it as the inner exception of
                // PackageFromAvailableFeedsException.
                if (string.IsNullOrEmpty(filename))
                {
                    throw new DeploymentFilenameNotFoundForPackageException(packageMetadata, exportInfo.PackageManager);
                }

                // Copy downloaded package to the cache used for downloading packages
                DownloadCacheHelpers.CopyPackageToDownloadCache(filename, exportInfo);
            }
            catch (Exception ex)
            {
                // Any failure in the try block, including the filename check, surfaces as this
                // type with the original exception as inner.
                throw new PackageFromAvailableFeedsException(exportInfo.PackageManager, ex);
            }

            return filename;
        }

        /// <inheritdoc/>
        /// <exception cref="PackageFromAvailableFeedsException">Thrown when the feed could not be found for the given package ID.</exception>
        public async Task<List<MediaFeedDefinition>> GetFeeds(PackageMetadata packageMetadata, IFeedLocatorInformation feedLocatorInfo)
        {
            // Builds the same name/version/architecture id and defers to the PackageId overload.
            var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);
            return await GetFeeds(packageId, feedLocatorInfo);
        }

        /// <inheritdoc/>
        /// <exception cref="PackageFromAvailableFeedsException">Thrown when the feed could not be found for the given package ID.</exception>
        public async Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, IFeedLocatorInformation feedLocatorInfo)
        {
            var feeds = new List<MediaFeedDefinition>();
            try
            {
                // The cast forces a reference comparison: only events whose Context is this exact
                // packageId object count, because that object is passed as the request context.
                // Events from other requests on the shared package manager are ignored.
                EventHandler<FeedConfigurationAvailableEventArgs> handler = (sender, e) =>
                {
                    if ((object)packageId == e.Context)
                    {
                        // GenerateUniqueFeedName keeps repeated configuration names from
                        // colliding; Type is deliberately left empty.
                        feeds.Add(new MediaFeedDefinition()
                        {
                            Name = feedLocatorInfo.GenerateUniqueFeedName(e.FeedConfiguration.Name),
                            Path = e.FeedConfiguration.Uri,
                            Type = string.Empty,
                        });
                    }
                };

                // Subscribed before the request starts so no matching event is missed.
                feedLocatorInfo.PackageManager.FeedConfigurationAvailable += handler;
                try
                {
                    // The trailing packageId argument is the context the handler compares against.
                    using (var findPackageRequest = feedLocatorInfo.PackageManager.ListSourceFeedsForAvailablePackages(new[] { packageId.PackageString }, NIPkgTransactionFlag.None, packageId))
                    {
                        await Task.Run(() => findPackageRequest.WaitUntilRequestCompletes());
                    }
                }
                finally
                {
                    // Removed in finally so a throwing request does not leave the handler attached
                    // to the package manager.
                    feedLocatorInfo.PackageManager.FeedConfigurationAvailable -= handler;
                }

                // Zero collected feeds is an error reporting the package name and version; the
                // catch wraps it like any other failure.
                if (!feeds.Any())
                {
                    throw new NIPkgException(NIPkgResult.kNIPkgErr_Deployment_NoFeedsFound, feedLocatorInfo.PackageManager, new[] { packageId.PackageName, packageId.Version });
                }
            }
            catch (Exception ex)
            {
                throw new PackageFromAvailableFeedsException(feedLocatorInfo.PackageManager, ex);
            }

            return feeds;
        }
    }

    /// <summary>
    /// Package locator strategy for locating pacakges within the local computer cache.
    /// </summary>
    public class PackageFromCacheStrategy : IPackageLocatorStrategy
    {
        /// <inheritdoc/>
        public Task OnGetPackagesStarted(DeploymentExportInformation exportInfo)
        {
            // Nothing to do
            return Task.CompletedTask;
        }

        /// <inheritdoc/>
        public Task OnGetPackagesEnded(DeploymentExportInformation exportInfo)
        {
            // Nothing to do
            return Task.CompletedTask;
        }

        /// <inheritdoc/>
        /// <exception cref="DeploymentFilenameNotFoundForPackageException">Thrown if the package filename was not found.</exception>
        /// <exception cref="PackageFromInstalledCacheException">Thrown if the package cannot be exported from the available feeds.</exception>
        public async Task<string> GetPackage(PackageMetadata packageMetadata, string outputPath, DeploymentExportInformation exportInfo)
        {
            var filename = string.Empty;
            // Unlike the available-feeds strategy, the id is built outside the try, so a failure
            // here propagates unwrapped.
            var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);

            try
            {
                // Fetches the package from the local cache into outputPath; nothing is copied to
                // the download cache afterwards.
                using (var getFromCache = exportInfo.PackageManager.GetFromCache(new[] { packageId.PackageString }, outputPath))
                {
                    await Task.Run(() =>
                    {
                        getFromCache.WaitUntilRequestCompletes();
                        var filenames = getFromCache.GetDownloadedFilenames();
                        if (filenames.Count() > 0)
                        {
                            filename = filenames.First();
                        }
                    });
                }

                if (string.IsNullOrEmpty(filename))
                {
                    // Caught below and rethrown as the inner exception of
                    // PackageFromInstalledCacheException.
                    throw new DeploymentFilenameNotFoundForPackageException(packageMetadata, exportInfo.PackageManager);
                }
            }
            catch (Exception ex)
            {
                throw new PackageFromInstalledCacheException(exportInfo.PackageManager, ex);
            }

            return filename;
        }

        /// <inheritdoc/>
        public Task<List<MediaFeedDefinition>> GetFeeds(PackageMetadata packageMetadata, IFeedLocatorInformation feedLocatorInfo)
        {
            // A cache-only strategy has no feeds to offer, so both overloads fail with the same
            // error.
            return this.ThrowException(packageMetadata.PackageName, packageMetadata.Version, feedLocatorInfo.PackageManager);
        }

        /// <inheritdoc/>
        public Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, IFeedLocatorInformation feedLocatorInfo)
        {
            return this.ThrowException(packageId.PackageName, packageId.Version, feedLocatorInfo.PackageManager);
        }

        private Task<List<MediaFeedDefinition>> ThrowException(string packageName, string packageVersion, PackageManager packageManager)
        {
            // Task.FromException returns a faulted task instead of throwing synchronously, so the
            // error appears when the caller awaits. The inner NoFeedsFound code matches the one
            // the other strategy uses.
            return Task.FromException<List<MediaFeedDefinition>>(new PackageFromInstalledCacheException(
                packageManager,
                new NIPkgException(NIPkgResult.kNIPkgErr_Deployment_NoFeedsFound, packageManager, new[] { packageName, packageVersion })));
        }
    }
}
