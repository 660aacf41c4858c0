/*
 * Resolves service definitions through one store factory and keeps the lookup tasks by service id
 * and version. Callers asking for the same definition share one task, even while it is still
 * loading. A task that faulted or was canceled is replaced on the next request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Asks the service locator once per service id and version and keeps the definition it got.
    /// </summary>
    public class CachedServiceDefinitionFactory : IServiceDefinitionFactory
    {
        private readonly StoreServiceDefinitionFactory _factory;
        /// <summary>
        /// Holds tasks rather than results, so one lookup still in flight serves every caller
        /// asking for the same key.
        /// </summary>
        private readonly Dictionary<string, Task<ServiceDefinition>> _definitions = new Dictionary<string, Task<ServiceDefinition>>();

        public CachedServiceDefinitionFactory(Uri serviceLocatorUri, string serviceLocatorKey, string userAgent)
        {
            _factory = new StoreServiceDefinitionFactory(userAgent, serviceLocatorUri, serviceLocatorKey);
        }

        public Task<ServiceDefinition> GetServiceDefinitionAsync(string serviceId, string serviceVersion, IStoreRequestExecutor requestExecutor)
        {
            // For example, id "search" and version "2" give the key "search/2". The executor is
            // not part of the key, so a cached task keeps the executor passed by the call that
            // started it.
            var key = serviceId + "/" + serviceVersion;
            lock (_definitions)
            {
                Task<ServiceDefinition> definition;
                // A failed lookup is not kept, so the next call asks again.
                if (!_definitions.TryGetValue(key, out definition) || definition.IsFaulted || definition.IsCanceled)
                {
                    definition = _factory.GetServiceDefinitionAsync(serviceId, serviceVersion, requestExecutor);
                    _definitions[key] = definition;
                }

                return definition;
            }
        }

        public Dictionary<string, string> GetServiceNeededHeaders()
        {
            return _factory.GetServiceNeededHeaders();
        }
    }
}
