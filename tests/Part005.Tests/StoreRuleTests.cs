/*
 * These tests check the store rules through their public results. They cover how a request type,
 * preview flag and culture become a URI, and how parameters become a query string or a JSON body.
 * They also check that the code and default tables only use strings they declare, that model dates
 * survive a non-Gregorian current culture, and how each exception formats its message. The tests
 * share only the read-only Definition. The date test changes the process-wide current culture, so
 * it restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;
using Xunit;

namespace Part005.Tests
{
    /// <summary>The rules the jobs rest on: URIs, parameters, tables, error messages.</summary>
    public class StoreRuleTests
    {
        /// <summary>
        /// Per the expected URIs, non-preview requests start from Base and preview requests from
        /// BaseInternal, with Version as the first path segment and the locale as the second.
        /// </summary>
        private static readonly ServiceDefinition Definition = new ServiceDefinition { Base = "http://h/s/", BaseInternal = "http://h/p/", Version = "2" };

        [Theory]
        [InlineData(StoreRequestType.Categories, false, "http://h/s/2/fr-FR/categories")]
        [InlineData(StoreRequestType.Items, false, "http://h/s/2/fr-FR/items")]
        [InlineData(StoreRequestType.Item, true, "http://h/p/2/fr-FR/items/42")]
        [InlineData(StoreRequestType.SearchPackage, false, "http://h/s/2/fr-FR/items/related")]
        [InlineData(StoreRequestType.AnalyticsDownloadStarted, false, "http://h/s/2/fr-FR/analytics/download/started")]
        [InlineData(StoreRequestType.AnalyticsDownloadCompleted, true, "http://h/p/2/fr-FR/analytics/download/completed")]
        public void StoreUriProvider_BuildsEachRequestUri(StoreRequestType type, bool preview, string expected)
        {
            // The neutral culture "fr" appears as "fr-FR" in every path, and ItemId 42 only shows
            // up in the Item URI.
            var provider = new StoreUriProvider(new CultureInfo("fr"), Definition);
            Assert.Equal(expected, provider.GetStoreUri(type, new StoreParameters { ItemId = 42 }, preview).AbsoluteUri);
        }

        [Fact]
        public void StoreUriProvider_MapsLocalesAndRejectsFilters()
        {
            // The invariant culture reads back as "en-US". Setting "zh" also reads back as
            // "en-US", while "de" expands to "de-DE".
            var provider = new StoreUriProvider(CultureInfo.InvariantCulture, Definition);
            Assert.Equal("en-US", provider.Locale);
            provider.Locale = "zh";
            Assert.Equal("en-US", provider.Locale);
            provider.Locale = "de";
            Assert.Equal("de-DE", provider.Locale);
            // Filters has no URI mapping here, so GetStoreUri throws a StoreApiException whose
            // message quotes the enum name.
            var ex = Assert.Throws<StoreApiException>(() => provider.GetStoreUri(StoreRequestType.Filters, new StoreParameters(), false));
            Assert.Equal("Invalid request type 'Filters'.", ex.Message);
        }

        [Fact]
        public void StoreParameters_BuildQueryStringAndChooseOneBody()
        {
            var parameters = new StoreParameters();
            // With nothing set, the query string is empty rather than a lone "?", and there is no
            // post body (null).
            Assert.Equal(string.Empty, parameters.GetParameters);
            Assert.Null(parameters.CreateDisposablePostParameters());
            parameters.Query = "a b&c";
            parameters.PageSize = 10;
            parameters.AddGetParameter("tag", "x");
            parameters.AddGetParameter("tag", "y");
            // Spaces become %20 and the ampersand becomes %26. Named properties come first (query,
            // then pagesize), then added pairs in insertion order, and duplicate keys are kept.
            Assert.Equal("?query=a%20b%26c&pagesize=10&tag=x&tag=y", parameters.GetParameters);
            // Removing "tag" drops both values. A raw "pagenumber" of "two" leaves PageNumber at 0
            // and PageSize at 10.
            parameters.RemoveGetParameter("tag");
            parameters.AddGetParameter("pagenumber", "two");
            Assert.Equal(0, parameters.PageNumber);
            Assert.Equal(10, parameters.PageSize);

            parameters.AnalyticsDownloadCompleted = new AnalyticsDownloadCompleted { Name = "c" };
            parameters.AnalyticsDownloadStarted = new AnalyticsDownloadStarted { Name = "s" };
            // With both analytics objects set, the body carries the started one ("s"), and
            // property names are written in lower camel case.
            Assert.Contains("\"name\":\"s\"", parameters.CreateDisposablePostParameters().ReadAsStringAsync().Result);
            parameters.SearchParameters = new StoreParameters.StoreSearchParameters { Categories = { "k" } };
            // Once SearchParameters is set, it wins over both analytics objects: the body holds
            // only its categories, sent as application/json.
            var body = parameters.CreateDisposablePostParameters();
            Assert.Equal("{\"categories\":[\"k\"]}", body.ReadAsStringAsync().Result);
            Assert.Equal("application/json", body.Headers.ContentType.MediaType);
        }

        [Fact]
        public void SupportedTables_MapCodesAndDefaultsIntoTheirStrings()
        {
            var tables = new[]
            {
                (SupportedOs.Strings, SupportedOs.CodesToStrings.Values.Concat(SupportedOs.Default.Values.SelectMany(v => v))),
                (SupportedEditions.Strings, SupportedEditions.CodesToStrings.Values.Concat(SupportedEditions.Default)),
                (SupportedSoftwareBitness.Strings, SupportedSoftwareBitness.CodesToStrings.Values.Concat(SupportedSoftwareBitness.ArchitectureDefault.Values.SelectMany(v => v))),
                (SupportedSoftwareLanguages.Strings, SupportedSoftwareLanguages.CodesToStrings.Values.Concat(SupportedSoftwareLanguages.Default).Concat(SupportedSoftwareLanguages.AlternateDefault.Values.SelectMany(v => v))),
                (LocalizationSupportedSoftwareLanguages.Strings, LocalizationSupportedSoftwareLanguages.CodesToStrings.Values.Concat(LocalizationSupportedSoftwareLanguages.Default))
            };
            foreach (var (strings, used) in tables)
            {
                // Except yields every used string missing from the table's Strings, so an empty
                // result means all codes and defaults name declared strings.
                Assert.Empty(used.Except(strings));
            }

            // The "windows_all" default expands to the whole Strings list, in the same order.
            Assert.Equal(SupportedOs.Strings, SupportedOs.Default["windows_all"]);
            Assert.Equal("windows_10_64bit", SupportedOs.CodesToStrings["23075"]);
            Assert.Equal("64bit", SupportedSoftwareBitness.CodesToStrings["1"]);
        }

        [Fact]
        public void ModelDates_ReadBackWhatWasSet_InACultureWithAnotherCalendar()
        {
            var culture = CultureInfo.CurrentCulture;
            // th-TH uses the Thai Buddhist calendar, where 2024 is year 2567. Any setter or getter
            // that formats or parses with the current culture would therefore shift the year.
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            try
            {
                var time = new DateTime(2024, 5, 2, 10, 0, 0, DateTimeKind.Utc);
                // ToUniversalTime makes the comparison hold whether the getter returns a UTC or a
                // local DateTime.
                Assert.Equal(time, new StoreItem { LastUpdated = time }.LastUpdated.ToUniversalTime());
                Assert.Equal(time, new StoreItemDownload { LastUpdated = time }.LastUpdated.ToUniversalTime());
                Assert.Equal(time, new StoreItemSuiteContent { UpdateDate = time }.UpdateDate.ToUniversalTime());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Exceptions_FormatTheirMessages()
        {
            var uri = new Uri("http://h/x");
            var headers = new Dictionary<string, string> { { "k", "v" } };
            // The status code is quoted in the message, and the URI, query and headers do not
            // appear in it.
            Assert.Equal("Request failed with status code: '404'.", new RequestFailedException("404", uri, "?q", null, headers).Message);
            Assert.Equal("Service Definition with serviceId 'svc' not found in response.", new StoreApiException(StoreApiException.StoreApiError.InvalidServiceDefinition, new[] { "svc" }).Message);
            Assert.Equal("Store Item '7' not found..", new StoreApiException(StoreApiException.StoreApiError.StoreItemNotFound, new[] { "7" }).Message);
            Assert.Equal("Invalid request sent to the Feed Locator API: {0}", new InvalidRequestException(uri, "", null, headers).Message);
            var network = new NetworkException(uri, "?q", null, headers, new TimeoutException());
            Assert.Equal("Couldn't communicate to the Feed Locator API.", network.Message);
            // A NetworkException carries the NetworkCommunicationFailed code and no format
            // arguments, whatever inner exception it wraps.
            Assert.Equal(StoreApiException.StoreApiError.NetworkCommunicationFailed, network.Error);
            Assert.Empty(network.Args);
            Assert.Equal("custom", new StoreApiException(StoreApiException.StoreApiError.RequestFailed, "custom").Message);
            // An error value cast from 1 is rejected with ArgumentException. RequestFailed with no
            // arguments throws FormatException, because its message template expects the status
            // code.
            Assert.Throws<ArgumentException>(() => new StoreApiException((StoreApiException.StoreApiError)1));
            Assert.Throws<FormatException>(() => new StoreApiException(StoreApiException.StoreApiError.RequestFailed, new string[0]));
        }
    }
}
