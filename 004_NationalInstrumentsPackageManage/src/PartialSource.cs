using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Describes a media feed to be deployed.
    /// </summary>
    public class PartialSource : DeploymentSource, IFeedDefinitionProvider
    {
        private readonly PackageId _mainPackage;

        /// <summary>
        /// Creates a new instance of the <see cref="PartialSource"/> class.
        /// </summary>
        /// <param name="mainPackage">The primary package of this partial source (used to build the default name of the feed).</param>
        /// <param name="feedPath">Path to the feed support files.</param>
        /// <param name="feedName">Name of the feed.</param>
        /// <param name="feedType">Type of the feed.</param>
        public PartialSource(PackageId mainPackage, string feedPath, string feedName = null, string feedType = null)
        {
            _mainPackage = mainPackage;
            FeedPath = feedPath;
            // If no name is given, the default is derived from the main package. For example,
            // package "foo" at version "1.2.0" gives "foo-1.2.0-feed". InvariantCulture keeps the
            // name the same under every locale.
            FeedName = feedName ?? string.Format(CultureInfo.InvariantCulture, "{0}-{1}-feed", _mainPackage.PackageName, _mainPackage.Version);
            // A missing feed type becomes an empty string, so FeedType and the feed definition
            // never carry null.
            FeedType = feedType ?? string.Empty;
        }

        /// <summary>
        /// Gets the name of the feed.
        /// </summary>
        public string FeedName { get; }

        /// <summary>
        /// Gets path to the feed support files.
        /// </summary>
        public string FeedPath { get; }

        /// <summary>
        /// Gets type of the feed.
        /// </summary>
        public string FeedType { get; }

        /// <summary>
        /// Used to specify the Store API configuration settings for a media feed associated with a deployable product.
        /// </summary>
        [Obsolete("Use " + nameof(DeployablePackageProvider.OnSetStoreInfo) + " instead. This will be removed in the next major version.")]
        internal override StoreApiConfiguration StoreApiConfiguration { get; set; }

        /// <summary>
        /// Gets the deployment source type of the PartialSource.
        /// </summary>
        public override SourceOutputType OutputType => SourceOutputType.Partial;

        /// <summary>
        /// Gets the collection of feeds needed to be able to deploy this source.
        /// </summary>
        /// <returns>A collection of media feeds associated with this source.</returns>
        public IEnumerable<MediaFeedDefinition> GetFeedDefinitions()
        {
            // A partial source always describes exactly one feed, built from its own name, path
            // and type.
            return new List<MediaFeedDefinition>
            {
                new MediaFeedDefinition
                {
                    Name = FeedName,
                    Path = FeedPath,
                    Type = FeedType
                }
            };
        }

        /// <summary>
        /// Get the main package identifier of a product that maps to this source.
        /// </summary>
        /// <returns>The main package identifier providing the deployable product of this PartialSource.</returns>
        public override PackageId GetMainPackage()
        {
            return _mainPackage;
        }

        /// <summary>
        /// Export the feed described by the source to the specified destination
        /// </summary>
        /// <param name="exportInfo">Information about the current deployment export.</param>
        /// <returns>A map of the packages exported, with the keys being the package metadata for the packages exported</returns>
        internal override async Task<Dictionary<PackageMetadata, string>> Export(DeploymentExportInformation exportInfo)
        {
            // Cleared first so that exporting the same source again does not pile up packages from
            // an earlier run.
            ProvidedPackages.Clear();

            var exportedPackages = new Dictionary<PackageMetadata, string>();

            var repoContents = await PackageManagerHelper.GetRepoContentsAsync(FeedPath, exportInfo.PackageManager);
            // A feed with no packages counts as a failed export of its support files rather than
            // an empty result.
            if (repoContents.Count < 1)
            {
                throw new NIPkgException(NIPkgResult.SupportFilesExportFailure, exportInfo.PackageManager, new[] { FeedPath });
            }

            // Cancellation is checked only after the repository has been read. The loop below is
            // not interrupted.
            exportInfo.CancellationToken.ThrowIfCancellationRequested();

            foreach (var item in repoContents)
            {
                ProvidedPackages.Add(item);
                // Packages are not copied for a partial source, so each maps to an empty path. A
                // package listed twice keeps a single map entry.
                exportedPackages[item] = string.Empty;
            }

            return exportedPackages;
        }
    }
}
