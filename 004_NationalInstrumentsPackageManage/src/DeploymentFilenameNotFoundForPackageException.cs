using System;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This exceptions is thrown when a <see cref="PackageId"/> was not found, but trying to retrieve its filename.
    /// </summary>
    public class DeploymentFilenameNotFoundForPackageException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentFilenameNotFoundForPackageException"/> class.
        /// </summary>
        /// <param name="packageMetadata">The package metada with <see cref="PackageMetadata"/> whose file name was not found.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public DeploymentFilenameNotFoundForPackageException(PackageMetadata packageMetadata, PackageManager packageManager, params Exception[] innerExceptions) : this(
                new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture), packageManager, innerExceptions)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentFilenameNotFoundForPackageException"/> class.
        /// </summary>
        /// <param name="packageId">The <see cref="PackageId"/> whose file name was not found.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public DeploymentFilenameNotFoundForPackageException(PackageId packageId, PackageManager packageManager, params Exception[] innerExceptions) :
            base(NIPkgResult.NIPkgResultDeploymentFilenameNotFoundForPackage, packageManager, new[] { packageId.PackageName, packageId.Version, packageId.Architecture }, innerExceptions)
        {
            // The message arguments are name, version and architecture, in that order. The same id
            // is exposed through Package.
            Package = packageId;
        }

        /// <summary>
        /// The <see cref="PackageId"/> whose file name was not found.
        /// </summary>
        public PackageId Package
        {
            get;
        }
    }
}
