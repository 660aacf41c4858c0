using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// A product of a deployment: its name, description and main package, and the sources of its packages.
    /// </summary>
    public abstract class DeployableProduct
    {
        private readonly List<DeploymentSource> _sources;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeployableProduct"/> class whose main package is the main package of its only source.
        /// </summary>
        /// <param name="name">The name of the product.</param>
        /// <param name="description">A short description of the product.</param>
        /// <param name="majorVersion">The major version of the product.</param>
        /// <param name="mainSource">The source of the product's packages.</param>
        protected DeployableProduct(string name, string description, string majorVersion, DeploymentSource mainSource)
            : this(name, description, majorVersion, null, new[] { mainSource })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeployableProduct"/> class.
        /// </summary>
        /// <param name="name">The name of the product.</param>
        /// <param name="description">A short description of the product.</param>
        /// <param name="majorVersion">The major version of the product.</param>
        /// <param name="mainPackage">The main package of the product; null for the main package of the first source.</param>
        /// <param name="sources">The sources of the product's packages.</param>
        protected DeployableProduct(string name, string description, string majorVersion, PackageId mainPackage, IEnumerable<DeploymentSource> sources)
        {
            _sources = sources.ToList();
            MainPackage = mainPackage ?? _sources.FirstOrDefault()?.GetMainPackage();
            ProductDefinition = new MediaProductDefinition
            {
                Name = name,
                ShortDescription = description,
                MajorVersion = majorVersion,
                PackageName = MainPackage?.PackageName,
                PackageVersion = MainPackage?.Version,
                Architecture = MainPackage?.Architecture,
                Feeds = new List<MediaFeedDefinition>(),
            };
        }

        /// <summary>
        /// Gets whether the product only refers to feeds and copies no package.
        /// </summary>
        public bool PartialOnly { get; protected set; }

        /// <summary>
        /// Gets the definition of the product written into the suite file.
        /// </summary>
        public MediaProductDefinition ProductDefinition { get; }

        /// <summary>
        /// Gets the main package of the product.
        /// </summary>
        internal PackageId MainPackage { get; }

        /// <summary>
        /// Returns the first store configuration set on one of the sources, or null.
        /// </summary>
        internal StoreApiConfiguration FindStoreApiConfiguration()
        {
            return _sources.Select(source => source.StoreApiConfiguration).FirstOrDefault(configuration => configuration != null);
        }

        /// <summary>
        /// Exports the sources one after the other. The package files they copy into the pool are
        /// listed in a feed of the product in the feeds folder; the feeds of the sources that lay
        /// their packages down as feeds are added after it.
        /// </summary>
        /// <param name="exportInfo">Information about the current export.</param>
        /// <param name="progressReporter">Receives the share of the product done, in steps adding up to 1.</param>
        /// <returns>The product definition, with its feeds.</returns>
        /// <exception cref="DeploymentProductSourceExportFailedException">A source could not be exported.</exception>
        internal async Task<MediaProductDefinition> Export(DeploymentExportInformation exportInfo, IProgress<ExportProgress> progressReporter)
        {
            var step = 1.0 / (_sources.Count + 1);
            var poolFiles = new Dictionary<PackageMetadata, string>();
            var sourceFeeds = new List<MediaFeedDefinition>();
            foreach (var source in _sources)
            {
                exportInfo.CancellationToken.ThrowIfCancellationRequested();
                source.OnSetStoreInfo(exportInfo.StoreApi);
                Dictionary<PackageMetadata, string> exportedPackages;
                try
                {
                    exportedPackages = await source.Export(exportInfo);
                }
                catch (Exception ex) when (!exportInfo.CancellationToken.IsCancellationRequested)
                {
                    throw new DeploymentProductSourceExportFailedException(ProductDefinition, source, exportInfo.PackageManager, ex);
                }

                foreach (var exported in exportedPackages.Where(exported => !string.IsNullOrEmpty(exported.Value)))
                {
                    poolFiles[exported.Key] = exported.Value;
                    exportInfo.OnPackageExported(this, exported.Key, exported.Value);
                }

                sourceFeeds.AddRange((source as IFeedDefinitionProvider)?.GetFeedDefinitions() ?? Enumerable.Empty<MediaFeedDefinition>());
                sourceFeeds.AddRange(source.ExportedFeeds);
                progressReporter?.Report(new ExportProgress { Percentage = step, Text = LocalizedStrings.DeploymentProgress_ExportingProducts });
            }

            ProductDefinition.Feeds = new List<MediaFeedDefinition>();
            if (poolFiles.Count > 0)
            {
                ProductDefinition.Feeds.Add(await IndexPoolFiles(poolFiles.Values.Distinct(), MainPackage?.PackageName ?? "product", exportInfo));
            }

            ProductDefinition.Feeds.AddRange(sourceFeeds);
            progressReporter?.Report(new ExportProgress { Percentage = step, Text = LocalizedStrings.DeploymentProgress_ExportingProducts });
            return ProductDefinition;
        }

        /// <summary>
        /// Writes a feed in the feeds folder whose index lists the package files in the pool.
        /// </summary>
        private static async Task<MediaFeedDefinition> IndexPoolFiles(IEnumerable<string> files, string feedName, DeploymentExportInformation exportInfo)
        {
            var name = exportInfo.GenerateUniqueFeedName(feedName);
            var feedPath = Path.Combine(exportInfo.FeedsDir, name);
            await Task.Run(() => exportInfo.PackageManager.IndexFeed(feedPath, files.ToList()));
            return new MediaFeedDefinition { Name = name, Path = Helpers.ToSuiteFileFeedRelativeFormat(feedPath, exportInfo.OutputDir), Type = string.Empty };
        }
    }
}
