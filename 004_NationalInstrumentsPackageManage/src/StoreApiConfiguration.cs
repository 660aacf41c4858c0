using NationalInstruments.PackageManagement.Store;
using System;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Class to configure the Store API
    /// </summary>
    public class StoreApiConfiguration
    {
        #region Constructors
        /// <summary>
        /// Construct the configuration for the Store API
        /// </summary>
        /// <param name="serviceLocatorUri"></param>
        /// <param name="serviceLocatorKey"></param>
        /// <param name="usePreview"></param>
        /// <param name="userAgent"></param>
        /// <param name="proxyServer"></param>
        public StoreApiConfiguration(Uri serviceLocatorUri, string serviceLocatorKey, bool usePreview, string userAgent, string proxyServer = null)
        {
            // This overload builds a caching factory from the service locator address and key; the
            // other overload takes a factory built elsewhere.
            ServiceDefinitionFactory = new CachedServiceDefinitionFactory(serviceLocatorUri, serviceLocatorKey, userAgent);
            UsePreview = usePreview;
            UserAgent = userAgent;
            // A null proxy is the default, and the same value is kept whichever constructor is
            // used.
            ProxyServer = proxyServer;
        }

        /// <summary>
        /// Construct the configuration for the Store API
        /// </summary>
        /// <param name="serviceDefinitionFactory"></param>
        /// <param name="usePreview"></param>
        /// <param name="userAgent"></param>
        /// <param name="proxyServer"></param>
        public StoreApiConfiguration(IServiceDefinitionFactory serviceDefinitionFactory, bool usePreview, string userAgent, string proxyServer = null)
        {
            // The factory is stored as given, with no null check, so whoever receives it later
            // must handle a null.
            ServiceDefinitionFactory = serviceDefinitionFactory;
            UsePreview = usePreview;
            UserAgent = userAgent;
            ProxyServer = proxyServer;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Service Definition Factory to be used by StoreRequestExecutor which is used by StoreApiConfiguration
        /// </summary>
        public IServiceDefinitionFactory ServiceDefinitionFactory { get; private set; }
        /// <summary>
        /// Define if we use or not the preview for the Store API
        /// </summary>
        public bool UsePreview { get; private set; }
        /// <summary>
        /// The user agent
        /// </summary>
        public string UserAgent { get; private set; }
        /// <summary>
        /// The proxy to be used by the API
        /// </summary>
        public string ProxyServer { get; private set; }
        /// <summary>
        /// The Store Request Executor
        /// </summary>
        public IStoreRequestExecutor StoreRequestExecutor { get; set; }
        #endregion
    }
}
