using System.Collections.Generic;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Deployable product that describes a set of package feeds and their eventual top level package(s) to be deployed.
    /// </summary>
    public class PartialProduct : DeployableProduct
    {
        /// <summary>
        /// Creates a new instance of the <see cref="PartialProduct"/> class.
        /// </summary>
        /// <param name="name">The name of this deployable product.</param>
        /// <param name="description">A description of this deployable product.</param>
        /// <param name="majorVersion">The major version of this deployable product.</param>
        /// <param name="mainSource">The Feed associated with this deployable product.</param>
        public PartialProduct(string name, string description, string majorVersion, PartialSource mainSource)
            : base(name, description, majorVersion, mainSource)
        {
            PartialOnly = true;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PartialProduct"/> class.
        /// </summary>
        /// <param name="name">The name of this deployable product.</param>
        /// <param name="description">A description of this deployable product.</param>
        /// <param name="majorVersion">The major version of this deployable product.</param>
        /// <param name="mainPackage">The package identifier of the package associated with the deployable product.</param>
        /// <param name="sources">The collection of feeds associated with this deployable product.</param>
        public PartialProduct(string name, string description, string majorVersion, PackageId mainPackage, IEnumerable<PartialSource> sources)
            : base(name, description, majorVersion, mainPackage, sources)
        {
            PartialOnly = true;
        }
    }
}
