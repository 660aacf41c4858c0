/*
 * Drives the store client against a local store service that one fixture starts for the whole test
 * class. The tests cover definition resolution and request headers, registry overrides,
 * categories, paged and filtered item queries, single items, package search, analytics, release
 * feed lookup, error handling and proxy authentication retry. InitAsync builds a client whose
 * definition points straight at the service. Tests then read the server's recorded Requests and
 * Analytics to see what the client sent. SyncProgress and TextExecutor replace parts of the
 * client: SyncProgress reports progress synchronously, and TextExecutor answers every request with
 * fixed text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Win32;
using NationalInstruments.PackageManagement.Deployment;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;
using StoreService;
using Xunit;

namespace Part005.Tests
{
    /// <summary>
    /// xUnit creates one instance for the class, so every test shares one running server and one
    /// request log. Tests in a class run one at a time, so Requests.Last() is the current test's
    /// request. Dispose stops the server after the last test.
    /// </summary>
    public sealed class StoreServiceFixture : IDisposable
    {
        public StoreServiceFixture()
        {
            Server = new StoreServer();
            Server.Start();
        }

        public StoreServer Server { get; }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>The client's jobs against the local store service.</summary>
    public class StoreJobTests : IClassFixture<StoreServiceFixture>
    {
        private const string Agent = "Part005.Tests";
        private readonly StoreServer _server;

        public StoreJobTests(StoreServiceFixture fixture) => _server = fixture.Server;

        /// <summary>
        /// The override factory takes the store base URI directly and skips the locator. key
        /// defaults to the server's API key; any other key makes later requests fail with 401.
        /// </summary>
        private async Task<StoreApi> InitAsync(string key = null)
        {
            // The cast selects the constructor overload whose second parameter is a string.
            var store = new StoreApi(Agent, (string)null);
            await store.InitAsync(new StoreServiceDefinitionOverrideFactory(_server.StoreBaseUri.AbsoluteUri, Agent, key ?? _server.ApiKey), CultureInfo.InvariantCulture);
            return store;
        }

        [Fact]
        public async Task InitAsync_ResolvesDefinitionAndAddsHeadersToEveryRequest()
        {
            var progress = new List<int>();
            // The locator factory resolves the definition through the service's locator URI and
            // reports progress while doing so.
            var locator = new StoreServiceDefinitionFactory(Agent, _server.LocatorUri, _server.ApiKey)
            {
                ProgressReporter = new SyncProgress(p => progress.Add(p.Percentage))
            };
            var store = new StoreApi(Agent, (string)null);
            await store.InitAsync(locator, new CultureInfo("fr"));
            Assert.Equal(_server.StoreBaseUri, store.UriProvider.BaseUri);
            // Resolving through the locator reports 0, 50 and 100 and ends at the store base URI.
            Assert.Equal(new[] { 0, 50, 100 }, progress);

            var parameters = new StoreParameters();
            parameters.AddAdditionalHeader("X-Trace", "t1");
            // A caller-supplied value for the service header is replaced by the definition's key,
            // as the last assertion shows.
            parameters.AddAdditionalHeader(StoreApi.StoreServiceHeader, "overwritten");
            await store.GetCategoriesAsync(parameters);
            var request = _server.Requests.Last();
            // The neutral "fr" culture is sent as fr-FR in the path, after store version 2.
            Assert.Equal("/store/2/fr-FR/categories", request.Url.AbsolutePath);
            Assert.Equal(Agent, request.Headers["User-Agent"]);
            Assert.Equal("t1", request.Headers["X-Trace"]);
            Assert.Equal(_server.ApiKey, request.Headers[StoreApi.StoreServiceHeader]);

            var overridden = await InitAsync();
            Assert.Equal(StoreApi.StoreDefaultServiceId, overridden.StoreServiceId);
            // With the override factory, the service id is the default one and the preview URI
            // equals the base URI.
            Assert.Equal(_server.StoreBaseUri, overridden.UriProvider.PreviewUri);

            var wrongVersion = new StoreApi(Agent, (string)null) { StoreVersion = "9" };
            // Asking for store version 9 through the same locator fails with an invalid service
            // definition.
            var ex = await Assert.ThrowsAsync<StoreApiException>(() => wrongVersion.InitAsync(locator, CultureInfo.InvariantCulture));
            Assert.Equal(StoreApiException.StoreApiError.InvalidServiceDefinition, ex.Error);
        }

        [Fact]
        public async Task RegistryOverrides_PointTheDefaultLocatorAndVersion()
        {
            // CreateSubKey opens or creates the current user's key. The values written here
            // replace the locator URI and the store version the client uses.
            using (var key = Registry.CurrentUser.CreateSubKey(RegistrySource.KeyPath))
            {
                key.SetValue("StoreApiServiceLocatorOverride", _server.LocatorUri.AbsoluteUri);
                key.SetValue("StoreApiServiceVersionOverride", "3");
            }

            try
            {
                // The locator passed here is replaced by the registry override, which is why
                // initialisation later reaches the local service.
                var factory = new CachedServiceDefinitionFactory(new Uri("https://store-locator.invalid/locations"), _server.ApiKey, Agent);
                var store = new StoreApi(Agent, (string)null);
                // A new client already carries the overridden version "3".
                Assert.Equal("3", store.StoreVersion);
                // Version 3 does not resolve and initialisation fails; resetting to the default
                // version lets the next call succeed.
                await Assert.ThrowsAsync<StoreApiException>(() => store.InitAsync(factory, CultureInfo.InvariantCulture));
                store.StoreVersion = StoreApi.StoreDefaultVersion;
                await store.InitAsync(factory, CultureInfo.InvariantCulture);
                Assert.Equal(3, (await store.GetCategoriesAsync(new StoreParameters())).Count);
                // Counting locator requests before and after a second InitAsync shows the cached
                // factory does not ask the locator again.
                var asked = _server.Requests.Count(r => r.Url.AbsolutePath.StartsWith("/locator/"));
                await store.InitAsync(factory, CultureInfo.InvariantCulture);
                Assert.Equal(asked, _server.Requests.Count(r => r.Url.AbsolutePath.StartsWith("/locator/")));
            }
            finally
            {
                // The key is removed in finally so the override cannot leak into later tests or
                // runs.
                Registry.CurrentUser.DeleteSubKeyTree(RegistrySource.KeyPath);
            }

            // With the key gone, a missing value yields the supplied default.
            Assert.Equal("fallback", new RegistrySource().GetRegistryValue("StoreApiServiceIdOverride", "fallback"));
        }

        [Fact]
        public async Task GetCategoriesAsync_ReadsAllCategories()
        {
            var categories = await (await InitAsync()).GetCategoriesAsync(new StoreParameters());
            Assert.Equal(new[] { "software", "toolkits", "drivers" }, categories.Select(c => c.Id));
            // The second category, toolkits, is a child of software.
            Assert.Equal("software", categories[1].ParentId);
            Assert.Equal("1", categories[0].Metadata.Single().Value);
        }

        [Fact]
        public async Task GetItemsAsync_PagesQueriesAndPostsCategories()
        {
            var store = await InitAsync();
            // The empty query matches all three items. With page size 2, page 2 holds only the
            // third item, 103, and has a previous page but no next one.
            var page = await store.GetItemsAsync(new StoreParameters { Query = "", PageSize = 2, PageNumber = 2 });
            Assert.Equal(new[] { 2, 3, 2 }, new[] { page.TotalPages, page.TotalItems, page.PageNumber });
            Assert.Equal(103, page.Results.Single().Id);
            Assert.NotNull(page.PreviousPage);
            Assert.Null(page.NextPage);

            // A query wrapped in asterisks matches exactly one item, 101.
            var byGuid = await store.GetItemsAsync(new StoreParameters { Query = "*0d9e4b52-7c3f-4a61-8e2d-1f6b9c0a4d22*" });
            Assert.Equal(101, byGuid.Results.Single().Id);

            var parameters = new StoreParameters { Query = "driver", SearchParameters = new StoreParameters.StoreSearchParameters() };
            parameters.SearchParameters.Categories.Add("drivers");
            var drivers = await store.GetItemsAsync(parameters);
            // Adding SearchParameters with a category switches the request from GET to POST.
            // Results and the returned category facets are then limited to drivers.
            Assert.Equal("POST", _server.Requests.Last().Method);
            Assert.Equal(102, drivers.Results.Single().Id);
            Assert.Equal("drivers", drivers.Categories.Single().Id);
        }

        [Fact]
        public async Task GetItemAsync_ReadsItemAndRejectsUnknownId()
        {
            var store = await InitAsync();
            var item = await store.GetItemAsync(new StoreParameters { ItemId = 101 });
            Assert.Equal("Signal Toolkit", item.Name);
            // LastUpdated is converted to UTC before comparing, so the check does not depend on
            // the machine's time zone.
            Assert.Equal(new DateTime(2024, 5, 2, 10, 0, 0, DateTimeKind.Utc), item.LastUpdated.ToUniversalTime());
            Assert.Equal("24.1.0", item.DownloadItems[0].Installers[0].Updates[0].UpdateVersion);
            Assert.Equal("toolkits", item.Categories[1].Id);

            // An unknown id makes the service answer with the body "null". The client rejects that
            // as an invalid response that wraps a StoreItemNotFound error.
            var ex = await Assert.ThrowsAsync<InvalidResponseException>(() => store.GetItemAsync(new StoreParameters { ItemId = 999 }));
            Assert.Equal("null", ex.ServerResponse);
            Assert.Equal(StoreApiException.StoreApiError.StoreItemNotFound, ((StoreApiException)ex.InnerException).Error);
        }

        [Fact]
        public async Task SearchPackageAsync_FindsReleasesHoldingThePackage()
        {
            var response = await (await InitAsync()).SearchPackageAsync(new StoreParameters { PackageName = "serial-driver" });
            Assert.Equal(2, response.TotalItems);
            // Search by package name returns the releases holding it. Result 103 is a suite.
            Assert.Equal(new[] { 102, 103 }, response.Results.Select(r => r.Id));
            Assert.True(response.Results[1].IsSuite);
            Assert.Equal("24.0.0.49152-0+f0", response.Results[0].MatchedPackages.Single().Version);
            // Each result lists the matched package versions and its feeds; feed paths are
            // relative strings as stored by the service.
            Assert.Equal("feeds/serial-driver/2024Q1", response.Results[0].Feeds.Single().Path);
        }

        [Fact]
        public async Task SubmitAnalyticsAsync_PostsDownloadStartedAndCompleted()
        {
            var store = await InitAsync();
            var started = await store.SubmitAnalyticsAsync(new StoreParameters { AnalyticsDownloadStarted = new AnalyticsDownloadStarted { Name = "a-started", Version = "1.0" } });
            var when = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            var completed = await store.SubmitAnalyticsAsync(new StoreParameters
            {
                AnalyticsDownloadCompleted = new AnalyticsDownloadCompleted
                {
                    Name = "a-completed", Version = "1.0", Status = AnalyticsDownloadCompletedStatus.Aborted,
                    DownloadedPackages = new List<AnalyticsDownloadedPackage> { new AnalyticsDownloadedPackage { Name = "p", Bytes = 12, Start = when, Complete = when } }
                }
            });
            Assert.Contains("started recorded for a-started", started.Message);
            Assert.Contains("completed recorded for a-completed", completed.Message);
            // The server keeps each analytics body as parsed JSON. The status enum is sent as
            // upper-case text, bytes as a string and times in round-trip UTC form.
            var recorded = _server.Analytics.Single(a => (string)a["name"] == "a-completed");
            Assert.Equal("ABORTED", recorded["status"]);
            var package = (Dictionary<string, object>)((object[])recorded["downloadedPackages"])[0];
            Assert.Equal("12", package["bytes"]);
            Assert.Equal("2024-01-02T03:04:05.0000000Z", package["start"]);
            // Parameters carrying neither analytics event are rejected with ArgumentException.
            await Assert.ThrowsAsync<ArgumentException>(() => store.SubmitAnalyticsAsync(new StoreParameters()));
        }

        [Fact]
        public async Task GetStoreFeedsAsync_ReturnsFeedsOfTheExactRelease()
        {
            var calls = 0;
            // The counter shows StoreHelper initialises its client once and reuses it across both
            // lookups.
            IFeedFinderStrategy finder = new StoreHelper(() => { calls++; return InitAsync(); });
            var feeds = await finder.GetStoreFeedsAsync(new StorePackage { Name = "signal-toolkit", Version = "23.3.0.49152-0+f0" });
            Assert.Equal("feeds/signal-toolkit/2023", feeds.Single().Path);
            // A version with no matching release returns an empty list rather than throwing.
            Assert.Empty(await finder.GetStoreFeedsAsync(new StorePackage { Name = "signal-toolkit", Version = "1.0" }));
            Assert.Equal(1, calls);
        }

        [Fact]
        public async Task Requests_FailBeforeInit_OnErrorStatus_OnNetwork_AndOnInvalidResponse()
        {
            // A request before InitAsync throws InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => new StoreApi(Agent, (string)null).GetItemsAsync(new StoreParameters()));
            // SearchPackageAsync without a PackageName throws ArgumentNullException.
            await Assert.ThrowsAsync<ArgumentNullException>(async () => await (await InitAsync()).SearchPackageAsync(new StoreParameters()));

            // A wrong key is answered with 401. The exception exposes the status, the headers sent
            // and the request URI.
            var failed = await Assert.ThrowsAsync<RequestFailedException>(async () => await (await InitAsync("wrong-key")).GetCategoriesAsync(new StoreParameters()));
            Assert.Equal("401", failed.HttpStatusCode);
            Assert.Equal("wrong-key", failed.Headers[StoreApi.StoreServiceHeader]);
            Assert.EndsWith("/2/en-US/categories", failed.Uri.AbsoluteUri);

            var unreachable = new StoreServiceDefinitionFactory(Agent, new Uri("http://127.0.0.1:1/locator"), "k");
            // A locator that cannot be reached surfaces as NetworkException during InitAsync.
            await Assert.ThrowsAsync<NetworkException>(() => new StoreApi(Agent, (string)null).InitAsync(unreachable, CultureInfo.InvariantCulture));

            // TextExecutor returns the same HTML for every request. InitAsync through the override
            // factory still succeeds, but parsing the categories fails, keeping the raw text and
            // naming the request in the message.
            var text = new StoreApi(new TextExecutor("<html>busy</html>"), Agent);
            await text.InitAsync(new StoreServiceDefinitionOverrideFactory("http://127.0.0.1:1/", Agent, "k"), CultureInfo.InvariantCulture);
            var invalid = await Assert.ThrowsAsync<InvalidResponseException>(() => text.GetCategoriesAsync(new StoreParameters()));
            Assert.Equal("<html>busy</html>", invalid.ServerResponse);
            Assert.Equal("Couldn't parse response from server for request 'GetCategories'.", invalid.Message);
        }

        [Fact]
        public async Task ProxyAuthenticationRequired_IsRaisedAndRetriedWhenHandled()
        {
            var listener = new HttpListener();
            // Binding a TcpListener to port 0 yields a free port; it is released at once so
            // HttpListener can take it.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var uri = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            listener.Prefixes.Add(uri);
            listener.Start();
            var statuses = new Queue<int>(new[] { 407, 200, 407 });
            // The server answers three requests with 407, 200 and 407 in turn, then stops.
            var serve = Task.Run(async () =>
            {
                while (statuses.Count > 0)
                {
                    var context = await listener.GetContextAsync();
                    context.Response.StatusCode = statuses.Dequeue();
                    context.Response.Close();
                }
            });

            using (var executor = new HttpStoreRequestExecutor(null))
            using (var store = new StoreApi(executor, Agent))
            {
                var raised = new List<ProxyAuthenticationRequiredEventArgs>();
                // Only the first event is marked handled.
                store.ProxyAuthenticationRequired += (s, e) => { raised.Add(e); e.Handled = raised.Count == 1; };
                // The first 407 raises the event, which is handled, so the request is retried and
                // gets 200 with an empty body. The second 407 is left unhandled and ends in
                // RequestFailedException, for two events in all.
                Assert.Equal(string.Empty, await executor.ExecuteJsonRequest(new Uri(uri), "?a=1", new StringContent("{}")));
                var failed = await Assert.ThrowsAsync<RequestFailedException>(() => executor.ExecuteJsonRequest(new Uri(uri), "", null));
                Assert.Equal("407", failed.HttpStatusCode);
                Assert.Equal(2, raised.Count);
            }

            // Awaiting serve confirms that all three queued responses were used.
            await serve;
            listener.Close();
        }

        /// <summary>
        /// Calls the callback on the reporting thread, so results are visible as soon as Report
        /// returns.
        /// </summary>
        private sealed class SyncProgress : IProgress<GetServiceDefinitionProgress>
        {
            private readonly Action<GetServiceDefinitionProgress> _report;
            public SyncProgress(Action<GetServiceDefinitionProgress> report) => _report = report;
            public void Report(GetServiceDefinitionProgress value) => _report(value);
        }

        /// <summary>
        /// Serves fixed text for every request. The proxy event has empty accessors because this
        /// executor never raises it.
        /// </summary>
        private sealed class TextExecutor : IStoreRequestExecutor
        {
            private readonly string _text;
            public TextExecutor(string text) => _text = text;
            public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired { add { } remove { } }
            public Task<string> ExecuteJsonRequest(Uri requestUri, string getParameters, HttpContent postParameters, Dictionary<string, string> requestHeaders = null) => Task.FromResult(_text);
            public void Dispose() { }
        }
    }
}
