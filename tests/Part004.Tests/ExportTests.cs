/*
 * Tests PackageDeployment's export of suites, each into a DeploymentSandbox output folder. Every
 * test builds packages in the sandbox and wraps them in products. It exports them, then reads back
 * the suite definition, the pool folder and the generated feed indexes. The Export helpers pass
 * the first product to the PackageDeployment constructor and add the rest, so the first product
 * given is the first one in the suite. SyncProgress and LastTotal share one lock, because progress
 * reports can arrive on other threads while the test reads them. The two nested source classes
 * take their package files from one sandbox feed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Deployment;
using Xunit;
using static Part004.Tests.DeploymentSandbox;

namespace Part004.Tests
{
    /// <summary>The export jobs, each through PackageDeployment.Export on a sandbox feed.</summary>
    public class ExportTests
    {
        [Fact]
        public async Task SetUp_ConstructorProductAndAddedProducts_AreExportedInOrder()
        {
            using (var s = new DeploymentSandbox())
            {
                // Three separate packages with distinct versions, so each pool file name shows
                // both which product it came from and its version.
                var app = s.Package("app", "1.0");
                var lib = s.Package("lib", "2.0");
                var tool = s.Package("tool", "3.0");
                using (var deployment = new PackageDeployment("Suite", "All tools", Inline(app, s), s.Engine))
                {
                    // Products appear in the suite in this order: the constructor's product, then
                    // AddProduct, then AddProducts, giving app, lib, tool.
                    deployment.AddProduct(Inline(lib, s));
                    deployment.AddProducts(new[] { Inline(tool, s) });
                    // Export runs inside the using block, and the suite is read only after the
                    // deployment has been disposed.
                    await deployment.Export(s.Out, null, CancellationToken.None);
                }

                var suite = s.ReadSuite();
                Assert.Equal("Suite", suite.Name);
                Assert.Equal(new[] { "app", "lib", "tool" }, suite.SuiteContents.Select(p => p.PackageName));
                // Each inline source carries only its own package, so the pool holds exactly one
                // file per product, named name_version_x64.nipkg.
                Assert.Equal(new[] { "app_1.0_x64.nipkg", "lib_2.0_x64.nipkg", "tool_3.0_x64.nipkg" }, s.PoolFiles());
            }
        }

        [Theory]
        [InlineData("inline", "app_1.0_x64.nipkg")]
        [InlineData("inline-dependencies", "app-eula_1.0_x64.nipkg app_1.0_x64.nipkg lib_2.0_x64.nipkg")]
        [InlineData("dependencies", "app-eula_1.0_x64.nipkg app_1.0_x64.nipkg lib_2.0_x64.nipkg")]
        [InlineData("installed", "app-eula_1.0_x64.nipkg app_1.0_x64.nipkg lib_2.0_x64.nipkg")]
        public async Task Export_SelfContainedSource_CopiesPackagesBinariesAndWritesSuite(string kind, string expectedPool)
        {
            using (var s = new DeploymentSandbox())
            {
                // AppWithDependencies returns the app package file. The expected pools show that
                // the sandbox's feed also holds app-eula and lib, which every kind except plain
                // inline pulls in.
                var appFile = s.AppWithDependencies();
                if (kind == "installed")
                {
                    // Installed packages come from the package manager's state file and its local cache.
                    Directory.CreateDirectory(Path.Combine(s.Root, "engine", "cache"));
                    foreach (var file in Directory.GetFiles(s.Feed, "*.nipkg"))
                    {
                        // Moving the .nipkg files leaves the feed folder with only its Packages
                        // index. That index is copied as the installed list, and feeds.conf is
                        // deleted too.
                        File.Move(file, Path.Combine(s.Root, "engine", "cache", Path.GetFileName(file)));
                    }
                    File.Copy(Path.Combine(s.Feed, "Packages"), Path.Combine(s.Root, "engine", "installed"));
                    File.Delete(Path.Combine(s.Root, "engine", "feeds.conf"));
                }

                // The cast on the last branch gives the chained conditional the common type
                // DeploymentSource, since each branch creates a different class.
                var source = kind == "inline" ? new InlinePackageSource(appFile, s.Engine)
                    : kind == "inline-dependencies" ? new InlinePackageDependenciesSource(appFile, s.Engine)
                    : kind == "dependencies" ? new FeedDependenciesSource(Id("app", "1.0"), s.Feed)
                    : (DeploymentSource)new InstalledPackageDependenciesSource(Id("app", "1.0"));
                await Export(s, new SelfContainedProduct("App", "The app", "1", source));

                Assert.Equal(expectedPool.Split(' '), s.PoolFiles());
                // The installer binaries land in bin with the content the sandbox wrote, and
                // Install.exe also appears at the top of the output folder.
                Assert.Equal("installer", File.ReadAllText(Path.Combine(s.Out, "bin", "Install.exe")));
                Assert.True(File.Exists(Path.Combine(s.Out, "Install.exe")));
                var product = s.ReadSuite().SuiteContents.Single();
                Assert.Equal(new[] { "App", "app", "1.0", "x64", "1" }, new[] { product.Name, product.PackageName, product.PackageVersion, product.Architecture, product.MajorVersion });
                // The feed path is relative to bin. With out/bin/../feeds/app, the index sits in
                // out/feeds/app, and its ../../pool/ filename resolves to out/pool.
                Assert.Equal("../feeds/app", product.Feeds.Single().Path);
                var index = File.ReadAllText(Path.Combine(s.Out, "bin", product.Feeds[0].Path, "Packages"));
                Assert.Contains("Filename: ../../pool/app_1.0_x64.nipkg", index);
                // Splitting on "Package: " gives one more part than there are entries. For the
                // three-file pool that is 4 parts, so 3 entries, one per pool file.
                Assert.Equal(expectedPool.Split(' ').Length, index.Split(new[] { "Package: " }, StringSplitOptions.None).Length - 1);
            }
        }

        [Fact]
        public async Task Export_PartialProductAndAbsoluteFeeds_ReferToFeedsInsteadOfCopying()
        {
            using (var s = new DeploymentSandbox())
            {
                s.AppWithDependencies();
                // A partial product refers to the source feed rather than copying it, so its suite
                // feed keeps the feed's absolute path under the name app-1.0-feed.
                var partial = new PartialProduct("Partial", "From the feed", "1", new PartialSource(Id("app", "1.0"), s.Feed));
                var absolute = new SelfContainedProduct("Snapshot", "A snapshot", "1", new SnapshotSource(Id("app", "1.0"), s.Feed, s.Engine));
                await Export(s, partial, absolute);

                var products = s.ReadSuite().SuiteContents;
                Assert.Equal(new[] { "app-1.0-feed", s.Feed }, new[] { products[0].Feeds.Single().Name, products[0].Feeds[0].Path });
                Assert.True(partial.PartialOnly);
                // The overload taking a main package id and a list of sources also yields a
                // product marked PartialOnly.
                Assert.True(new PartialProduct("Partial", "From feeds", "1", Id("app", "1.0"), new[] { new PartialSource(Id("app", "1.0"), s.Feed) }).PartialOnly);

                // The absolute feed lists the package from a snapshot of the source feed in the pool.
                var feedDir = Path.Combine(s.Out, "bin", products[1].Feeds.Single().Path);
                // Substring(10) drops the ten characters of "Filename: " and leaves the relative
                // path.
                var filename = File.ReadAllLines(Path.Combine(feedDir, "Packages")).Single(l => l.StartsWith("Filename: ")).Substring(10);
                var snapshot = Path.GetFullPath(Path.Combine(feedDir, filename));
                Assert.StartsWith(Path.GetFullPath(Path.Combine(s.Out, "pool")), snapshot);
                Assert.True(File.Exists(snapshot));
                // Directory.GetFiles does not recurse, so the snapshot file must sit in a
                // subfolder of pool, with no files at the pool's top level.
                Assert.Empty(Directory.GetFiles(Path.Combine(s.Out, "pool")));
            }
        }

        [Fact]
        public async Task Export_ReportsProgressAndExportedPackages_AndStopsWhenCancelled()
        {
            using (var s = new DeploymentSandbox())
            {
                var appFile = s.AppWithDependencies();
                var progress = new List<ExportProgress>();
                var exported = new List<string>();
                var cancellation = new CancellationTokenSource();
                using (var deployment = new PackageDeployment("Suite", null, new SelfContainedProduct("App", "", "1", new InlinePackageDependenciesSource(appFile, s.Engine)), s.Engine))
                {
                    // The handlers only record strings. The list is sorted before it is compared,
                    // so the order in which events fire does not matter.
                    deployment.PackageExported += (sender, e) => exported.Add("package " + e.Package.PackageName + " " + Path.GetFileName(e.FilePath));
                    deployment.EulaExported += (sender, e) => exported.Add("eula " + e.Package.PackageName);
                    await deployment.Export(s.Out, new SyncProgress(progress), CancellationToken.None);

                    // Product progress is posted to the thread pool, so it may arrive after Export returns.
                    for (var i = 0; i < 100 && LastTotal(progress) < 1 - 1e-9; i++)
                    {
                        // Polls at most 100 times, 20 ms apart (about two seconds), until the
                        // highest percentage reaches 1 within 1e-9.
                        await Task.Delay(20);
                    }

                    // The total is compared to 1.0 to six decimal places.
                    Assert.Equal(1.0, LastTotal(progress), 6);
                    Assert.Contains(progress, p => p.Text == "Exporting installer binaries...");
                    Assert.Contains(progress, p => p.Text == "Generating suite definition file...");
                    Assert.Equal(new[] { "eula app-eula", "package app app_1.0_x64.nipkg", "package lib lib_2.0_x64.nipkg" }, exported.OrderBy(e => e));

                    // Cancelling while the first of two products is exported stops before the second and the suite file.
                    deployment.AddProduct(new SelfContainedProduct("Lib", "", "1", new InlinePackageSource(Path.Combine(s.Feed, "lib_2.0_x64.nipkg"), s.Engine)));
                    // Event handlers accumulate, so the recording handlers still run. This added
                    // one cancels the token as soon as any package has been exported.
                    deployment.PackageExported += (sender, e) => cancellation.Cancel();
                    var outDir = Path.Combine(s.Root, "cancelled");
                    var error = await Record.ExceptionAsync(() => deployment.Export(outDir, null, cancellation.Token));
                    // The cancellation must show up among the exceptions All returns for the
                    // recorded error, and no suite.dat may be written for the cancelled folder.
                    Assert.Contains(All(error), e => e is OperationCanceledException);
                    Assert.False(File.Exists(Path.Combine(outDir, "bin", "suite.dat")));
                }
            }
        }

        [Fact]
        public async Task Export_ErrorPaths_ReportTheirOwnExceptions()
        {
            using (var s = new DeploymentSandbox())
            {
                // A package installed but found by no locator strategy.
                File.WriteAllText(Path.Combine(s.Root, "engine", "installed"), "Package: gone\nVersion: 1.0\nArchitecture: x64\n");
                // The state file lists gone 1.0, but no package file exists anywhere in the
                // sandbox for it.
                var error = await Record.ExceptionAsync(() => Export(s, new SelfContainedProduct("Gone", "", "1", new InstalledPackageDependenciesSource(Id("gone", "1.0")))));
                var notLocated = All(error).OfType<DeploymentCouldNotLocatePackageException>().Single();
                Assert.Equal(Id("gone", "1.0"), notLocated.Package);
                // The test expects exactly five inner exceptions on the not-located error.
                Assert.Equal(5, notLocated.InnerExceptions.Count);

                // A source that fails: a partial source on a folder that is no feed.
                Directory.Delete(s.Out, true);
                // s.Out was deleted just before this call, so this export starts from a missing
                // output folder rather than a non-empty one.
                error = await Record.ExceptionAsync(() => Export(s, new PartialProduct("Broken", "", "1", new PartialSource(Id("app", "1.0"), Path.Combine(s.Root, "nofeed")))));
                Assert.Equal("Broken", All(error).OfType<DeploymentProductSourceExportFailedException>().Single().ProductDefinition.Name);
                Assert.False(File.Exists(Path.Combine(s.Out, "bin", "suite.dat")));

                // An output folder whose name is too long, and an output folder that is not empty.
                var appFile = s.Package("app", "1.0");
                var longOut = Path.Combine(s.Root, new string('x', 300));
                // A 300-character folder name makes the output path too long and raises the
                // deployment's own exception.
                await Assert.ThrowsAsync<DeploymentPathTooLongException>(() => Export(s, Inline(appFile, s), longOut));
                // A second export into s.Out is expected to fail with IOException, the not-empty
                // case.
                await Assert.ThrowsAsync<IOException>(() => Export(s, Inline(appFile, s)));

                // The setting naming the installer binaries points at a folder that does not exist.
                Microsoft.Win32.Registry.SetValue(SupportKey, "DeploymentSupport", Path.Combine(s.Root, "nosupport"));
                // The finally block puts the support folder setting back to SupportDir even when
                // the assertion fails, so later exports find their binaries. A fresh out2 folder
                // keeps the not-empty check from firing first.
                try
                {
                    var noSupport = await Assert.ThrowsAsync<NIPkgException>(() => Export(s, Inline(appFile, s), Path.Combine(s.Root, "out2")));
                    Assert.Equal(NIPkgResult.NIPkgResultPackageManagerDeploymentSupportFilesDirectoryDoesNotExist, noSupport.Result);
                }
                finally
                {
                    Microsoft.Win32.Registry.SetValue(SupportKey, "DeploymentSupport", SupportDir);
                }

                // No package manager installed.
                using (var deployment = new PackageDeployment(new PackageManager(Path.Combine(s.Root, "missing"))))
                {
                    // The package manager root points at a folder that does not exist, and reading
                    // products from an installer then reports the manager as not installed.
                    await Assert.ThrowsAsync<PackageManagerNotInstalledException>(() => deployment.GetDeployableProductsFromInstaller(appFile, CancellationToken.None));
                }
            }
        }

        /// <summary>
        /// The product's name is the package file's name, with major version "1".
        /// </summary>
        internal static SelfContainedProduct Inline(string packageFile, DeploymentSandbox s) =>
            new SelfContainedProduct(Path.GetFileName(packageFile), "", "1", new InlinePackageSource(packageFile, s.Engine));

        /// <summary>
        /// Splits the list into the constructor product and the added ones. First throws
        /// InvalidOperationException when no product is given.
        /// </summary>
        internal static Task Export(DeploymentSandbox s, params DeployableProduct[] products) => Export(s, products.First(), s.Out, products.Skip(1).ToArray());

        /// <summary>
        /// Disposes the deployment after each export, whether it succeeds or fails.
        /// </summary>
        private static async Task Export(DeploymentSandbox s, DeployableProduct product, string outDir, params DeployableProduct[] more)
        {
            using (var deployment = new PackageDeployment("Suite", "", product, s.Engine))
            {
                deployment.AddProducts(more);
                await deployment.Export(outDir, null, CancellationToken.None);
            }
        }

        /// <summary>
        /// Takes the highest percentage seen rather than the last one added, under the same lock
        /// that SyncProgress uses when adding.
        /// </summary>
        private static double LastTotal(List<ExportProgress> progress)
        {
            lock (progress)
            {
                return progress.Max(p => p.Percentage);
            }
        }

        /// <summary>
        /// Adds each report on the calling thread, unlike Progress&lt;T&gt;, which posts to a
        /// captured synchronization context. The lock lets the reports list be read while exports
        /// still write to it.
        /// </summary>
        private sealed class SyncProgress : IProgress<ExportProgress>
        {
            private readonly List<ExportProgress> _reports;

            public SyncProgress(List<ExportProgress> reports) => _reports = reports;

            public void Report(ExportProgress value)
            {
                lock (_reports)
                {
                    _reports.Add(value);
                }
            }
        }

        /// <summary>A package with its dependencies, whose files are taken from one feed.</summary>
        private sealed class FeedDependenciesSource : PackageDependenciesSource
        {
            public FeedDependenciesSource(PackageId mainPackage, string feed) : base(mainPackage, SourceOutputType.SelfContained)
            {
                // Marks the dependencies as available and resolves files only through the given
                // feed, giving self-contained output.
                AvailableDependencies = true;
                PackageLocatorStrategies.Add(new PackageFromFeedStrategy(feed));
            }
        }

        /// <summary>A package added to a new feed that refers to a snapshot of its feed.</summary>
        private sealed class SnapshotSource : AbsoluteFeedsSource
        {
            public SnapshotSource(PackageId package, string feed, PackageManager engine)
            {
                PackageLocatorStrategies.Add(new PackageFromFeedStrategy(feed));
                // Keeps only the feed entries whose name, version and architecture equal the
                // requested id. If none match, ProvidedPackages stays without them.
                ProvidedPackages.AddRange(engine.ReadFeed(feed).Where(p => package.Equals(new PackageId(p.PackageName, p.Version, p.Architecture))));
            }
        }
    }
}
