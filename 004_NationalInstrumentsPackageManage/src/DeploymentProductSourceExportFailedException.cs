using System;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This exception is thrown when a <see cref="DeploymentSource"/> export was not successfull.
    /// </summary>
    public class DeploymentProductSourceExportFailedException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentProductSourceExportFailedException"/> class.
        /// </summary>
        /// <param name="productDefinition">The <see cref="MediaProductDefinition"/> describing the product to export.</param>
        /// <param name="deploymentSource">The expected <see cref="DeploymentSource"/> to be exported.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public DeploymentProductSourceExportFailedException(MediaProductDefinition productDefinition, DeploymentSource deploymentSource, PackageManager packageManager, params Exception[] innerExceptions) :
            base(NIPkgResult.NIPkgResultDeploymentResolveSourceFailed, packageManager, new[] { productDefinition.Name }, innerExceptions)
        {
            // The message only gets the product's name, which may be localized. The full
            // definition and source are kept here for callers.
            ProductDefinition = productDefinition;
            DeploymentSource = deploymentSource;
        }

        /// <summary>
        /// The <see cref="MediaProductDefinition"/> describing the product to export.
        /// </summary>
        public MediaProductDefinition ProductDefinition
        {
            get;
        }

        /// <summary>
        /// The expected <see cref="DeploymentSource"/> to be exported.
        /// </summary>
        public DeploymentSource DeploymentSource
        {
            get;
        }
    }
}
