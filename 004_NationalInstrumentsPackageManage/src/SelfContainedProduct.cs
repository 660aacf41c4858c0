using System.Collections.Generic;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Deployable product that describes a set of package feeds and their eventual top level package(s) to be deployed.
    /// </summary>
    public class SelfContainedProduct : DeployableProduct
    {
        /// <summary>
        /// Creates a new instance of the <see cref="SelfContainedProduct"/> class.
        /// </summary>
        /// <param name="name">The name of this deployable product.</param>
        /// <param name="description">A description of this deployable product.</param>
        /// <param name="majorVersion">The major version of this deployable product.</param>
        /// <param name="mainSource">The Self Contained Source of this deployable product.</param>
        public SelfContainedProduct(string name, string description, string majorVersion, DeploymentSource mainSource)
            : base(name, description, majorVersion, mainSource)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SelfContainedProduct"/> class.
        /// </summary>
        /// <param name="name">The name of this deployable product.</param>
        /// <param name="description">A description of this deployable product.</param>
        /// <param name="majorVersion">The major version of this deployable product.</param>
        /// <param name="mainPackage">The package identifier of the package associated with the deployable product.</param>
        /// <param name="sources">The collection of Self Contained Sources associated with this deployable product.</param>
        public SelfContainedProduct(string name, string description, string majorVersion, PackageId mainPackage, IEnumerable<DeploymentSource> sources)
            : base(name, description, majorVersion, mainPackage, sources)
        {
        }
    }
}
