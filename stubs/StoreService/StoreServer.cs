// Stand-in for the store web service: an HttpListener on 127.0.0.1 answering the service locator and the store requests from a JSON data file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace StoreService
{
    /// <summary>
    /// Serves GET {root}locator/{key}.json and, under each service base of the data file,
    /// {version}/{locale}/categories, items (GET, or POST with {"categories":[...]}), items/{id},
    /// items/related?packageName=, and POST analytics/download/started|completed.
    /// Store requests need a known key in the X-NI-API-KEY header.
    /// </summary>
    public sealed class StoreServer : IDisposable
    {
        public const string ApiKeyHeader = "X-NI-API-KEY";

        private readonly HttpListener _listener = new HttpListener();
        private readonly JavaScriptSerializer _json = new JavaScriptSerializer();
        private readonly Dictionary<string, object> _data;
        private readonly List<RecordedRequest> _requests = new List<RecordedRequest>();
        private readonly List<Dictionary<string, object>> _analytics = new List<Dictionary<string, object>>();

        public StoreServer(string dataFile = null, int port = 0)
        {
            _data = (Dictionary<string, object>)_json.DeserializeObject(File.ReadAllText(dataFile ?? DefaultDataFile));
            Port = port;
        }

        public static string DefaultDataFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store-data.json"); }
        }

        public int Port { get; private set; }
        public Uri RootUri { get { return new Uri(string.Format("http://127.0.0.1:{0}/", Port)); } }
        public Uri LocatorUri { get { return new Uri(RootUri, "locator"); } }
        public Uri StoreBaseUri { get { return new Uri(RootUri, (string)Services.First()["base"]); } }
        public string ApiKey { get { return (string)List(_data, "apiKeys").First(); } }

        /// <summary>Every request received, in order.</summary>
        public List<RecordedRequest> Requests { get { lock (_requests) { return _requests.ToList(); } } }

        /// <summary>Every analytics event accepted, with "event" set to started or completed.</summary>
        public List<Dictionary<string, object>> Analytics { get { lock (_analytics) { return _analytics.ToList(); } } }

        private IEnumerable<Dictionary<string, object>> Services { get { return List(_data, "services").Cast<Dictionary<string, object>>(); } }

        public void Start()
        {
            if (Port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            _listener.Prefixes.Add(RootUri.AbsoluteUri);
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await _listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    var _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var recorded = new RecordedRequest
            {
                Method = request.HttpMethod,
                Url = request.Url,
                Headers = request.Headers.AllKeys.ToDictionary(k => k, k => request.Headers[k], StringComparer.OrdinalIgnoreCase),
                Body = body
            };
            lock (_requests)
            {
                _requests.Add(recorded);
            }

            int status;
            object answer;
            try
            {
                status = Answer(recorded, out answer);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidCastException || ex is FormatException || ex is InvalidOperationException)
            {
                status = 400;
                answer = Message(400, ex.Message);
            }
            catch (Exception ex)
            {
                status = 500;
                answer = Message(500, ex.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(_json.Serialize(answer));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private int Answer(RecordedRequest request, out object answer)
        {
            var segments = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            var query = ParseQuery(request.Url.Query);
            var keys = List(_data, "apiKeys").Cast<string>().ToList();
            answer = Message(404, "Not found: " + request.Url.AbsolutePath);

            if (segments.Length == 2 && segments[0] == "locator" && segments[1].EndsWith(".json"))
            {
                if (!keys.Contains(segments[1].Substring(0, segments[1].Length - 5)))
                {
                    return 404;
                }

                answer = new Dictionary<string, object>
                {
                    { "Service", Services.Select(s => new Dictionary<string, object>(s)
                        {
                            ["base"] = new Uri(RootUri, (string)s["base"]).AbsoluteUri,
                            ["baseInternal"] = new Uri(RootUri, (string)s["baseInternal"]).AbsoluteUri
                        }).ToList() }
                };
                return 200;
            }

            // {base}/{version}/{locale}/{resource...}; the internal (preview) base also shows hidden items.
            var service = segments.Length >= 4
                ? Services.FirstOrDefault(s => ((string)s["base"]).Trim('/') == segments[0] && (string)s["version"] == segments[1])
                : null;
            var preview = service == null && segments.Length >= 4 && Services.Any(s => ((string)s["baseInternal"]).Trim('/') == segments[0] && (string)s["version"] == segments[1]);
            if (service == null && !preview)
            {
                return 404;
            }

            string key;
            if (!request.Headers.TryGetValue(ApiKeyHeader, out key) || !keys.Contains(key))
            {
                answer = Message(401, "Missing or unknown API key.");
                return 401;
            }

            var resource = string.Join("/", segments.Skip(3));
            var items = List(_data, "items").Cast<Dictionary<string, object>>().Where(i => preview || true.Equals(Get(i, "isVisible"))).ToList();
            int itemId;
            if (request.Method == "GET" && resource == "categories")
            {
                answer = List(_data, "categories");
            }
            else if (resource == "items")
            {
                answer = SearchItems(items, request, query);
            }
            else if (request.Method == "GET" && resource == "items/related")
            {
                answer = SearchPackage(items, query["packageName"] ?? throw new ArgumentException("packageName is required."));
            }
            else if (request.Method == "GET" && segments.Length == 5 && segments[3] == "items" && int.TryParse(segments[4], out itemId))
            {
                // An unknown id is answered with JSON null.
                answer = items.FirstOrDefault(i => Convert.ToInt32(Get(i, "id")) == itemId);
            }
            else if (request.Method == "POST" && (resource == "analytics/download/started" || resource == "analytics/download/completed"))
            {
                answer = RecordAnalytics(segments[5], request.Body);
            }
            else
            {
                return 404;
            }

            return 200;
        }

        /// <summary>
        /// Items whose categories include one of the posted ones (if any) and whose text contains
        /// the query ('*' is a wildcard at either end), one page of them.
        /// </summary>
        private object SearchItems(List<Dictionary<string, object>> items, RecordedRequest request, Dictionary<string, string> query)
        {
            var categories = new List<string>();
            if (request.Method == "POST")
            {
                var search = (Dictionary<string, object>)_json.DeserializeObject(request.Body);
                categories = List(search, "categories").Cast<string>().ToList();
            }

            var text = (query["query"] ?? string.Empty).Trim('*');
            var pageSize = query["pagesize"] != null ? int.Parse(query["pagesize"]) : 10;
            var pageNumber = query["pagenumber"] != null ? int.Parse(query["pagenumber"]) : 1;
            if (pageSize < 1 || pageNumber < 1)
            {
                throw new ArgumentException("pagesize and pagenumber start at 1.");
            }

            var matches = items
                .Where(i => categories.Count == 0 || List(i, "categories").Cast<Dictionary<string, object>>().Any(c => categories.Contains(Get(c, "id") as string)))
                .Where(i => Strings(i).Any(s => s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                .ToList();
            var page = matches.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
            var totalPages = (matches.Count + pageSize - 1) / pageSize;
            var pageIds = page.SelectMany(i => List(i, "categories").Cast<Dictionary<string, object>>().Select(c => Get(c, "id") as string)).ToList();
            Func<int, string> pageUrl = n =>
            {
                query["pagenumber"] = n.ToString();
                return request.Url.GetLeftPart(UriPartial.Path) + "?" + string.Join("&", query.Where(kv => kv.Value != null).Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value)));
            };

            return new Dictionary<string, object>
            {
                { "pageNumber", pageNumber },
                { "pageSize", pageSize },
                { "totalPages", totalPages },
                { "totalItems", matches.Count },
                { "url", request.Url.AbsoluteUri },
                { "nextPage", pageNumber < totalPages ? pageUrl(pageNumber + 1) : null },
                { "previousPage", pageNumber > 1 ? pageUrl(pageNumber - 1) : null },
                { "results", page },
                { "categories", List(_data, "categories").Cast<Dictionary<string, object>>().Where(c => pageIds.Contains(Get(c, "id") as string)).ToList() }
            };
        }

        /// <summary>
        /// The major releases (download items) holding a package of that name. A release's product
        /// package is the first update of its installers (a suite's: its first feed's package);
        /// its feeds are all its installers'.
        /// </summary>
        private object SearchPackage(List<Dictionary<string, object>> items, string packageName)
        {
            var results = new List<object>();
            foreach (var item in items)
            {
                foreach (Dictionary<string, object> release in List(item, "downloadItems"))
                {
                    var installers = List(release, "installers").Cast<Dictionary<string, object>>().ToList();
                    var packages = installers
                        .SelectMany(i => List(i, "updates").Concat(List(i, "suiteContents")))
                        .Cast<Dictionary<string, object>>()
                        .Select(p => new Dictionary<string, object> { { "name", Get(p, "packageName") }, { "version", Get(p, "packageVersion") } })
                        .ToList();
                    var matched = packages.Where(p => string.Equals((string)p["name"], packageName, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (matched.Count == 0)
                    {
                        continue;
                    }

                    var product = installers.SelectMany(i => List(i, "updates")).Cast<Dictionary<string, object>>().FirstOrDefault();
                    var feeds = installers.SelectMany(i => List(i, "repositories")).ToList();
                    results.Add(new Dictionary<string, object>
                    {
                        { "id", Get(item, "id") },
                        { "name", Get(item, "name") },
                        { "itemLastUpdated", Get(release, "lastUpdated") },
                        { "isSuite", Get(item, "isSuite") },
                        { "majorVersion", Get(release, "downloadItemVersion") },
                        { "vppPackageName", product != null ? Get(product, "packageName") : feeds.Cast<Dictionary<string, object>>().Select(f => Get(f, "packageName")).FirstOrDefault() },
                        { "vppPackageVersion", product != null ? Get(product, "packageVersion") : null },
                        { "matchedPackages", matched },
                        { "repositories", feeds }
                    });
                }
            }

            return new Dictionary<string, object> { { "totalItems", results.Count }, { "results", results } };
        }

        private object RecordAnalytics(string eventName, string body)
        {
            var analytics = (Dictionary<string, object>)_json.DeserializeObject(body);
            if (analytics == null || string.IsNullOrEmpty(Get(analytics, "name") as string) || string.IsNullOrEmpty(Get(analytics, "version") as string)
                || (eventName == "completed" && !new[] { "SUCCEEDED", "FAILED", "ABORTED" }.Contains(Get(analytics, "status"))))
            {
                throw new ArgumentException("An analytics event needs a name, a version and, when completed, a status.");
            }

            analytics["event"] = eventName;
            int count;
            lock (_analytics)
            {
                _analytics.Add(analytics);
                count = _analytics.Count;
            }

            return Message(0, string.Format("Download {0} recorded for {1} {2} (event {3}).", eventName, analytics["name"], analytics["version"], count));
        }

        private static Dictionary<string, object> Message(int code, string message)
        {
            return new Dictionary<string, object> { { "code", code }, { "message", message } };
        }

        private static object Get(Dictionary<string, object> parent, string name)
        {
            object value;
            return parent.TryGetValue(name, out value) ? value : null;
        }

        private static IEnumerable<object> List(Dictionary<string, object> parent, string name)
        {
            object value;
            return parent.TryGetValue(name, out value) && value is IEnumerable list && !(value is string) ? list.Cast<object>() : Enumerable.Empty<object>();
        }

        private static IEnumerable<string> Strings(object value)
        {
            if (value is string text)
            {
                return new[] { text };
            }

            if (value is Dictionary<string, object> map)
            {
                return map.Values.SelectMany(Strings);
            }

            return value is IEnumerable list ? list.Cast<object>().SelectMany(Strings) : Enumerable.Empty<string>();
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "query", null }, { "pagesize", null }, { "pagenumber", null }, { "packageName", null } };
            foreach (var pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                result[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : string.Empty;
            }

            return result;
        }
    }

    public class RecordedRequest
    {
        public string Method { get; set; }
        public Uri Url { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public string Body { get; set; }
    }
}
