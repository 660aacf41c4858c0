/*
 * Exercises each package-fetching strategy of the deployment export against a throwaway engine
 * folder, then the installed-dependencies source that chains them. EngineFolder builds the fixture
 * in a unique temp folder: a package manager, package files written as a control stanza plus a
 * payload line, indexed feeds, a feeds configuration, an installed list and, when needed, a local
 * store service. Its store data is rewritten to point into the folder. Each test calls a
 * strategy's GetPackage and GetFeeds. Fails checks the thrown exception type and, where given, the
 * NIPkgResult on its inner NIPkgException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Deployment;
using NationalInstruments.PackageManagement.Store;
using StoreService;
using Xunit;

namespace Part004.Tests
{
    /// <summary>A temporary engine root, feeds and package files for one test.</summary>
    internal sealed class EngineFolder : IDisposable
    {
        public EngineFolder()
        {
            // A GUID in the folder name keeps concurrent tests from sharing files. The engine
            // subfolder is created before the PackageManager is built on it.
            Root = Path.Combine(Path.GetTempPath(), "p004-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "engine"));
            Manager = new PackageManager(Path.Combine(Root, "engine"));
        }

        public string Root { get; }
        public PackageManager Manager { get; }
        /// <summary>
        /// Out is only a path; nothing in this class creates it.
        /// </summary>
        public string Out => Path.Combine(Root, "out");

        /// <summary>
        /// CreateDirectory returns the folder whether or not it already existed, so Dir both
        /// ensures and resolves a folder under Root and can be called repeatedly.
        /// </summary>
        public string Dir(string relative) => Directory.CreateDirectory(Path.Combine(Root, relative)).FullName;

        /// <summary>Writes a package file (control stanza, then a payload line) and returns its path.</summary>
        public string Package(string folder, string name, string version, string depends = null, string payload = "data", string fileName = null)
        {
            // The default name follows name_version_x64.nipkg. fileName lets a test store a
            // package under a name that disagrees with its control fields.
            var file = Path.Combine(Dir(folder), fileName ?? $"{name}_{version}_x64.nipkg");
            // The blank line ends the control stanza, so the payload line is not read as a field.
            // Depends is written only when given, for example "lib (>= 1.0)".
            File.WriteAllText(file, $"Package: {name}\nVersion: {version}\nArchitecture: x64\n" + (depends == null ? "" : $"Depends: {depends}\n") + "\n" + payload + "\n");
            return file;
        }

        /// <summary>Indexes the package files of a folder as a feed.</summary>
        public string Feed(string folder)
        {
            // The returned path is Root combined with folder as written, forward slashes included,
            // which is the same form the tests build for comparison.
            Manager.IndexFeed(Dir(folder));
            return Path.Combine(Root, folder);
        }

        /// <summary>
        /// Each line is name=path, with the name taken from the folder's last segment: feeds/main
        /// becomes main=&lt;Root&gt;/feeds/main. The available-feeds test expects that name back.
        /// </summary>
        public void Configure(params string[] feeds) =>
            File.WriteAllLines(Manager.FeedsFile, feeds.Select(f => Path.GetFileName(f) + "=" + f));

        /// <summary>
        /// Each call replaces the whole installed list. Stanzas are separated by a blank line and
        /// the file ends with a newline.
        /// </summary>
        public void Install(params string[] stanzas) => File.WriteAllText(Manager.InstalledFile, string.Join("\n\n", stanzas) + "\n");

        public static PackageMetadata Meta(string name, string version, string sourceFeed = null)
        {
            // Architecture is fixed to x64. SourceFeed is added only when given, which is how
            // tests build a package with or without a known origin.
            var fields = new Dictionary<string, string> { ["Package"] = name, ["Version"] = version, ["Architecture"] = "x64" };
            if (sourceFeed != null)
            {
                fields["SourceFeed"] = sourceFeed;
            }

            return new PackageMetadata(fields);
        }

        /// <summary>
        /// SkipStoreSearch is true whenever no store is passed, so strategies that consult the
        /// store stay off it in the plain tests. Downloads go to a folder under Root.
        /// </summary>
        public DeploymentExportInformation Info(StoreApi store = null) =>
            new DeploymentExportInformation(Manager, Out, null, CancellationToken.None, null, null, null)
            {
                DownloadCacheDirectory = Path.Combine(Root, "downloads"),
                StoreApi = store,
                SkipStoreSearch = store == null,
            };

        /// <summary>Starts the local store service on a copy of its data whose feed paths point into this folder.</summary>
        public StoreServer StartStore()
        {
            // Every quoted path beginning with feeds/ in the default data is made absolute under
            // Root, with backslashes turned to forward slashes. Feed paths the store reports then
            // resolve to folders this fixture creates.
            var data = File.ReadAllText(StoreServer.DefaultDataFile).Replace("\"feeds/", "\"" + Root.Replace('\\', '/') + "/feeds/");
            var file = Path.Combine(Root, "store-data.json");
            File.WriteAllText(file, data);
            // The server runs on the rewritten copy; the caller disposes it.
            var server = new StoreServer(file);
            server.Start();
            return server;
        }

        public static async Task<StoreApi> Connect(StoreServer server)
        {
            // The locator URI and API key come from the running server. StoreApi is usable only
            // after InitAsync has resolved the service definition.
            var configuration = new StoreApiConfiguration(server.LocatorUri, server.ApiKey, false, "Part004.Tests");
            var store = new StoreApi(configuration.UserAgent, configuration.ProxyServer);
            await store.InitAsync(configuration.ServiceDefinitionFactory, System.Globalization.CultureInfo.InvariantCulture);
            return store;
        }

        public void Dispose()
        {
            try
            {
                // The delete is recursive. An IOException, for example from a file still held
                // open, is swallowed so cleanup does not fail a test; other exceptions still
                // propagate.
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }

    public class StrategyTests
    {
        /// <summary>
        /// Assert.ThrowsAsync requires the exact type T, not a subclass. When innerResult is given,
        /// the inner exception must be an NIPkgException with that result. The exception is
        /// returned for further checks.
        /// </summary>
        private static async Task<T> Fails<T>(Func<Task> action, NIPkgResult? innerResult = null) where T : Exception
        {
            var ex = await Assert.ThrowsAsync<T>(action);
            if (innerResult != null)
            {
                Assert.Equal(innerResult, Assert.IsAssignableFrom<NIPkgException>(ex.InnerException).Result);
            }

            return ex;
        }

        [Fact]
        public async Task CacheStrategyCopiesFromTheLocalPackageCacheOnly()
        {
            using (var e = new EngineFolder())
            {
                // The file sits in the engine's cache folder. The strategy copies it into the pool
                // under the same file name.
                e.Package("engine/cache", "a", "1.0");
                var strategy = new PackageFromCacheStrategy();
                var file = await strategy.GetPackage(EngineFolder.Meta("a", "1.0"), e.Dir("pool"), e.Info());
                Assert.Equal(Path.Combine(e.Root, "pool", "a_1.0_x64.nipkg"), file);
                Assert.True(File.Exists(file));

                // Version 2.0 is absent from the cache. The inner result reports that no file name
                // was found, and its message names the package and version.
                var missing = await Fails<PackageFromInstalledCacheException>(() => strategy.GetPackage(EngineFolder.Meta("a", "2.0"), e.Dir("pool"), e.Info()), NIPkgResult.NIPkgResultDeploymentFilenameNotFoundForPackage);
                Assert.Contains("'a' version '2.0'", missing.InnerException.Message);
                // The cache offers no feed, so GetFeeds fails even for a cached package.
                await Fails<PackageFromInstalledCacheException>(() => strategy.GetFeeds(EngineFolder.Meta("a", "1.0"), e.Info()), NIPkgResult.kNIPkgErr_Deployment_NoFeedsFound);
            }
        }

        [Fact]
        public async Task AvailableStrategyUsesTheConfiguredFeedsAndFillsTheDownloadCache()
        {
            using (var e = new EngineFolder())
            {
                e.Package("feeds/main", "a", "1.0");
                // main is both the indexed feed and the only configured feed.
                e.Configure(e.Feed("feeds/main"));
                var strategy = new PackageFromAvailableStrategy();
                var info = e.Info();

                var file = await strategy.GetPackage(EngineFolder.Meta("a", "1.0"), e.Dir("pool"), info);
                Assert.True(File.Exists(file));
                // Besides the pool copy, GetPackage leaves a copy in the download cache under the
                // package's file name.
                Assert.True(File.Exists(Path.Combine(info.DownloadCacheDirectory, "a_1.0_x64.nipkg")));
                var feed = Assert.Single(await strategy.GetFeeds(EngineFolder.Meta("a", "1.0"), info));
                // The feed's name comes from the configuration line, and its path is the
                // configured path.
                Assert.Equal(("main", Path.Combine(e.Root, "feeds/main")), (feed.Name, feed.Path));

                // A version the feed lacks cannot be located.
                await Fails<PackageFromAvailableFeedsException>(() => strategy.GetPackage(EngineFolder.Meta("a", "2.0"), e.Dir("pool"), info), NIPkgResult.NIPkgResultDeploymentCouldNotLocatePackage);
                // A package with no feed holding it reports no feeds. GetFeeds also accepts a bare
                // PackageId instead of metadata.
                await Fails<PackageFromAvailableFeedsException>(() => strategy.GetFeeds(new PackageId("b", "1.0", "x64"), info), NIPkgResult.kNIPkgErr_Deployment_NoFeedsFound);
            }
        }

        [Fact]
        public async Task DownloadCacheStrategyFindsTheFileByEitherNameAndChecksItsMetadata()
        {
            using (var e = new EngineFolder())
            {
                var strategy = new PackageFromDownloadCacheStrategy();
                var info = e.Info();
                // The file is written straight into the download cache, where it is found by its
                // own file name.
                e.Package("downloads", "a", "1.0");
                var byOwnName = await strategy.GetPackage(EngineFolder.Meta("a", "1.0"), e.Dir("pool"), info);
                Assert.True(File.Exists(byOwnName));

                // A file name that is not in the cache falls back to name_version_architecture; the copy keeps the package's file name.
                var fields = EngineFolder.Meta("a", "1.0").Fields.ToDictionary(f => f.Key, f => f.Value);
                // Only the last segment of the Filename field is used for the pool copy:
                // "pool/other.nipkg" becomes pool/other.nipkg, not pool/pool/other.nipkg.
                fields["Filename"] = "pool/other.nipkg";
                var byBuiltName = await strategy.GetPackage(new PackageMetadata(fields), e.Dir("pool"), info);
                Assert.Equal((Path.Combine(e.Root, "pool", "other.nipkg"), File.ReadAllText(byOwnName)), (byBuiltName, File.ReadAllText(byBuiltName)));

                // A cached file of another version under the expected name is refused.
                e.Package("downloads", "b", "1.1", fileName: "b_1.0_x64.nipkg");
                // The file b_1.0_x64.nipkg declares version 1.1 inside, so asking for b 1.0 is
                // refused.
                var wrong = await Fails<PackageFromDownloadCacheException>(() => strategy.GetPackage(EngineFolder.Meta("b", "1.0"), e.Dir("pool"), info));
                // The mismatch is thrown directly, with no inner NIPkgException.
                Assert.Null(wrong.InnerException);
                // A package with no file in the cache reports the file as not found.
                await Fails<PackageFromDownloadCacheException>(() => strategy.GetPackage(EngineFolder.Meta("c", "1.0"), e.Dir("pool"), info), NIPkgResult.FileNotFoundInDownloadCache);
                // GetFeeds fails with version-not-found even for a package that is in the cache.
                await Fails<PackageFromDownloadCacheException>(() => strategy.GetFeeds(EngineFolder.Meta("a", "1.0"), info), NIPkgResult.PackageVersionNotFoundInDownloadCache);
            }
        }

        [Fact]
        public async Task FeedStrategyDownloadsFromItsFeedAndNamesItForEachPackage()
        {
            using (var e = new EngineFolder())
            {
                e.Package("feeds/f", "a", "1.0");
                var feedPath = e.Feed("feeds/f");
                var strategy = new PackageFromFeedStrategy(feedPath);
                var info = e.Info();
                Assert.True(File.Exists(await strategy.GetPackage(EngineFolder.Meta("a", "1.0"), e.Dir("pool"), info)));
                // Both calls share one export info. The feed is named after the package, and each
                // later call gets a fresh unique name, so the second call yields "a-2".
                var first = Assert.Single(await strategy.GetFeeds(new PackageId("a", "1.0", "x64"), info));
                var second = Assert.Single(await strategy.GetFeeds(new PackageId("a", "1.0", "x64"), info));
                Assert.Equal((feedPath, "a", "a-2"), (first.Path, first.Name, second.Name));

                var missing = await Fails<PackageFromFeedException>(() => strategy.GetPackage(EngineFolder.Meta("a", "3.0"), e.Dir("pool"), info), NIPkgResult.NIPkgResultDeploymentCouldNotLocatePackage);
                // The failure message carries the feed path.
                Assert.Contains(feedPath, missing.Message);
            }
        }

        [Fact]
        public async Task InlineStrategyServesOnlyItsOwnPackage()
        {
            using (var e = new EngineFolder())
            {
                var file = e.Package("inline", "a", "1.0");
                // The strategy is bound to one package id and one file.
                var strategy = new PackageFromInlineStrategy(new PackageId("a", "1.0", "x64"), file);
                var copy = await strategy.GetPackage(EngineFolder.Meta("a", "1.0"), e.Dir("pool"), e.Info());
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(copy));

                // Any other version, here 1.1, is refused. The message names the file and no
                // result is checked.
                var other = await Fails<PackageFromInlineException>(() => strategy.GetPackage(EngineFolder.Meta("a", "1.1"), e.Dir("pool"), e.Info()));
                Assert.Contains(file, other.Message);
                // GetFeeds fails with the download cache's version-not-found result.
                await Fails<PackageFromInlineException>(() => strategy.GetFeeds(EngineFolder.Meta("a", "1.0"), e.Info()), NIPkgResult.PackageVersionNotFoundInDownloadCache);
            }
        }

        [Fact]
        public async Task OriginalSourceStrategyFollowsTheSourceFeedOfThePackage()
        {
            using (var e = new EngineFolder())
            {
                e.Package("feeds/origin", "a", "1.0");
                var origin = e.Feed("feeds/origin");
                // a is installed with SourceFeed pointing at origin; b is installed without a
                // SourceFeed.
                e.Install($"Package: a\nVersion: 1.0\nArchitecture: x64\nSourceFeed: {origin}", "Package: b\nVersion: 2.0\nArchitecture: x64");
                var strategy = new PackageFromOriginalSourceStrategy();
                var info = e.Info();

                // The metadata's SourceFeed leads the download to origin. The file is also kept in
                // the download cache.
                var file = await strategy.GetPackage(EngineFolder.Meta("a", "1.0", origin), e.Dir("pool"), info);
                Assert.True(File.Exists(Path.Combine(info.DownloadCacheDirectory, Path.GetFileName(file))));
                // Given only a PackageId, GetFeeds still finds origin from a's SourceFeed in the
                // installed list.
                Assert.Equal(origin, Assert.Single(await strategy.GetFeeds(new PackageId("a", "1.0", "x64"), info)).Path);

                // Metadata without SourceFeed gives GetPackage no source to use.
                await Fails<PackageFromOriginalSourceException>(() => strategy.GetPackage(EngineFolder.Meta("a", "1.0"), e.Dir("pool"), info), NIPkgResult.FilenameNotFoundInOriginalSource);
                // b is installed but has no SourceFeed, so no original source is found.
                await Fails<PackageFromOriginalSourceException>(() => strategy.GetFeeds(new PackageId("b", "2.0", "x64"), info), NIPkgResult.FilenameNotFoundInOriginalSource);
                // With a source feed given, the default strategy checks that the feed holds the
                // version; 9.0 is absent.
                await Fails<PackageFromOriginalSourceException>(() => strategy.GetFeeds(EngineFolder.Meta("a", "9.0", origin), info), NIPkgResult.PackageVersionNotFoundInOriginalSource);
                // Without the check the feed is taken on trust.
                Assert.Single(await new PackageFromOriginalSourceStrategy(false).GetFeeds(EngineFolder.Meta("a", "9.0", origin), info));
            }
        }

        [Fact]
        public async Task StoreStrategyUsesTheFeedsOfTheStoreRelease()
        {
            using (var e = new EngineFolder())
            using (var server = e.StartStore())
            using (var store = await EngineFolder.Connect(server))
            {
                // The folder matches the feed path the store reports for this release after
                // StartStore's rewrite, as the next assertion confirms.
                e.Package("feeds/signal-toolkit/2024", "signal-toolkit", "24.1.0.49152-0+f0");
                var feedPath = e.Feed("feeds/signal-toolkit/2024");
                var strategy = new PackageFromStoreStrategy();
                var info = e.Info(store);
                var package = EngineFolder.Meta("signal-toolkit", "24.1.0.49152-0+f0");

                var feed = Assert.Single(await strategy.GetFeeds(package, info));
                // GetFullPath normalises the forward-slash path the store returns before
                // comparing.
                Assert.Equal(feedPath, Path.GetFullPath(feed.Path));
                var file = await strategy.GetPackage(package, e.Dir("pool"), info);
                Assert.True(File.Exists(Path.Combine(info.DownloadCacheDirectory, Path.GetFileName(file))));

                // A version with no store release yields filename-not-found.
                await Fails<PackageFromStoreApiException>(() => strategy.GetFeeds(EngineFolder.Meta("signal-toolkit", "1.0"), info), NIPkgResult.NIPkgResultDeploymentFilenameNotFoundForPackage);
                info.SkipStoreSearch = true;
                // Setting SkipStoreSearch on the same info makes GetPackage fail; the inner
                // exception shows the store was treated as not configured.
                var skipped = await Fails<PackageFromStoreApiException>(() => strategy.GetPackage(package, e.Dir("pool"), info));
                Assert.IsType<StoreApiNotConfiguredException>(skipped.InnerException);
            }
        }

        /// <summary>
        /// The installed-dependencies source tries cache, download cache, available feeds, original
        /// source and store, in that order; the first that has the package wins, and a package none
        /// has is reported with one cause per strategy.
        /// </summary>
        [Fact]
        public async Task SourceTriesTheStrategiesInOrderAndReportsEachFailure()
        {
            using (var e = new EngineFolder())
            {
                e.Package("feeds/main", "app", "1.0", "lib (>= 1.0)");
                e.Package("feeds/main", "lib", "1.0", payload: "from feed");
                // lib is in the feed and the engine cache with different payloads, so the payload
                // shows which strategy served it.
                e.Package("engine/cache", "lib", "1.0", payload: "from cache");
                e.Configure(e.Feed("feeds/main"));
                e.Install("Package: app\nVersion: 1.0\nArchitecture: x64\nDepends: lib (>= 1.0)", "Package: lib\nVersion: 1.0\nArchitecture: x64");
                var info = e.Info();

                var exported = await new InstalledPackageDependenciesSource(new PackageId("app", "1.0", "x64")).Export(info);
                Assert.Equal(new[] { "app", "lib" }, exported.Keys.Select(p => p.PackageName).OrderBy(n => n));
                // Export maps each package to its exported file. lib holding "from cache" shows
                // the cache strategy was tried before the available feeds.
                Assert.Contains("from cache", File.ReadAllText(exported.Single(p => p.Key.PackageName == "lib").Value));
                // app is not in the engine cache, so a later strategy served it; the copy in the
                // download cache is what the available-feeds strategy leaves.
                Assert.True(File.Exists(Path.Combine(info.DownloadCacheDirectory, "app_1.0_x64.nipkg")));

                // ghost is installed but is in no cache or feed. The fresh info has no store, so
                // every strategy fails.
                e.Install("Package: ghost\nVersion: 1.0\nArchitecture: x64");
                var failure = await Assert.ThrowsAnyAsync<Exception>(() => new InstalledPackageDependenciesSource(new PackageId("ghost", "1.0", "x64")).Export(e.Info()));
                // The failure is an AggregateException holding a single
                // DeploymentCouldNotLocatePackageException. Its inner exceptions list one cause
                // per strategy, in the order tried.
                var notFound = Assert.IsType<DeploymentCouldNotLocatePackageException>(Assert.IsType<AggregateException>(failure).InnerExceptions.Single());
                Assert.Equal(new[] { typeof(PackageFromInstalledCacheException), typeof(PackageFromDownloadCacheException), typeof(PackageFromAvailableFeedsException), typeof(PackageFromOriginalSourceException), typeof(PackageFromStoreApiException) },
                    notFound.InnerExceptions.Select(x => x.GetType()));
                Assert.Equal("ghost", notFound.Package.PackageName);
            }
        }
    }
}
