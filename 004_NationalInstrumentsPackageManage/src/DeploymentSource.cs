using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// One source of packages of a <see cref="DeployableProduct"/>: the packages it provides and how they are exported.
    /// </summary>
    public abstract class DeploymentSource : DeployablePackageProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentSource"/> class.
        /// </summary>
        protected DeploymentSource()
        {
            ProvidedPackages = new List<PackageMetadata>();
            ExportedFeeds = Enumerable.Empty<MediaFeedDefinition>();
        }

        /// <summary>
        /// Used to specify the Store API configuration settings of this source.
        /// </summary>
        [Obsolete("Use " + nameof(DeployablePackageProvider.OnSetStoreInfo) + " instead. This will be removed in the next major version.")]
        internal virtual StoreApiConfiguration StoreApiConfiguration { get; set; }

        /// <summary>
        /// Gets how this source is written out when the deployment is exported.
        /// </summary>
        public abstract SourceOutputType OutputType { get; }

        /// <summary>
        /// Gets how the packages of this source are laid down in the exported deployment.
        /// </summary>
        public virtual DeploymentDefinitionType DownloadOption => DeploymentDefinitionType.Packages;

        /// <summary>
        /// Gets the packages this source provides.
        /// </summary>
        protected List<PackageMetadata> ProvidedPackages { get; }

        /// <summary>
        /// Gets the feeds written by the last <see cref="Export"/> of a source that lays its packages down as feeds.
        /// </summary>
        internal IEnumerable<MediaFeedDefinition> ExportedFeeds { get; private set; }

        /// <summary>
        /// Gets the main package of this source: the first package it provides.
        /// </summary>
        /// <returns>The main package, or null when the source provides none.</returns>
        public virtual PackageId GetMainPackage()
        {
            return ProvidedPackages.Select(package => new PackageId(package.PackageName, package.Version, package.Architecture)).FirstOrDefault();
        }

        /// <summary>
        /// Exports the packages this source provides: they are handed to <see cref="ExportFeedsAsync"/>,
        /// and the feed it writes is kept in <see cref="ExportedFeeds"/>; no package file is copied.
        /// </summary>
        /// <param name="exportInfo">Information about the current export.</param>
        /// <returns>The packages exported, each with the path of its file in the pool ("" when not copied).</returns>
        internal virtual async Task<Dictionary<PackageMetadata, string>> Export(DeploymentExportInformation exportInfo)
        {
            var feed = await ExportFeedsAsync(ProvidedPackages.ToList(), exportInfo);
            ExportedFeeds = feed == null ? Enumerable.Empty<MediaFeedDefinition>() : new[] { feed };
            return ProvidedPackages.Distinct().ToDictionary(package => package, package => string.Empty);
        }

        /// <summary>
        /// Writes a feed listing the packages; the base source writes none.
        /// </summary>
        /// <param name="packages">The packages to list.</param>
        /// <param name="exportInfo">Information about the current export.</param>
        /// <returns>The feed written, or null.</returns>
        protected virtual Task<MediaFeedDefinition> ExportFeedsAsync(IEnumerable<PackageMetadata> packages, DeploymentExportInformation exportInfo)
        {
            return Task.FromResult<MediaFeedDefinition>(null);
        }
    }
}
