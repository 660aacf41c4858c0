/*
 * A command-line client for a store service: Main checks for at least three arguments, and
 * RunAsync builds a service definition factory from the first two and initializes the store API
 * with it. It then runs the single query named by the third argument and prints the result. Every
 * query shares one StoreParameters object, filled in only with the fields that query needs. Only
 * StoreApiException is caught, giving exit code 1; other exceptions, such as a non-numeric page or
 * id, propagate out of Main.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;

namespace Part005Example
{
    /// <summary>
    /// Queries a store service. The first argument is the store base URI (ending in '/') or the
    /// service locator URI (no trailing '/'); the key is the API (locator) key.
    /// </summary>
    public static class Program
    {
        private const string Usage = "Usage: Part005Example.exe <storeBaseUri/ | locatorUri> <key> categories | items <query> [page] [category...] | item <id> | search <package> | feeds <package> <version> | download <package> <version>";

        public static int Main(string[] args)
        {
            // The URI, key and command are the minimum. The page and categories of items are
            // optional; the arguments of the other commands are not checked here.
            if (args.Length < 3)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            try
            {
                RunAsync(args).GetAwaiter().GetResult();
                return 0;
            }
            catch (StoreApiException ex)
            {
                // Prints the error kind and message, then the inner exception's message in
                // parentheses when there is one.
                Console.Error.WriteLine("{0}: {1}{2}", ex.Error, ex.Message, ex.InnerException != null ? " (" + ex.InnerException.Message + ")" : string.Empty);
                return 1;
            }
        }

        private static async Task RunAsync(string[] args)
        {
            const string userAgent = "Part005Example/1.0";
            // A trailing '/' marks a store base URI used directly with the override factory;
            // without it the argument is a locator URI from which the factory finds the service.
            IServiceDefinitionFactory factory = args[0].EndsWith("/")
                ? (IServiceDefinitionFactory)new StoreServiceDefinitionOverrideFactory(args[0], userAgent, args[1])
                : new StoreServiceDefinitionFactory(userAgent, new Uri(args[0]), args[1]);
            using (var store = new StoreApi(userAgent, (string)null))
            {
                // Initialization runs before the service id, version and URI provider are printed
                // and before any query.
                await store.InitAsync(factory, CultureInfo.CurrentCulture);
                Console.WriteLine("Service {0} v{1} at {2} ({3})", store.StoreServiceId, store.StoreVersion, store.UriProvider.BaseUri, store.UriProvider.Locale);
                var parameters = new StoreParameters();
                switch (args[2])
                {
                    case "categories":
                        foreach (var category in await store.GetCategoriesAsync(parameters))
                        {
                            Console.WriteLine("{0,-10} {1,-10} {2} - {3}", category.Id, category.ParentId, category.Name, category.Description);
                        }

                        break;
                    case "items":
                        parameters.Query = args.Length > 3 ? args[3] : string.Empty;
                        // Pages hold two items. For example "items sensor 3" asks for page 3, that
                        // is the fifth and sixth matches, since the default page 1 is the first.
                        parameters.PageSize = 2;
                        parameters.PageNumber = args.Length > 4 ? int.Parse(args[4]) : 1;
                        if (args.Length > 5)
                        {
                            // Every argument from the sixth on is a category filter: "items x 1 a
                            // b" filters by categories a and b.
                            parameters.SearchParameters = new StoreParameters.StoreSearchParameters { Categories = args.Skip(5).ToList() };
                        }

                        var items = await store.GetItemsAsync(parameters);
                        Console.WriteLine("Page {0}/{1}, {2} item(s)", items.PageNumber, items.TotalPages, items.TotalItems);
                        items.Results.ForEach(WriteItem);
                        break;
                    case "item":
                        // int.Parse throws FormatException on a non-numeric id, and that is not
                        // caught in Main.
                        parameters.ItemId = int.Parse(args[3]);
                        WriteItem(await store.GetItemAsync(parameters));
                        break;
                    case "search":
                        parameters.PackageName = args[3];
                        var search = await store.SearchPackageAsync(parameters);
                        Console.WriteLine("{0} release(s)", search.TotalItems);
                        foreach (var release in search.Results)
                        {
                            Console.WriteLine("{0} {1} {2}: {3} -> {4}", release.Id, release.Name, release.MajorVersion,
                                string.Join(", ", release.MatchedPackages.Select(p => p.Name + " " + p.Version)), string.Join(", ", release.Feeds.Select(f => f.Path)));
                        }

                        break;
                    case "feeds":
                        // Feeds for the package name and version are found through StoreHelper
                        // rather than by a query on the store directly.
                        var feeds = await new StoreHelper(store).GetStoreFeedsAsync(new StorePackage { Name = args[3], Version = args[4] });
                        Console.WriteLine("{0} feed(s)", feeds.Count);
                        feeds.ForEach(f => Console.WriteLine("{0} {1} {2}", f.PackageName, f.FeedType, f.Path));
                        break;
                    case "download":
                        // Only analytics are sent here, nothing is downloaded: a started event,
                        // then a completed one with status Succeeded, both for architecture x64.
                        var started = await store.SubmitAnalyticsAsync(new StoreParameters { AnalyticsDownloadStarted = new AnalyticsDownloadStarted { Name = args[3], Version = args[4], Architecture = "x64" } });
                        Console.WriteLine("started: {0} {1}", started.Code, started.Message);
                        // The completed event lists the one package, with its start and complete
                        // times both set to the current UTC time.
                        var completed = await store.SubmitAnalyticsAsync(new StoreParameters
                        {
                            AnalyticsDownloadCompleted = new AnalyticsDownloadCompleted
                            {
                                Name = args[3], Version = args[4], Architecture = "x64", Status = AnalyticsDownloadCompletedStatus.Succeeded,
                                DownloadedPackages = new[] { new AnalyticsDownloadedPackage { Name = args[3], Version = args[4], Start = DateTime.UtcNow, Complete = DateTime.UtcNow } }.ToList()
                            }
                        });
                        Console.WriteLine("completed: {0} {1}", completed.Code, completed.Message);
                        break;
                    // An unknown command prints the usage, but Main still returns 0 because no
                    // exception is thrown.
                    default:
                        Console.Error.WriteLine(Usage);
                        break;
                }
            }
        }

        /// <summary>
        /// Prints one line per item: its categories' values, the last update as yyyy-MM-dd and the
        /// versions of its download items, each list joined with commas.
        /// </summary>
        private static void WriteItem(StoreItem item)
        {
            Console.WriteLine("{0} {1} - {2} [{3}] updated {4:yyyy-MM-dd}, releases: {5}", item.Id, item.Name, item.ShortDescription,
                string.Join(", ", item.Categories.Select(c => c.Value)), item.LastUpdated, string.Join(", ", item.DownloadItems.Select(d => d.DownloadItemVersion)));
        }
    }
}
