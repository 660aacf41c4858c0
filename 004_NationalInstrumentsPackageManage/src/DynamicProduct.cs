using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// A product read back from an installer. Two products are equal when their main packages are.
    /// </summary>
    public class DynamicProduct : DeployableProduct
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicProduct"/> class.
        /// </summary>
        /// <param name="name">The name of the product.</param>
        /// <param name="shortDescription">A short description of the product.</param>
        /// <param name="majorVersion">The major version of the product.</param>
        /// <param name="source">The feeds of the product's packages.</param>
        public DynamicProduct(string name, string shortDescription, string majorVersion, FeedPackageSource source)
            : base(name, shortDescription, majorVersion, source)
        {
            Source = source;
        }

        /// <summary>
        /// Gets the feeds of the product's packages.
        /// </summary>
        public FeedPackageSource Source { get; }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return obj is DynamicProduct other && Equals(MainPackage, other.MainPackage);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return MainPackage?.GetHashCode() ?? 0;
        }
    }
}
