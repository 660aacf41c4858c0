using NationalInstruments.PackageManagement.Store;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Base of the package providers of a product (its sources). The export hands each provider
    /// the store it uses through <see cref="OnSetStoreInfo"/> before the provider's packages are exported.
    /// </summary>
    public abstract class DeployablePackageProvider
    {
        /// <summary>
        /// Called with the store of the export (null when none is connected) before the packages are exported.
        /// </summary>
        /// <param name="storeApi">The store the export uses.</param>
        public virtual void OnSetStoreInfo(StoreApi storeApi)
        {
        }
    }
}
