/*
 * Resolves the store's service definition from a remote locator. It fetches a JSON document of
 * service entries named after the locator key and returns the first enabled entry whose id and
 * version match. The constructor checks the StoreApiServiceLocatorOverride registry value once,
 * and an absolute URI found there replaces the locator base. The locator key also serves as the
 * API key header that StoreApi adds to every store request. When a reporter is set, progress is
 * reported at 0, 50 and 100 percent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    public class StoreServiceDefinitionFactory : IServiceDefinitionFactory
    {
        private const string DefaultServiceLocatorUri = "https://conduit-locator.example/locator/1/en/locations";
        public IProgress<GetServiceDefinitionProgress> ProgressReporter { get; set; }

        private Uri _serviceLocatorUri;
        private string _serviceLocatorKey;
        private string _userAgent;
        private IRegistrySource _registrySource;

        public StoreServiceDefinitionFactory(string userAgent, string serviceLocatorKey, IRegistrySource registrySource = null)
            : this(userAgent, new Uri(DefaultServiceLocatorUri), serviceLocatorKey, registrySource)
        {
        }

        public StoreServiceDefinitionFactory(
            string userAgent, Uri serviceLocatorUri, string serviceLocatorKey, IRegistrySource registrySource = null)
        {
            _serviceLocatorUri = serviceLocatorUri;
            _serviceLocatorKey = serviceLocatorKey;
            _userAgent = userAgent;
            _registrySource = registrySource ?? new RegistrySource();
            // The override is used only when the registry value is non-empty and parses as an
            // absolute URI; otherwise the passed URI stays.
            var serviceLocatorOverride = GetServiceLocatorOverrideUri();
            if (serviceLocatorOverride != null)
            {
                _serviceLocatorUri = serviceLocatorOverride;
            }
        }

        public async Task<ServiceDefinition> GetServiceDefinitionAsync(
            string serviceId, string serviceVersion, IStoreRequestExecutor requestExecutor)
        {
            ReportProgress(0, "Obtaining Service Location");

            var headers = GetServiceNeededHeaders();
            headers["User-Agent"] = _userAgent;
            // For a locator base ending in /locations and a key k1, this requests
            // .../locations/k1.json.
            var locatorUri = string.Format("{0}/{1}.json", _serviceLocatorUri, _serviceLocatorKey);
            // Sends no query parameters and no body; failures from the executor and from
            // deserialization propagate unwrapped.
            var responseString = await requestExecutor.ExecuteJsonRequest(new Uri(locatorUri), string.Empty, null, headers);
            var serviceDefinitionResponse = JsonSerializer.Deserialize<ServiceDefinitionResponse>(responseString);
            if (serviceDefinitionResponse == null || serviceDefinitionResponse.Services == null)
            {
                throw new InvalidResponseException("GetServiceDefinition", responseString);
            }

            ReportProgress(50, "Obtaining Service Location");

            ServiceDefinition serviceDefinition = null;
            foreach (var definition in serviceDefinitionResponse.Services)
            {
                // An entry must match id and version exactly and be enabled; a disabled entry is
                // skipped even when it otherwise matches, and the first qualifying entry wins.
                if (definition.ServiceId == serviceId && definition.Version == serviceVersion && definition.Enabled)
                {
                    serviceDefinition = definition;
                    break;
                }
            }

            if (serviceDefinition == null)
            {
                // Raised when no entry qualifies; the message names the requested service id.
                throw new StoreApiException(StoreApiException.StoreApiError.InvalidServiceDefinition, new string[] { serviceId });
            }

            ReportProgress(100, "Obtaining Service Location");

            return serviceDefinition;
        }

        /// <summary>
        /// Returns a new dictionary on each call, so GetServiceDefinitionAsync can add User-Agent
        /// to it without changing later results.
        /// </summary>
        public Dictionary<string, string> GetServiceNeededHeaders()
        {
            return new Dictionary<string, string> { { StoreApi.StoreServiceHeader, _serviceLocatorKey } };
        }

        private void ReportProgress(int percentage, string text)
        {
            if (ProgressReporter != null)
            {
                ProgressReporter.Report(new GetServiceDefinitionProgress()
                {
                    Percentage = percentage,
                    Text = text
                });
            }
        }

        private Uri GetServiceLocatorOverrideUri()
        {
            var overrideServiceLocator = _registrySource.GetRegistryValue("StoreApiServiceLocatorOverride", null);
            Uri tempLocatorOverrideUri;
            if (!string.IsNullOrEmpty(overrideServiceLocator) &&
                Uri.TryCreate(overrideServiceLocator, UriKind.Absolute, out tempLocatorOverrideUri))
            {
                return tempLocatorOverrideUri;
            }

            return null;
        }
    }
}
