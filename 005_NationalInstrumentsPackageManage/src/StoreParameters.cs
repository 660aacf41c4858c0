/*
 * Collects what one store request needs: query-string values kept in a NameValueCollection, an
 * item id used only in the URI path, extra headers, and at most one JSON body source. StoreApi
 * reads GetParameters, AdditionalHeaders and CreateDisposablePostParameters when sending, and
 * StoreUriProvider reads ItemId.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Text;
using NationalInstruments.PackageManagement.Store.Models;
using System;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store
{
    public class StoreParameters
    {
        [DataContract]
        public class StoreSearchFilter
        {
            [DataMember(Name = "id")]
            public string Id { get; set; }
            [DataMember(Name = "values")]
            public List<StoreSearchFilterValue> Values { get; set; }

            public StoreSearchFilter()
            {
                Values = new List<StoreSearchFilterValue>();
            }
        }

        [DataContract]
        public class StoreSearchFilterValue
        {
            [DataMember(Name = "value")]
            public string Value { get; set; }
        }

        [DataContract]
        public class StoreSearchParameters
        {
            [DataMember(Name = "categories")]
            public List<string> Categories { get; set; }

            public StoreSearchParameters()
            {
                Categories = new List<string>();
            }
        }

        /// <summary>
        /// Backing store for the query string; typed properties such as PackageName and PageSize
        /// read and write their entries here.
        /// </summary>
        private NameValueCollection _getParameters = new NameValueCollection();
        private string _itemId;

        public StoreSearchParameters SearchParameters { get; set; }
        public AnalyticsDownloadStarted AnalyticsDownloadStarted { get; set; }
        public AnalyticsDownloadCompleted AnalyticsDownloadCompleted { get; set; }

        public string GetParameters
        {
            get
            {
                if (_getParameters.Count == 0)
                {
                    return string.Empty;
                }

                // A key may hold several values, and each value becomes its own escaped pair; for
                // packageName "a b" and pagesize 20 the result is
                // "?packageName=a%20b&pagesize=20".
                var kvps = _getParameters.AllKeys.SelectMany(key => _getParameters.GetValues(key), (key, value) => String.Format("{0}={1}", Uri.EscapeDataString(key), Uri.EscapeDataString(value))).ToArray();
                return "?"+ string.Join("&", kvps);
            }
        }

        public string PackageName
        {
            get { return _getParameters.Get("packageName"); }
            // Setters add rather than replace, so assigning twice yields two packageName pairs in
            // the query string and Get returns both comma-joined; call RemoveGetParameter first to
            // replace a value.
            set { _getParameters.Add("packageName", value); }
        }

        public string Query
        {
            get { return _getParameters.Get("query"); }
            set { _getParameters.Add("query", value); }
        }

        public int PageSize
        {
            get
            {
                var pageSize = 0;
                // A missing or non-numeric value leaves the result at 0, so an unset page size
                // reads as 0.
                int.TryParse(_getParameters.Get("pagesize"), out pageSize);
                return pageSize;
            }
            set { _getParameters.Add("pagesize", value.ToString()); }
        }

        public int PageNumber
        {
            get
            {
                var pageNumber = 0;
                int.TryParse(_getParameters.Get("pagenumber"), out pageNumber);
                return pageNumber;
            }
            set { _getParameters.Add("pagenumber", value.ToString()); }
        }

        /// <summary>
        /// Kept outside the query string; StoreUriProvider appends it as the last path segment for
        /// Item requests, and an unset id reads as 0.
        /// </summary>
        public int ItemId
        {
            get
            {
                var itemId = 0;
                int.TryParse(_itemId, out itemId);
                return itemId;
            }
            set { _itemId = value.ToString(); }
        }

        public Dictionary<string, string> AdditionalHeaders { get; private set; }

        public StoreParameters()
        {
            AdditionalHeaders = new Dictionary<string, string>();
        }

        public void AddGetParameter(string name, string value)
        {
            _getParameters.Add(name, value);
        }

        public void RemoveGetParameter(string name)
        {
            // Removes every value stored under the name.
            _getParameters.Remove(name);
        }

        /// <summary>
        /// Overwrites an existing header with the same name.
        /// </summary>
        public void AddAdditionalHeader(string name, string value)
        {
            AdditionalHeaders[name] = value;
        }

        /// <summary>
        /// Picks one JSON body in the order SearchParameters, then AnalyticsDownloadStarted, then
        /// AnalyticsDownloadCompleted. Returns null when none is set or serialization yields an
        /// empty string, and the caller owns and disposes the returned content.
        /// </summary>
        public HttpContent CreateDisposablePostParameters()
        {
            string parametersString = null;
            if (SearchParameters != null)
            {
                parametersString = JsonSerializer.Serialize<StoreSearchParameters>(SearchParameters);
            }
            else if (AnalyticsDownloadStarted != null)
            {
                parametersString = JsonSerializer.Serialize(AnalyticsDownloadStarted);
            }
            else if (AnalyticsDownloadCompleted != null)
            {
                parametersString = JsonSerializer.Serialize(AnalyticsDownloadCompleted);
            }

            if (string.IsNullOrEmpty(parametersString))
            {
                return null;
            }

            return new StringContent(parametersString, Encoding.UTF8, "application/json");
        }
    }
}
