using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Tools;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Abstract class that inherits from the Deployment Source and represent a source that is Self Contained (it has all the dependencies for the feed)
    /// </summary>
    public abstract class SelfContainedSource : DeploymentSource
    {
        #region Constructors
        /// <summary>
        /// The strategy list starts empty; a derived class must fill it before exporting, or every
        /// lookup method throws InvalidOperationException.
        /// </summary>
        protected SelfContainedSource() : base()
        {
            PackageLocatorStrategies = new List<IPackageLocatorStrategy>();
        }
        #endregion
        #region Internal Properties
        /// <summary>
        /// If you want to specify a proxy.
        /// </summary>
        [Obsolete]
        internal override StoreApiConfiguration StoreApiConfiguration { get; set; }
        #endregion
        #region Properties
        /// <summary>
        /// Order matters: strategies are tried first to last, and the first one that succeeds for a
        /// package wins, so put the cheapest or most preferred strategy first.
        /// </summary>
        protected List<IPackageLocatorStrategy> PackageLocatorStrategies { get; set; }
        /// <summary>
        ///  The type of the offline deployment definition: self-contained.
        /// </summary>
        public override SourceOutputType OutputType => SourceOutputType.SelfContained;
        #endregion
        #region Protected Methods
        /// <summary>
        ///  Asynchronous task that export in the specified directory the dependencies recursively.
        /// </summary>
        /// <param name="packages">The collection of the packages to export the dependencies of.</param>
        /// <param name="exportedPackages">The packages that were exported.</param>
        /// <param name="exportedPackagesLock">Needed when there will be a async export. synchronization object that preserves #packages index in #exportedPackages</param>
        /// <param name="exportInfo">The package management client.</param>
        protected async Task ExportPackagesToPool(IEnumerable<PackageMetadata> packages, Dictionary<PackageMetadata, string> exportedPackages, object exportedPackagesLock, DeploymentExportInformation exportInfo)
        {
            // All packages are exported at once, so exportedPackages is shared across tasks and
            // must only be touched under exportedPackagesLock.
            var downloadDependenciesTask = Task.WhenAll(packages.Select(
                dependency => ExportPackageToPool(dependency, exportedPackages, exportedPackagesLock, exportInfo)
            ));
            try
            {
                // Awaiting WhenAll rethrows only the first failure; the catch below rethrows the
                // whole AggregateException so every failed package is reported.
                await downloadDependenciesTask;
            }
            catch
            {
                // Exception is null when the task was cancelled rather than faulted, and in that
                // case the cancellation is rethrown below.
                if (downloadDependenciesTask.Exception != null)
                {
                    throw downloadDependenciesTask.Exception;
                }

                throw;
            }
        }

        /// <summary>
        /// Asynchronous task that export in the specified directory the package provided.
        /// </summary>
        /// <param name="packageMetadata">The package to export.</param>
        /// <param name="exportedPackages">The packages that were exported.</param>
        /// <param name="exportedPackagesLock">Needed when there will be a async export. synchronization object that preserves #packages index in #exportedPackages</param>
        /// <param name="exportInfo">The package management client.</param>
        protected async Task ExportPackageToPool(PackageMetadata packageMetadata, Dictionary<PackageMetadata, string> exportedPackages, object exportedPackagesLock, DeploymentExportInformation exportInfo)
        {
            // A null or empty strategy list is a setup error, not a missing package, so it is
            // reported separately from DeploymentCouldNotLocatePackageException.
            if (PackageLocatorStrategies == null || PackageLocatorStrategies.Count < 1)
            {
                throw new InvalidOperationException(exportInfo.PackageManager.GetErrorDescription(NIPkgResult.DeploymentFactory_PackageFinderStrategyIsEmpty, CultureInfo.CurrentUICulture));
            }

            bool packageExported = false;

            // Every strategy gets its start and end hooks once per package, even the strategies
            // that are never reached because an earlier one succeeded.
            await Task.WhenAll(PackageLocatorStrategies.Select(strategy => strategy.OnGetPackagesStarted(exportInfo)));
            var strategiesExceptions = new List<NIPkgException>();
            try
            {
                foreach (var packageLocatorStrategy in PackageLocatorStrategies)
                {
                    // Cancellation is checked once per strategy, so a strategy call that has
                    // already started runs until it finishes.
                    exportInfo.CancellationToken.ThrowIfCancellationRequested();
                    var getPackageTask = packageLocatorStrategy.GetPackage(packageMetadata, exportInfo.PoolDir, exportInfo);
                    try
                    {
                        string packagePath = await getPackageTask;
                        // An empty path still counts as found: the strategy handled the package
                        // but produced no file, so nothing is recorded in exportedPackages.
                        if (!string.IsNullOrEmpty(packagePath))
                        {
                            AddExportedPackageFilename(packageMetadata, exportedPackages, exportedPackagesLock, packagePath);
                        }
                        packageExported = true;
                        /// The package to be installed was found in this strategy, so we exit the loop
                        break;
                    }
                    catch (Exception ex)
                    {
                        CustomDebug.WriteLine(string.Format(CultureInfo.InvariantCulture,
                            "{0} couldn't get the package {1} ({2}) from cache, with error: {3}",
                            packageLocatorStrategy.GetType().Name,
                            packageMetadata.PackageName,
                            packageMetadata.Version,
                            ex.Message));
                        // Any failure that is not an NIPkgException is wrapped so the final
                        // exception holds one error per strategy that was tried.
                        strategiesExceptions.Add(ex as NIPkgException ?? new NIPkgException(NIPkgResult.DeploymentFactory_CannotFindDependencyException, exportInfo.PackageManager, new List<string>() { ex.Message }));
                    }
                }
            }
            finally
            {
                // The end hooks run even on cancellation or when a hook throws, so strategies can
                // release whatever they set up in OnGetPackagesStarted.
                await Task.WhenAll(PackageLocatorStrategies.Select(strategy => strategy.OnGetPackagesEnded(exportInfo)));
            }
            /// Package was not found, so an exception will be thrown.
            if (!packageExported)
            {
                throw new DeploymentCouldNotLocatePackageException(packageMetadata, exportInfo.PackageManager, strategiesExceptions);
            }
        }

        /// <summary>
        /// Asynchronous task that return a list of feeds used by the packages collection provided.
        /// </summary>
        /// <param name="packages">The packages to find the associated feeds.</param>
        /// <param name="exportInfo">The package management client.</param>
        /// <returns></returns>
        protected async Task<List<MediaFeedDefinition>> GetPackagesFeeds(IEnumerable<PackageMetadata> packages, DeploymentExportInformation exportInfo)
        {
            // Feeds are keyed by path, so two packages from the same feed yield one entry in the
            // result.
            var feeds = new Dictionary<string, MediaFeedDefinition>();
            var feedsLock = new object();
            var getDependenciesFeedsTask = Task.WhenAll(packages.Select(
                dependency => GetPackageFeed(dependency, feeds, feedsLock, exportInfo)
            ));
            try
            {
                await getDependenciesFeedsTask;
            }
            catch
            {
                if (getDependenciesFeedsTask.Exception != null)
                {
                    throw getDependenciesFeedsTask.Exception;
                }

                throw;
            }
            // The result is in dictionary order, not in the order of the packages passed in.
            return feeds.Values.ToList();
        }

        /// <summary>
        /// Asynchronous task that fills in the feeds dictionary with all the feeds used by the packages provided.
        /// </summary>
        /// <param name="packageMetadata">The packages to find the associated feeds.</param>
        /// <param name="feeds">The dictionary associated with all the feeds used by the packages.</param>
        /// <param name="feedsLock">Needed when there will be a async export. synchronization object that preserves #packages index in #exportedPackages</param>
        /// <param name="exportInfo">The package management client</param>
        protected async Task GetPackageFeed(PackageMetadata packageMetadata, Dictionary<string, MediaFeedDefinition> feeds, object feedsLock, DeploymentExportInformation exportInfo)
        {
            // Same precondition as the other lookup methods: at least one strategy must be
            // configured.
            if (PackageLocatorStrategies == null || PackageLocatorStrategies.Count < 1)
            {
                throw new InvalidOperationException(exportInfo.PackageManager.GetErrorDescription(NIPkgResult.DeploymentFactory_PackageFinderStrategyIsEmpty, CultureInfo.CurrentUICulture));
            }

            var packageFound = false;

            await Task.WhenAll(PackageLocatorStrategies.Select(strategy => strategy.OnGetPackagesStarted(exportInfo)));
            var strategiesExceptions = new List<Exception>();
            Exception caughtException = null;
            try
            {
                foreach (var packageLocatorStrategy in PackageLocatorStrategies)
                {
                    exportInfo.CancellationToken.ThrowIfCancellationRequested();
                    try
                    {
                        List<MediaFeedDefinition> packageFeeds = await packageLocatorStrategy.GetFeeds(packageMetadata, exportInfo);
                        lock (feedsLock)
                        {
                            // If one of the returned feeds is already recorded, the package counts
                            // as found and no new feed is added, so one feed can serve many
                            // packages.
                            if (packageFeeds.Any(feed => feeds.ContainsKey(feed.Path)))
                            {
                                packageFound = true;
                                break;
                            }

                            // Only the first feed is kept when a strategy returns several; an
                            // empty list moves on to the next strategy without recording an error.
                            if (packageFeeds.Any())
                            {
                                packageFound = true;
                                var firstPackageFeed = packageFeeds.First();
                                feeds.Add(firstPackageFeed.Path, firstPackageFeed);
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CustomDebug.WriteLine(string.Format(CultureInfo.InvariantCulture,
                            "{0} couldn't get the package {1} ({2}), with error: {3}",
                            packageLocatorStrategy.GetType().Name,
                            packageMetadata.PackageName,
                            packageMetadata.Version,
                            ex.Message));
                        strategiesExceptions.Add(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception that ends the loop, such as cancellation, is held until the end
                // hooks have run, then rethrown below.
                caughtException = ex;
            }
            finally
            {
                await Task.WhenAll(PackageLocatorStrategies.Select(strategy => strategy.OnGetPackagesEnded(exportInfo)));
            }
            if (caughtException != null)
            {
                // Capture keeps the original stack trace when the exception is rethrown after
                // the await in the finally block.
                ExceptionDispatchInfo.Capture(caughtException).Throw();
            }
            /// Package was not found, so an exception will be thrown.
            if (!packageFound)
            {
                throw new DeploymentCouldNotLocatePackageException(packageMetadata, exportInfo.PackageManager, strategiesExceptions);
            }
        }

        /// <summary>
        /// Asynchronous task to generate the absolute feed that will be used to store the packages. It contains relative path to the package in the #Pip_Directory
        /// </summary>
        /// <param name="packages">the collection of packages to export the dependecies of.</param>
        /// <param name="exportInfo">the information used to export the deployment ie which directory to export to.</param>
        protected async Task<MediaFeedDefinition> GenerateAbsolutePartialFeed(IEnumerable<PackageMetadata> packages, DeploymentExportInformation exportInfo)
        {
            var mainPackage = GetMainPackage();

            // Starting the transaction feeds now lets that work overlap with creating the empty
            // feed; it is awaited before any package is added.
            var transactionFeedsInitializeTask = exportInfo.TransactionFeeds.Initialize();

            MediaFeedDefinition feedToExport = await GenerateEmptyFeed(mainPackage.PackageName, exportInfo);

            // A single permit, so only one package is added to the new feed at a time while the
            // lookups run in parallel.
            var feedToExportMutex = new SemaphoreSlim(1);

            await transactionFeedsInitializeTask;

            var addPackagesToAbsoluteFeedTask = Task.WhenAll(packages.Select(
                packageMetadata => FindPackageAndAddToAbsoluteFeed(packageMetadata, feedToExport, feedToExportMutex, exportInfo)
            ));
            try
            {
                await addPackagesToAbsoluteFeedTask;
            }
            catch
            {
                // Unlike the other batch methods, a cancelled task with no Exception still
                // rethrows here instead of returning a partial feed.
                if (addPackagesToAbsoluteFeedTask.Exception != null)
                {
                    throw addPackagesToAbsoluteFeedTask.Exception;
                }
                throw;
            }
            finally
            {
                // The transaction feeds are terminated whether or not adding succeeded, so they
                // never stay open after this call.
                await exportInfo.TransactionFeeds.Terminate();
            }
            // The feed is built with an absolute path and changed to the relative form only at the
            // end; any code that needs the absolute path must run before this line.
            feedToExport.Path = Helpers.ToSuiteFileFeedRelativeFormat(feedToExport.Path, exportInfo.OutputDir);

            return feedToExport;
        }

        /// <summary>
        /// Asynchronous task to generate a feed that will be exported
        /// </summary>
        /// <param name="feedName">The feed name</param>
        /// <param name="exportInfo">The information related to the deployment export</param>
        /// <returns></returns>
        protected async Task<MediaFeedDefinition> GenerateEmptyFeed(string feedName, DeploymentExportInformation exportInfo)
        {
            // The feed folder is named after the main package, so a second export into the same
            // FeedsDir reuses that folder.
            var feedPath = Path.Combine(exportInfo.FeedsDir, feedName);
            if (!Directory.Exists(feedPath))
            {
                Directory.CreateDirectory(feedPath);
            }

            try
            {
                using (var createFeedClientLibraryRequest = exportInfo.PackageManager.CreateFeed(feedPath))
                {
                    await Task.Run(() => createFeedClientLibraryRequest.WaitUntilRequestCompletes());
                }
            }
            catch (Exception e)
            {
                // The feed-creation error is returned alongside the underlying cause, and both are
                // kept in one AggregateException.
                throw new AggregateException(new NIPkgException(NIPkgResult.DeploymentFactory_CreateFeed, exportInfo.PackageManager, new[] { feedName, feedPath }), e);
            }

            // The display name goes through GenerateUniqueFeedName, while the folder on disk keeps
            // the plain feed name.
            var mediaFeed = new MediaFeedDefinition { Name = exportInfo.GenerateUniqueFeedName(feedName), Path = feedPath, Type = string.Empty };
            return mediaFeed;
        }

        /// <summary>
        /// Asynchronous task to find the package to be installed and add it to the absolute feed that was created using classical media or the tarball package manager, the .nipkg needs to be inside the #Pip_Directory directory
        /// </summary>
        /// <param name="packageMetadata">The package to be installed</param>
        /// <param name="feedToExport">The feed to export.</param>
        /// <param name="feedToExportMutex">The mutex associated with the feed to export</param>
        /// <param name="exportInfo">The information related to the deployment export</param>
        protected async Task FindPackageAndAddToAbsoluteFeed(PackageMetadata packageMetadata, MediaFeedDefinition feedToExport, SemaphoreSlim feedToExportMutex, DeploymentExportInformation exportInfo)
        {
            // Same precondition as the other lookup methods: at least one strategy must be
            // configured.
            if (PackageLocatorStrategies == null || PackageLocatorStrategies.Count < 1)
            {
                throw new InvalidOperationException(exportInfo.PackageManager.GetErrorDescription(NIPkgResult.DeploymentFactory_PackageFinderStrategyIsEmpty, CultureInfo.CurrentUICulture));
            }

            var packageFound = false;

            await Task.WhenAll(PackageLocatorStrategies.Select(strategy => strategy.OnGetPackagesStarted(exportInfo)));
            var strategiesExceptions = new List<Exception>();
            try
            {
                foreach (var packageLocatorStrategy in PackageLocatorStrategies)
                {
                    exportInfo.CancellationToken.ThrowIfCancellationRequested();
                    try
                    {
                        var feeds = await packageLocatorStrategy.GetFeeds(packageMetadata, exportInfo);
                        foreach (var feedDef in feeds)
                        {
                            // Each feed from a strategy is tried in turn until one of them accepts
                            // the package; a false result means try the next feed, not an error.
                            if (await AddPackageToAbsoluteFeed(packageMetadata, feedDef, feedToExport, feedToExportMutex, exportInfo))
                            {
                                packageFound = true;
                                break;
                            }
                        }
                        // This exits the strategy loop once the inner feed loop has succeeded.
                        if (packageFound)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        CustomDebug.WriteLine(string.Format(CultureInfo.InvariantCulture,
                            "{0} couldn't get the package {1} ({2}), with error: {3}",
                            packageLocatorStrategy.GetType().Name,
                            packageMetadata.PackageName,
                            packageMetadata.Version,
                            ex.Message));
                        // When every feed refuses the package, the strategy adds no exception, so
                        // the error list can be shorter than the number of strategies.
                        strategiesExceptions.Add(ex);
                    }
                }
            }
            finally
            {
                await Task.WhenAll(PackageLocatorStrategies.Select(strategy => strategy.OnGetPackagesEnded(exportInfo)));
            }
            /// Package was not found, so an exception will be thrown.
            if (!packageFound)
            {
                throw new DeploymentCouldNotLocatePackageException(packageMetadata, exportInfo.PackageManager, strategiesExceptions);
            }
        }

        /// <summary>
        /// Asynchronous task to add a previously found package to a specific feed
        /// </summary>
        /// <param name="packageMetadata">The package to be added</param>
        /// <param name="fromFeed">The source feed</param>
        /// <param name="toFeed">The target feed</param>
        /// <param name="feedToExportMutex">the mutex associated with the feed</param>
        /// <param name="exportInfo">the informations related to the deployment export</param>
        /// <returns></returns>
        protected async Task<bool> AddPackageToAbsoluteFeed(PackageMetadata packageMetadata, MediaFeedDefinition fromFeed, MediaFeedDefinition toFeed, SemaphoreSlim feedToExportMutex, DeploymentExportInformation exportInfo)
        {
            // This method must run only one at a time as we update the feed we copy the packages into
            await feedToExportMutex.WaitAsync().ConfigureAwait(false);
            // Registering the source feed and updating the target feed both change shared state,
            // so both stay inside the semaphore.
            try
            {
                // The source feed is registered once and reused afterwards; the package reference
                // points to it through a path relative to the pool directory.
                var feedRelativeToPipDir = await exportInfo.TransactionFeeds.RegisterFeedIfNeeded(fromFeed.Path, fromFeed.Name);
                var packageReference = new PackageFeedReference(new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture), feedRelativeToPipDir);

                using (var updateFeedClientLibraryRequest = exportInfo.PackageManager.AddPackagesAbsoluteReferenceToFeed(toFeed.Path, new[] { packageReference }))
                {
                    await Task.Run(() => updateFeedClientLibraryRequest.WaitUntilRequestCompletes());
                }
                return true;
            }
            catch
            {
                // Any failure is turned into false so the caller moves on to the next feed; the
                // cause itself is not kept.
                return false;
            }
            finally
            {
                // The permit is released on every path, including the early return, or every later
                // add would wait forever.
                feedToExportMutex.Release();
            }
        }

        /// <summary>
        ///  Adds a package to the exported packages dictionnary.
        /// </summary>
        /// <param name="packageMetadata">Package to be added.</param>
        /// <param name="exportedPackages">Dictionnary of exported packages</param>
        /// <param name="exportedPackagesLock">synchronization object that preserves #packages index  in #exportedPackages</param>
        /// <param name="outputPath">The output path of the exported package.</param>
        protected static void AddExportedPackageFilename(PackageMetadata packageMetadata, Dictionary<PackageMetadata, string> exportedPackages, object exportedPackagesLock, string outputPath)
        {
            lock (exportedPackagesLock)
            {
                // Duplicates are ignored, so the first path recorded for a package is kept.
                if (!exportedPackages.ContainsKey(packageMetadata))
                {
                    exportedPackages.Add(packageMetadata, outputPath);
                }
            }
        }
        #endregion
    }
}
