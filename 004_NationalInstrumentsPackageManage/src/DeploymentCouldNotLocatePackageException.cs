using System;
using System.Collections.Generic;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This exception is thrown when a required <see cref="PackageMetadata"/> was not able to be located.
    /// </summary>
    public class DeploymentCouldNotLocatePackageException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentCouldNotLocatePackageException"/> class.
        /// </summary>
        /// <param name="packageMetadata">The <see cref="PackageMetadata"/> that could not be located.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public DeploymentCouldNotLocatePackageException(PackageMetadata packageMetadata, PackageManager packageManager, params Exception[] innerExceptions) : this(
            new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture), packageManager, innerExceptions)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentCouldNotLocatePackageException"/> class.
        /// </summary>
        /// <param name="packageMetadata">The <see cref="PackageMetadata"/> that could not be located.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An enumerable list of <see cref="Exception"/> with the possible causes.</param>
        public DeploymentCouldNotLocatePackageException(PackageMetadata packageMetadata, PackageManager packageManager, IEnumerable<Exception> innerExceptions) : this(
            new PackageId(packageMetadata.PackageName, packageMetadata.Version, packageMetadata.Architecture), packageManager, innerExceptions)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentCouldNotLocatePackageException"/> class.
        /// </summary>
        /// <param name="packageId">The <see cref="PackageId"/> id of the package that could not be located.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An enumerable list of <see cref="Exception"/> with the possible causes.</param>
        public DeploymentCouldNotLocatePackageException(PackageId packageId, PackageManager packageManager, IEnumerable<Exception> innerExceptions) : base(
            NIPkgResult.NIPkgResultDeploymentCouldNotLocatePackage, packageManager,
            new[] { packageId.PackageName, packageId.Version, packageId.Architecture },
            innerExceptions)
        {
            // The message arguments are name, version and architecture, in that order. The same id
            // is exposed through Package.
            Package = packageId;
        }

        /// <summary>
        /// The package that could not be located.
        /// </summary>
        public PackageId Package
        {
            get;
        }
    }
}
