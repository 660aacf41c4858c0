/*
 * Names the kinds of store request and defines a disposable executor that sends a request with
 * query text, an optional body and optional headers, returns the response text, and signals proxy
 * authentication demands.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Store
{
    public enum StoreRequestType
    {
        Categories,
        Filters,
        SearchPackage,
        Items,
        Item,
        AnalyticsDownloadStarted,
        AnalyticsDownloadCompleted
    }

    public interface IStoreRequestExecutor : IDisposable
    {
        Task<string> ExecuteJsonRequest(Uri requestUri, string getParameters, HttpContent postParameters, Dictionary<string, string> requestHeaders = null);

        event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired;
    }
}
