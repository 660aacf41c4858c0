using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// What is read from an installer: the products it deploys.
    /// </summary>
    internal interface IInstallerMetadata
    {
        /// <summary>
        /// Returns the products the installer deploys.
        /// </summary>
        Task<IEnumerable<DeployableProduct>> GetProductsListAsync(PackageManager packageManager, StoreApi store, CancellationToken cancellationToken);
    }
}
