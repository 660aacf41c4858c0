using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// A <see cref="SelfContainedSource"/> over the feeds of a product read back from an installer:
    /// the main package and its dependencies, found in those feeds, are copied into the pool when
    /// the deployment is exported.
    /// </summary>
    public class FeedPackageSource : SelfContainedSource
    {
        private readonly PackageId _mainPackage;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedPackageSource"/> class.
        /// </summary>
        /// <param name="mainPackage">The main package of the product.</param>
        /// <param name="feedPaths">The feeds holding the product's packages.</param>
        public FeedPackageSource(PackageId mainPackage, IEnumerable<string> feedPaths)
        {
            _mainPackage = mainPackage;
            FeedPaths = feedPaths.ToList();
            foreach (var feedPath in FeedPaths)
            {
                PackageLocatorStrategies.Add(new PackageFromFeedStrategy(feedPath));
            }
        }

        /// <summary>
        /// Gets the feeds holding the product's packages.
        /// </summary>
        public IReadOnlyList<string> FeedPaths { get; }

        /// <inheritdoc/>
        public override PackageId GetMainPackage()
        {
            return _mainPackage;
        }

        /// <summary>
        /// Copies the main package and its dependencies, found in the feeds, into the pool.
        /// </summary>
        internal override async Task<Dictionary<PackageMetadata, string>> Export(DeploymentExportInformation exportInfo)
        {
            ProvidedPackages.Clear();
            ProvidedPackages.AddRange(await Task.Run(() => exportInfo.PackageManager.ListDependencies(
                new[] { _mainPackage.PackageString }, null, false, true, FeedPaths)));

            exportInfo.CancellationToken.ThrowIfCancellationRequested();
            var exportedPackages = new Dictionary<PackageMetadata, string>();
            await ExportPackagesToPool(ProvidedPackages, exportedPackages, new object(), exportInfo);
            return exportedPackages;
        }
    }
}
