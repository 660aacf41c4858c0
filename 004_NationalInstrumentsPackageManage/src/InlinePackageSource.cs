using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Describes a <see cref="SelfContainedSource"/> that comes from an inline NIPKG file.
    /// </summary>
    public class InlinePackageSource : SelfContainedSource
    {
        /// <summary>
        /// The main NIPKG id.
        /// </summary>
        protected PackageId _packageId;

        /// <summary>
        /// The main NIPKG metadata.
        /// </summary>
        protected PackageMetadata _packageMetadata;

        /// <summary>
        /// Initializes a new instance of the <see cref="InlinePackageSource"/> class.
        /// </summary>
        /// <param name="packagePath">The path to the main NIPKG as a string.</param>
        /// <param name="packageManager">The <see cref="PackageManager"/> object associated with this source.</param>
        public InlinePackageSource(string packagePath, PackageManager packageManager)
        {
            PackagePath = packagePath;
            // Metadata is read here in the constructor, so an unreadable package file fails when
            // the source is created, not during export.
            _packageMetadata = PackageManagerHelper.GetPackageMetadataFromFile(PackagePath, packageManager);
            // This id is what GetMainPackage returns and what the inline locator looks for.
            _packageId = new PackageId(_packageMetadata.PackageName, _packageMetadata.Version, _packageMetadata.Architecture);

            // The main package always counts as provided, even before Export runs.
            ProvidedPackages.Add(_packageMetadata);
            PackageLocatorStrategies.Add(new PackageFromInlineStrategy(_packageId, PackagePath));
        }

        /// <summary>
        /// Gets the path to the main NIPKG as a string.
        /// </summary>
        public string PackagePath { get; }

        /// <summary>
        /// Gets the main package identification as a <see cref="PackageId"/>.
        /// </summary>
        /// <returns>The main package identification as a <see cref="PackageId"/>.</returns>
        public override PackageId GetMainPackage()
        {
            return _packageId;
        }

        internal override async Task<Dictionary<PackageMetadata, string>> Export(DeploymentExportInformation exportInfo)
        {
            var exportedPackages = new Dictionary<PackageMetadata, string>();
            // A single package is exported here, so nothing else contends for this lock.
            var dummyLock = new object();

            exportInfo.CancellationToken.ThrowIfCancellationRequested();

            // The task is kept in a variable so that its own Exception can be inspected after the
            // await fails.
            var getPackageTask = ExportPackageToPool(_packageMetadata, exportedPackages, dummyLock, exportInfo);

            try
            {
                // wait until the package is located
                await getPackageTask;
            }
            catch
            {
                // rethrow the actual task exception if it has one
                if (getPackageTask.Exception != null)
                {
                    // This throws the task's AggregateException rather than the single exception
                    // that await surfaced. If the task has no Exception, the original exception
                    // (such as a cancellation) is rethrown below.
                    throw getPackageTask.Exception;
                }

                throw;
            }

            return exportedPackages;
        }
    }
}
