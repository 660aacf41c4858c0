using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This class is used to implement the <see cref="IPackageLocatorStrategy"/> interface.
    /// </summary>
    public class PackageFromStoreStrategy : IPackageLocatorStrategy, IDisposable
    {
        /// <summary>
        /// Only records that Dispose has run. No resource is released, so a second Dispose call
        /// does nothing.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Finalizer for the PackageFromStoreStrategy class.
        /// </summary>
        ~PackageFromStoreStrategy()
        {
            Dispose(false); // The parameter value specifies not to dispose the managed objects because they might have already been finalized.
        }

        /// <summary>
        /// Gets or sets the <see cref="IStoreRequestExecutor"/> that is used to execute HTTP requests for packages.
        /// </summary>
        [Obsolete("Use " + nameof(DeployablePackageProvider.OnSetStoreInfo) + " instead. This will be removed in the next major version.")]
        public IStoreRequestExecutor StoreRequestExecutor { get; set; }

        /// <summary>
        /// Executed when the GetPackages call to the parent Package Provider is called
        /// </summary>
        /// <param name="exportInfo">Information about the current deployment export.</param>
        public Task OnGetPackagesStarted(DeploymentExportInformation exportInfo)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Executed when the GetPackages call to the parent Package Provider has completed
        /// </summary>
        /// <param name="exportInfo">Information about the current deployment export.</param>
        public Task OnGetPackagesEnded(DeploymentExportInformation exportInfo)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Method for getting the filename for the specified package.
        /// </summary>
        /// <param name="packageMetadata">The metadata information about package whose package file you want to obtain.</param>
        /// <param name="outputPath">The path to the directory where the package file should be placed when downloaded.</param>
        /// <param name="exportInfo">Information about the current deployment export.</param>
        /// <returns>The filename for the specified package</returns>
        /// <exception cref="DeploymentFilenameNotFoundForPackageException">
        /// Thrown if the filename cannot be found for the specified package.
        /// </exception>
        /// <exception cref="StoreApiNotConfiguredException">
        /// Thrown if the Store API is not configured.
        /// </exception>
        /// <exception cref="PackageFromStoreApiException">
        /// Thrown if any exception is encountered while attempting to access information from the Store API.
        /// </exception>
        public async Task<string> GetPackage(PackageMetadata packageMetadata, string outputPath, DeploymentExportInformation exportInfo)
        {
            // Every failure below is wrapped in PackageFromStoreApiException. That includes the
            // two exceptions thrown on purpose, so callers see them only as the inner exception.
            try
            {
                // SkipStoreSearch is checked first. A store API that is configured is still
                // ignored when the search is skipped.
                if (exportInfo.SkipStoreSearch || exportInfo.StoreApi == null)
                {
                    throw new StoreApiNotConfiguredException(exportInfo.PackageManager);
                }

                // The search is by package name only. The version is matched against each result
                // below.
                var storeParameters = new StoreParameters
                {
                    PackageName = packageMetadata.PackageName,
                };

                var response = await exportInfo.StoreApi.SearchPackageAsync(storeParameters);
                if (response.TotalItems > 0)
                {
                    foreach (var majorRelease in response.Results)
                    {
                        // The first major release that lists a package with the exact requested
                        // version wins. Later releases are not examined.
                        if (majorRelease.MatchedPackages.Any(p => p.Version == packageMetadata.Version))
                        {
                            // A matching release with no feeds ends the whole search instead of
                            // trying the next release. Control falls through to the
                            // filename-not-found exception.
                            if (majorRelease.Feeds.Count == 0)
                            {
                                break;
                            }

                            var feedPaths = majorRelease.Feeds.Select(feed => feed.Path);
                            // The package is downloaded from the release's feed paths only, not
                            // from feeds already configured on the package manager.
                            var downloadedFile = await DownloadPackage(packageMetadata, outputPath, exportInfo.PackageManager, feedPaths);

                            // The file is copied into the download cache before its path is
                            // returned. A failed copy fails the whole call, even though the
                            // download succeeded.
                            DownloadCacheHelpers.CopyPackageToDownloadCache(downloadedFile, exportInfo);

                            return downloadedFile;
                        }
                    }
                }

                throw new DeploymentFilenameNotFoundForPackageException(packageMetadata, exportInfo.PackageManager);
            }
            catch (Exception ex)
            {
                throw new PackageFromStoreApiException(exportInfo.PackageManager, ex);
            }
        }

        /// <summary>
        /// Returns media feeds of the same package from stores based on the name and version of the package.
        /// </summary>
        /// <param name="packageMetadata">the package information to search for</param>
        /// <param name="feedLocatorInfo">Information about the deployment.</param>
        /// <returns>List of media feeds associated with the package. Can be empty if no feeds are found.</returns>
        /// <exception cref="DeploymentFilenameNotFoundForPackageException">If no feeds can be found associated with the package in the search results.</exception>
        public async Task<List<MediaFeedDefinition>> GetFeeds(PackageMetadata packageMetadata, IFeedLocatorInformation feedLocatorInfo)
        {
            // The architecture is carried into the PackageId, but the store search that follows
            // matches on name and version alone.
            var packageId = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture);
            return await GetFeeds(packageId, feedLocatorInfo);
        }

        /// <summary>
        /// Returns media feeds of the same package from stores based on the name and version of the package.
        /// </summary>
        /// <param name="packageId">the package information to search for</param>
        /// <param name="feedLocatorInfo">Information about the deployment.</param>
        /// <returns>List of media feeds associated with the package. Can be empty if no feeds are found.</returns>
        /// <exception cref="DeploymentFilenameNotFoundForPackageException">If no feeds can be found associated with the package in the search results.</exception>
        public async Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, IFeedLocatorInformation feedLocatorInfo)
        {
            try
            {
                // Same guard as in GetPackage. A skipped or unconfigured store always ends in
                // PackageFromStoreApiException, never in an empty list.
                if (feedLocatorInfo.SkipStoreSearch || feedLocatorInfo.StoreApi == null)
                {
                    throw new StoreApiNotConfiguredException(feedLocatorInfo.PackageManager);
                }

                var storeParameters = new StoreParameters
                {
                    PackageName = packageId.PackageName
                };

                var response = await feedLocatorInfo.StoreApi.SearchPackageAsync(storeParameters);
                if (response.TotalItems > 0)
                {
                    foreach (var majorRelease in response.Results)
                    {
                        // The first release containing the exact version supplies the feeds. A
                        // matching release without feeds stops the search, as in GetPackage.
                        if (majorRelease.MatchedPackages.Any(p => p.Version == packageId.Version))
                        {
                            if (majorRelease.Feeds.Count == 0)
                            {
                                break;
                            }

                            // Each feed gets a name generated by feedLocatorInfo from the feed's
                            // package name. Several feeds of one release therefore still receive
                            // distinct names.
                            return majorRelease.Feeds.Select(feed => new MediaFeedDefinition()
                            {
                                Name = feedLocatorInfo.GenerateUniqueFeedName(feed.PackageName),
                                Path = feed.Path,
                                Type = feed.FeedType,
                            })
                            .ToList();
                        }
                    }
                }

                // This call never returns an empty list. No match, or a match without feeds, ends
                // here.
                throw new DeploymentFilenameNotFoundForPackageException(packageId, feedLocatorInfo.PackageManager);
            }
            catch (Exception ex)
            {
                throw new PackageFromStoreApiException(feedLocatorInfo.PackageManager, ex);
            }
        }

        private async Task<string> DownloadPackage(PackageMetadata packageMetadata, string outputPath, PackageManager packageManager, IEnumerable<string> tempFeeds)
        {
            var packageString = new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture).PackageString;

            // Stays empty unless the download reports at least one file. That lets the check below
            // catch both a failed and an empty download.
            var fileName = string.Empty;
            using (var downloadPackageClientLibraryRequest = packageManager.DownloadPackage(
                new[] { packageString },
                tempFeeds,
                outputPath))
            {
                // WaitUntilRequestCompletes blocks, so it runs on a pool thread. The request stays
                // undisposed until the wait and the filename read have finished.
                await Task.Run(() =>
                {
                    downloadPackageClientLibraryRequest.WaitUntilRequestCompletes();

                    string[] fileNames = downloadPackageClientLibraryRequest.GetDownloadedFilenames().ToArray();
                    if (fileNames.Any())
                    {
                        // Only one package string is requested, so the first downloaded filename
                        // is taken as that package's file. Any further names are ignored.
                        fileName = fileNames.First();
                    }
                });
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new DeploymentFilenameNotFoundForPackageException(packageMetadata, packageManager);
            }

            return fileName;
        }

        /// <summary>
        /// Releases the managed and unmanaged resources used by the System.Object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Prevent the finalizer from calling it again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the managed and unmanaged resources used by the System.Object.
        /// </summary>
        /// <param name="disposing">True if the method should release managed resources; otherwise, false.</param>
        protected void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return; // This method has already been executed.
            }

            _disposed = true;
        }
    }
}
