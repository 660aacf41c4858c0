using NationalInstruments.PackageManagement.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// A source that will generate a feed containing a package and all its dependencies on the local machine,
    /// excluding dependencies on other packages that are part of the feed. Possible options while generating this source are:
    /// <list type = "bullet">
    /// <item>Making the feed partial (that is, not include the package dependencies) / making the feed self-contained (that is, include the package dependencies and its own dependencies on the local machine).</item>
    /// <item>Including dependencies that are not installed in the system (only for partial feeds while using store dependencies).</item>
    /// <item>Including EULA packages.</item>
    /// </list>
    /// </summary>
    public class PackageDependenciesSource : SelfContainedSource, IFeedDefinitionProvider
    {
        private readonly PackageId _mainPackage;
        private List<MediaFeedDefinition> _feeds;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDependenciesSource"/> class.
        /// </summary>
        /// <param name="mainPackage">The package to generate the feed for.</param>
        /// <param name="outputType">The expected output type of the feed.</param>
        public PackageDependenciesSource(PackageId mainPackage, SourceOutputType outputType)
        {
            _mainPackage = mainPackage;
            _feeds = new List<MediaFeedDefinition>();
            SourceDependenciesHandler = new SourceDependenciesHandler();
            OutputType = outputType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDependenciesSource"/> class.
        /// </summary>
        /// <param name="mainPackage">The package to generate the feed for.</param>
        /// <param name="partial"><c>true</c> if only local dependencies should be exported; <c>false</c> if all dependencies should be exported.</param>
        [Obsolete("Constructor is deprecated, please use a constructor that specifies an output type instead.")]
        public PackageDependenciesSource(PackageId mainPackage, bool partial = false)
            : this(mainPackage, partial ? SourceOutputType.Partial : default)
        {
        }

        /// <summary>
        /// Gets or sets a flag indicating if the export will include dependencies that are not installed in the system.
        /// This flag is meaningful if the output type of the source is <see cref="SourceOutputType.Partial"/>.
        /// </summary>
        public bool AvailableDependencies { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating if EULA packages should be excluded from the export.
        /// </summary>
        public bool ExcludeEULAS { get; set; }

        /// <summary>
        /// Gets the object used for handling dependencies to source packages.
        /// </summary>
        public SourceDependenciesHandler SourceDependenciesHandler { get; }

        /// <inheritdoc/>
        public override SourceOutputType OutputType { get; }

        /// <summary>
        /// Gets a collection containing the feed definitions of the source.
        /// </summary>
        /// <returns>The resulting definitions. This may be an empty collection.</returns>
        public IEnumerable<MediaFeedDefinition> GetFeedDefinitions()
        {
            return _feeds;
        }

        /// <inheritdoc/>
        public override PackageId GetMainPackage()
        {
            return _mainPackage;
        }

        /// <inheritdoc/>
        internal override async Task<Dictionary<PackageMetadata, string>> Export(
            DeploymentExportInformation exportInfo)
        {
            // ProvidedPackages is rebuilt on every export, so repeated exports do not keep
            // packages from an earlier run.
            ProvidedPackages.Clear();
            var sources = SourceDependenciesHandler.GetPaths();
            // With AvailableDependencies false, only installed dependencies are listed; EULA
            // packages are included unless ExcludeEULAS is set.
            var allDependencies = await PackageManagerHelper.ListDependenciesAsync(
                new[]
                {
                    _mainPackage.PackageString
                },
                sources,
                !AvailableDependencies,
                !ExcludeEULAS,
                exportInfo.PackageManager);

            var dependenciesToExport = new List<PackageMetadata>();
            var eulasToExport = new List<PackageMetadata>();
            foreach (var dependency in allDependencies)
            {
                // Packages supplied by other sources are skipped entirely, so they are neither
                // reported as provided nor exported.
                if (!SourceDependenciesHandler.IsPackageASourceDependency(dependency))
                {
                    ProvidedPackages.Add(dependency);
                    if (dependency.Plugin == NIPkgPlugin.Eula)
                    {
                        eulasToExport.Add(dependency);
                    }
                    else
                    {
                        dependenciesToExport.Add(dependency);
                    }
                }
            }

            exportInfo.CancellationToken.ThrowIfCancellationRequested();
            var exportedPackages = new Dictionary<PackageMetadata, string>();
            var exportedPackagesLock = new object();

            // Only a self-contained output copies the dependency packages; the partial kinds
            // record feed definitions instead.
            switch (OutputType)
            {
                case SourceOutputType.SelfContained:
                    await ExportPackagesToPool(dependenciesToExport, exportedPackages, exportedPackagesLock, exportInfo);
                    break;

                case SourceOutputType.Partial:
                    // Partial output replaces the feed list, while absolute-partial output below
                    // appends to it, so repeated absolute-partial exports accumulate feeds.
                    _feeds = await GetPackagesFeeds(dependenciesToExport, exportInfo);
                    break;

				case SourceOutputType.AbsolutePartial:
					_feeds.Add(await GenerateAbsolutePartialFeed(dependenciesToExport, exportInfo));
					break;

				default:
                    throw new ArgumentOutOfRangeException(nameof(OutputType));
            }

            // EULA packages go into the pool for every output type, after the dependency handling,
            // sharing the same result dictionary and lock.
            await ExportPackagesToPool(eulasToExport, exportedPackages, exportedPackagesLock, exportInfo);
            return exportedPackages;
        }
    }
}
