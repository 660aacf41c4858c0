using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Describes a <see cref="DeploymentSource"/> that comes from an inline NIPKG file and a list of source dependencies.
    /// </summary>
    public class InlinePackageDependenciesSource : InlinePackageSource, IFeedDefinitionProvider
    {
        /// <summary>
        /// Export fills this list. Partial replaces it, AbsolutePartial appends one feed, and
        /// SelfContained leaves it as it was.
        /// </summary>
        private List<MediaFeedDefinition> _feeds = new List<MediaFeedDefinition>();

        /// <summary>
        /// Initializes a new instance of the <see cref="InlinePackageDependenciesSource" /> class.
        /// This constructor uses <see cref="SourceOutputType.SelfContained"/> as the output generated during the export,
        /// which is a NIPKG installer equal to the previous NI Package Builder 2014 R2 outputs.
        /// </summary>
        /// <param name="packagePath">The path to the main NIPKG as a string.</param>
        /// <param name="packageManager">The <see cref="PackageManager"/> object associated with this source.</param>
        public InlinePackageDependenciesSource(string packagePath, PackageManager packageManager) : this(packagePath, packageManager, SourceOutputType.SelfContained)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InlinePackageDependenciesSource" /> class.
        /// This constructor outputs a NIPKG installer or a series of feeds depending on whether the <paramref name="partial" /> parameter is true.
        /// </summary>
        /// <param name="packagePath">The path to the main NIPKG as a string.</param>
        /// <param name="packageManager">The <see cref="PackageManager"/> object associated with this source.</param>
        /// <param name="partial">If false, exports this package source as a NIPKG installer else the source will be exported as a series of feeds and a proxy VIPM component. </param>
        [Obsolete("Constructor is deprecated, please use a constructor that specifies an output type instead.")]
        public InlinePackageDependenciesSource(string packagePath, PackageManager packageManager, bool partial) : this(
            packagePath, packageManager, partial ? SourceOutputType.Partial : SourceOutputType.SelfContained)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InlinePackageDependenciesSource" /> class.
        /// This constructor outputs a NIPKG installer or a series of feeds depending on the <paramref name="outputType" /> parameter.
        /// </summary>
        /// <param name="packagePath">The path to the main NIPKG as a string.</param>
        /// <param name="packageManager">The <see cref="PackageManager"/> object associated with this source.</param>
        /// <param name="outputType">The type of output that is expected when this source is processed during export.</param>
        public InlinePackageDependenciesSource(string packagePath, PackageManager packageManager, SourceOutputType outputType) : base(packagePath, packageManager)
        {
            // These locators are added after the inline locator registered by the base
            // constructor, so they follow it in list order: cache, download cache, available
            // feeds, original source, then store.
            PackageLocatorStrategies.Add(new PackageFromCacheStrategy());
            PackageLocatorStrategies.Add(new PackageFromDownloadCacheStrategy());
            PackageLocatorStrategies.Add(new PackageFromAvailableStrategy());
            PackageLocatorStrategies.Add(new PackageFromOriginalSourceStrategy(true));
            PackageLocatorStrategies.Add(new PackageFromStoreStrategy());

            // Starts with a fresh handler, so a new source has no source dependencies until
            // callers register them.
            SourceDependenciesHandler = new SourceDependenciesHandler();
            // Every other constructor ends up here, so the output type is fixed at construction
            // and cannot change afterwards.
            OutputType = outputType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InlinePackageDependenciesSource" /> class.
        /// This constructor outputs a NIPKG installer or a series of feeds depending on whether the <paramref name="partial" /> parameter is true.
        /// This constructor uses the package store configuration provided by the created PackageManager.
        /// </summary>
        /// <param name="packagePath">The path to the main NIPKG as a string.</param>
        /// <param name="packageManager">The <see cref="PackageManager"/> object associated with this source.</param>
        /// <param name="storeApiConfiguration">The basic package store configuration.</param>
        /// <param name="partial">If false, exports this package source as a NIPKG installer else the source will be exported as a series of feeds and a proxy VIPM component. </param>
        [Obsolete("Constructor is deprecated, there's no need to set an StoreApiConfiguration per source, please use another constructor instead.")]
        public InlinePackageDependenciesSource(string packagePath, PackageManager packageManager, StoreApiConfiguration storeApiConfiguration, bool partial = false) : this(packagePath, packageManager, partial)
        {
            // Set after the chained constructor has run, so this value overrides anything that
            // constructor assigned.
            StoreApiConfiguration = storeApiConfiguration;
        }

        /// <summary>
        /// Set this to <c>true</c> if only packages installed should be traversed, and any existing package found will be added to the media, otherwise fullfill all packages required by this source.
        /// </summary>
        public bool InstalledDependenciesOnly
        {
            get; set;
        }

        /// <summary>
        /// Set this to <c>true</c> if EULA packages will not be exported.
        /// </summary>
        public bool ExcludeEULAS
        {
            get; set;
        }

        /// <summary>
        /// Gets the handler used to fullfil dependencies calculation.
        /// </summary>
        public SourceDependenciesHandler SourceDependenciesHandler
        {
            get; private set;
        }

        /// <summary>
        /// Gets whether this source will be exported as a NIPKG installer or a series of feeds (used for the self-extract setup experience or for partial exports).
        /// </summary>
        public override SourceOutputType OutputType { get; }

        /// <summary>
        /// Returns the feeds built by the last Export. The list is empty before Export runs and
        /// stays empty for SelfContained output.
        /// </summary>
        public IEnumerable<MediaFeedDefinition> GetFeedDefinitions()
        {
            return _feeds;
        }


        /// <summary>
        /// Gets the required packages from the source.
        /// </summary>
        /// <param name="exportInfo">The export information.</param>
        /// <returns>A dictionary with the packages metadata and their physical locations.</returns>
        internal override async Task<Dictionary<PackageMetadata, string>> Export(DeploymentExportInformation exportInfo)
        {
            // The base exports the main package first. Its key is then used below to drop the main
            // package from the dependency list.
            var exportedPackages = await base.Export(exportInfo);

            List<string> paths = new List<string>();
            // The main package path goes first, so its dependencies are resolved together with
            // those of every source dependency path.
            paths.Add(PackagePath);
            paths.AddRange(SourceDependenciesHandler.GetPaths());

            // EULA packages are included unless ExcludeEULAS is set. InstalledDependenciesOnly
            // limits the traversal to installed packages.
            var dependencies = await PackageManagerHelper.ListDependenciesAsync(Enumerable.Empty<string>(), paths, InstalledDependenciesOnly, !ExcludeEULAS, exportInfo.PackageManager);

            // Matching uses name, version and architecture, with versions compared by the package
            // manager, so the main package is not listed a second time.
            var newDependencies = dependencies.Except(exportedPackages.Keys, new PackageMetadataEqualityComparer(exportInfo));

            List<PackageMetadata> dependenciesToExport = new List<PackageMetadata>();
            List<PackageMetadata> eulasToExport = new List<PackageMetadata>();
            foreach (var dependency in newDependencies)
            {
                // Source dependencies are neither reported as provided nor exported by this
                // source.
                if (!SourceDependenciesHandler.IsPackageASourceDependency(dependency))
                {
                    ProvidedPackages.Add(dependency);

                    // EULAs are kept apart because they are copied into the pool whatever the
                    // output type is.
                    if (dependency.Plugin == NIPkgPlugin.EULA)
                    {
                        eulasToExport.Add(dependency);
                    }
                    else
                    {
                        dependenciesToExport.Add(dependency);
                    }
                }
            }

            // Checked once here, after dependency resolution and before any package is copied or
            // feed is built.
            exportInfo.CancellationToken.ThrowIfCancellationRequested();

            // creates a lock object to avoid concurrent modifications to the export tasks
            var exportedPackagesLock = new object();

            // Only the non-EULA dependencies depend on the output type. An unknown enum value
            // throws before anything is copied.
            switch (OutputType)
            {
                case SourceOutputType.Partial:
                    // Partial output replaces the whole feed list with the feeds of the
                    // dependencies, and copies none of them into the pool.
                    _feeds = await GetPackagesFeeds(dependenciesToExport, exportInfo);
                    break;
                case SourceOutputType.AbsolutePartial:
                    // AbsolutePartial adds a single feed that covers every dependency.
                    _feeds.Add(await GenerateAbsolutePartialFeed(dependenciesToExport, exportInfo));
                    break;
                case SourceOutputType.SelfContained:
                    // SelfContained copies the dependencies into the pool and adds them to
                    // exportedPackages under the shared lock.
                    await ExportPackagesToPool(dependenciesToExport, exportedPackages, exportedPackagesLock, exportInfo);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(OutputType));
            }

            // Runs for every output type, so even partial output carries its EULA packages in the
            // pool.
            await ExportPackagesToPool(eulasToExport, exportedPackages, exportedPackagesLock, exportInfo);

            return exportedPackages;
        }

        /// <summary>
        /// Treats two metadata entries as one package when name and architecture match ordinally
        /// and the package manager reports equal versions.
        /// </summary>
        private class PackageMetadataEqualityComparer : IEqualityComparer<PackageMetadata>
        {
            private DeploymentExportInformation _exportInfo;

            public PackageMetadataEqualityComparer(DeploymentExportInformation exportInfo)
            {
                _exportInfo = exportInfo;
            }

            public bool Equals(PackageMetadata x, PackageMetadata y)
            {
                return x.PackageName.Equals(y.PackageName, StringComparison.Ordinal) &&
                    _exportInfo.PackageManager.CompareVersions(x.Version, NIPkgCompareOperatorType.Equals, y.Version) &&
                    x.Architecture.Equals(y.Architecture, StringComparison.Ordinal);
            }

            public int GetHashCode(PackageMetadata obj)
            {
                return StringComparer.Ordinal.GetHashCode(obj.PackageName) ^
                    StringComparer.Ordinal.GetHashCode(obj.Architecture);
            }
        }
    }
}
