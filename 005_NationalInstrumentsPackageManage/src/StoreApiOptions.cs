/*
 * Holds the request executor and registry source for StoreApi, creating an HTTP executor with the
 * given proxy and a default registry source for any argument left null.
 */
namespace NationalInstruments.PackageManagement.Store
{
    public class StoreApiOptions
    {
        public StoreApiOptions(IStoreRequestExecutor requestExecutor = null, string proxyServer = null, IRegistrySource registrySource = null)
        {
            RequestExecutor = requestExecutor ?? new HttpStoreRequestExecutor(proxyServer);
            RegistrySource = registrySource ?? new RegistrySource();
        }

        public IStoreRequestExecutor RequestExecutor { get; }
        public IRegistrySource RegistrySource { get; }
    }
}
