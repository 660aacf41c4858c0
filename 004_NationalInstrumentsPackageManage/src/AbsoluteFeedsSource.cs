using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This Class inherits SelfContainedSource and the main difference is that package are exported to a relative feed.
    /// Exporting a deployment with this source takes longer than a regular deployment as it need to copy all the feeds, but if you want either to install multiple deployments
    /// without being affected for an new deployment that just got released, since this feed will be a SNAPSHOT of the one that was used at the time you created this Deployment, or if you
    /// want to keep changes in the feeds, as for example changing the priority of a package or removing it, this deployment will make it.
    /// </summary>
    public class AbsoluteFeedsSource : SelfContainedSource
    {
        #region Properties
        /// <summary>
        /// The type of the offline deployment definition.
        /// </summary>
        public override DeploymentDefinitionType DownloadOption => DeploymentDefinitionType.AbsoluteFeeds;
        #endregion
        #region Methods
        /// <summary>
        /// Packages are not copied here; each one is added to a new feed as a reference to the feed
        /// it was found in, and the feed path is returned relative to the output directory.
        /// </summary>
        protected override async Task<MediaFeedDefinition> ExportFeedsAsync(IEnumerable<PackageMetadata> packages, DeploymentExportInformation exportInfo)
        {
            // ConfigureAwait(false) lets the continuation run on any thread, so callers that block
            // on this task from a UI thread do not deadlock here.
            return await GenerateAbsolutePartialFeed(packages, exportInfo).ConfigureAwait(false);
        }
        #endregion
    }
}
