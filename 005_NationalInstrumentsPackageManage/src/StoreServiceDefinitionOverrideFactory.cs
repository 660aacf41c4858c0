/*
 * Supplies a fixed service definition for a store at a known base URI instead of asking a locator.
 * The definition echoes the requested id and version and is always enabled, so it matches whatever
 * StoreApi asks for. Base and BaseInternal are the same, so preview and normal requests go to the
 * same host. The API key given here is sent under StoreApi.StoreServiceHeader with each request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    public class StoreServiceDefinitionOverrideFactory : IServiceDefinitionFactory
    {
        private string _overrideStoreBaseUri;
        private string _storeApiKey;
        private string _userAgent;

        public StoreServiceDefinitionOverrideFactory(string overrideStoreBaseUri, string userAgent, string storeApiKey)
        {
            _overrideStoreBaseUri = overrideStoreBaseUri;
            _storeApiKey = storeApiKey;
            _userAgent = userAgent;
        }

        public async Task<ServiceDefinition> GetServiceDefinitionAsync(string serviceId, string serviceVersion, IStoreRequestExecutor requestExecutor)
        {
            return await Task.Run(() =>
            {
                return new ServiceDefinition()
                {
                    Name = "Store Api Service",
                    ServiceId = serviceId,
                    Base = _overrideStoreBaseUri,
                    BaseInternal = _overrideStoreBaseUri,
                    Enabled = true,
                    Version = serviceVersion
                };
            });
        }

        public Dictionary<string, string> GetServiceNeededHeaders()
        {
            return new Dictionary<string, string> { { StoreApi.StoreServiceHeader, _storeApiKey }};
        }
    }
}
