/*
 * Wraps the store's HTTP service. Construction picks the request executor and the service id and
 * version, with registry overrides winning over the defaults. InitAsync resolves a service
 * definition through a factory and builds the URI provider. Each Get, Search or Submit method then
 * checks initialization, sends one request through GetJsonStringAsync and deserializes the JSON
 * reply. InitAsync must finish before any request method, or those methods throw
 * InvalidOperationException. Parse failures are rethrown as InvalidResponseException carrying the
 * raw response text, and disposing the instance disposes the request executor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    public class StoreApi : IDisposable
    {
        /// <summary>
        /// Forwards subscriptions to whatever RequestExecutor holds at the moment of subscribing,
        /// so a handler added before RequestExecutor is replaced stays attached to the old
        /// executor.
        /// </summary>
        public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired
        {
            add { RequestExecutor.ProxyAuthenticationRequired += value; }
            remove { RequestExecutor.ProxyAuthenticationRequired -= value; }
        }

        public IServiceDefinitionFactory ServiceDefinitionFactory { get; protected set; }
        /// <summary>
        /// Read at call time by every request, by the event above and by Dispose, so replacing it
        /// affects all later calls.
        /// </summary>
        public IStoreRequestExecutor RequestExecutor { get; set; }
        public StoreUriProvider UriProvider { get; protected set; }
        public string UserAgent { get; protected set; }

        /// <summary>
        /// Defaults used when the registry holds no StoreApiServiceIdOverride or
        /// StoreApiServiceVersionOverride value; the header name is also the one both service
        /// definition factories use for the API key.
        /// </summary>
        public const string StoreDefaultServiceId = "store_api_svc";
        public const string StoreServiceHeader = "X-NI-API-KEY";
        public const string StoreDefaultVersion = "2";

        public string StoreServiceId { get; set; }
        public string StoreVersion { get; set; }

        /// <summary>
        /// When true, request URIs are built on the definition's BaseInternal instead of Base.
        /// </summary>
        public bool UsePreview { get; set; }

        protected bool _disposed;

        /// <summary>
        /// Builds options with the default HTTP executor for the given proxy and the default
        /// registry source.
        /// </summary>
        public StoreApi(string userAgent, string proxyServer)
            : this(userAgent, new StoreApiOptions(null, proxyServer))
        {
        }

        public StoreApi(IStoreRequestExecutor requestExecutor, string userAgent)
            : this(userAgent, new StoreApiOptions(requestExecutor, null))
        {
        }

        public StoreApi(string userAgent, StoreApiOptions options = null)
        {
            // A null options object falls back to an HTTP executor with no proxy and the default
            // registry source.
            options = options ?? new StoreApiOptions();
            UserAgent = userAgent;
            RequestExecutor = options.RequestExecutor;
            // A registry value, when present, replaces the default; a null lookup result keeps
            // StoreDefaultServiceId, and the next line does the same for the version.
            StoreServiceId = options.RegistrySource.GetRegistryValue("StoreApiServiceIdOverride", null) ?? StoreDefaultServiceId;
            StoreVersion = options.RegistrySource.GetRegistryValue("StoreApiServiceVersionOverride", null) ?? StoreDefaultVersion;
        }

        /// <summary>
        /// The finalizer passes false, so the executor is not touched during finalization and only
        /// the disposed flag is set.
        /// </summary>
        ~StoreApi()
        {
            Dispose(false);
        }

        /// <summary>
        /// Looks up the definition for StoreServiceId and StoreVersion using this instance's
        /// executor, then stores the URI provider and the factory; GetJsonStringAsync needs both.
        /// If the lookup throws, neither property is set and the instance stays uninitialized.
        /// </summary>
        public virtual async Task InitAsync(IServiceDefinitionFactory serviceDefinitionFactory, CultureInfo culture)
        {
            if (serviceDefinitionFactory == null)
            {
                throw new ArgumentNullException("serviceDefinitionFactory");
            }

            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            var serviceDefinition = await serviceDefinitionFactory.GetServiceDefinitionAsync(StoreServiceId, StoreVersion, RequestExecutor);
            UriProvider = new StoreUriProvider(culture, serviceDefinition);
            ServiceDefinitionFactory = serviceDefinitionFactory;
        }

        public virtual async Task<List<StoreCategory>> GetCategoriesAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException("storeParameters");
            }

            const StoreRequestType requestType = StoreRequestType.Categories;
            var responseString = await GetJsonStringAsync(requestType, storeParameters);

            // Any deserialization failure is wrapped together with the raw response so callers can
            // see what the server sent.
            try
            {
                return JsonSerializer.Deserialize<List<StoreCategory>>(responseString);
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException("GetCategories", responseString, ex);
            }
        }

        public virtual async Task<StoreItemsResponse> GetItemsAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException("storeParameters");
            }

            const StoreRequestType requestType = StoreRequestType.Items;
            var responseString = await GetJsonStringAsync(requestType, storeParameters);

            try
            {
                return JsonSerializer.Deserialize<StoreItemsResponse>(responseString);
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException("GetItems", responseString, ex);
            }
        }

        public virtual async Task<StoreItem> GetItemAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException("storeParameters");
            }

            const StoreRequestType requestType = StoreRequestType.Item;
            var responseString = await GetJsonStringAsync(requestType, storeParameters);

            try
            {
                var item = JsonSerializer.Deserialize<StoreItem>(responseString);
                if (item == null)
                {
                    throw new StoreApiException(StoreApiException.StoreApiError.StoreItemNotFound, new string[] { storeParameters.ItemId.ToString() });
                }

                return item;
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException("GetItem", responseString, ex);
            }
        }

        public virtual async Task<StorePackageSearchResponse> SearchPackageAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException("storeParameters");
            }

            // The search requires a package name; it travels as the packageName query parameter.
            if (storeParameters.PackageName == null)
            {
                throw new ArgumentNullException("storeParameters.PackageName");
            }

            const StoreRequestType requestType = StoreRequestType.SearchPackage;
            var responseString = await GetJsonStringAsync(requestType, storeParameters);

            try
            {
                return JsonSerializer.Deserialize<StorePackageSearchResponse>(responseString);
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException(requestType.ToString(), responseString, ex);
            }
        }

        public virtual async Task<AnalyticsResponse> SubmitAnalyticsAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException("storeParameters");
            }

            StoreRequestType requestType;

            // Started takes precedence: when both analytics fields are set, the started endpoint
            // is used, and CreateDisposablePostParameters also serializes only the started
            // payload, so the URI and the body agree.
            if (storeParameters.AnalyticsDownloadStarted != null)
            {
                requestType = StoreRequestType.AnalyticsDownloadStarted;
            }
            else if (storeParameters.AnalyticsDownloadCompleted != null)
            {
                requestType = StoreRequestType.AnalyticsDownloadCompleted;
            }
            else
            {
                throw new ArgumentException("At least one analytics field must be specified on storeParameters");
            }

            var responseString = await GetJsonStringAsync(requestType, storeParameters);

            try
            {
                return JsonSerializer.Deserialize<AnalyticsResponse>(responseString);
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException(requestType.ToString(), responseString, ex);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the executor only on the first explicit Dispose call; later calls and the
        /// finalizer path just keep _disposed true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                RequestExecutor.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// Builds the URI on the calling thread, then runs header assembly and the request on the
        /// thread pool.
        /// </summary>
        private async Task<string> GetJsonStringAsync(StoreRequestType requestType, StoreParameters storeParameters)
        {
            var requestUri = UriProvider.GetStoreUri(requestType, storeParameters, UsePreview);
            return await Task.Run(async () =>
            {
                // Header precedence rises with each step: User-Agent comes first, then the
                // per-request AdditionalHeaders (which can replace User-Agent), then the factory's
                // service headers, which replace any entry with the same name, such as
                // X-NI-API-KEY.
                var headers = new Dictionary<string, string>();
                headers["User-Agent"] = UserAgent;
                foreach (var kvp in storeParameters.AdditionalHeaders)
                {
                    headers[kvp.Key] = kvp.Value;
                }

                foreach (var kvp in ServiceDefinitionFactory.GetServiceNeededHeaders())
                {
                    headers[kvp.Key] = kvp.Value;
                }

                // The body may be null when no body-bearing parameter is set; using disposes it
                // once the request completes.
                using (var postParameters = storeParameters.CreateDisposablePostParameters())
                {
                    return await RequestExecutor.ExecuteJsonRequest(requestUri, storeParameters.GetParameters, postParameters, headers);
                }
            });
        }
    }
}
