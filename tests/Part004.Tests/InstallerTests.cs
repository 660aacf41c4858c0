/*
 * Tests reading installers back into deployable products and exporting those products again.
 * Offline installers are a launcher with bin/suite.dat. Online ones are executables whose
 * resources carry an XML document naming a download item, resolved through a local store server.
 * Exe writes such executables byte by byte, Options points exports at a support folder through
 * SupportFolderExporter, and Read wraps GetDeployableProductsFromInstaller. Each test works inside
 * an EngineFolder disposed at its end, and checks names, versions, feed paths, pool contents and
 * the exception raised for each kind of bad installer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Deployment;
using StoreService;
using Xunit;

namespace Part004.Tests
{
    public class InstallerTests
    {
        /// <summary>
        /// Download-item ids used in the store data: the suite id yields two products and the
        /// toolkit id yields one.
        /// </summary>
        private const string SuiteGuid = "5e7a9c1b-3d5f-4b7d-9f1a-3c5e7a9c1b44";
        private const string ToolkitGuid = "6f1c2a7e-0b1d-4d8e-9a31-5d0c3a2b7e11";

        /// <summary>Copies a support folder (launcher at the top, binaries under bin) into the export.</summary>
        private sealed class SupportFolderExporter : AbstractFilesExporter
        {
            private readonly string _folder;

            public SupportFolderExporter(string folder) => _folder = folder;

            /// <summary>
            /// Every export copies from the folder given to the constructor. The progress strings
            /// are short fixed labels that no test checks.
            /// </summary>
            protected override string GetDeploymentDir(DeploymentExportInformation exportInfo) => _folder;
            protected override string GetInitializeProgressString() => "init";
            protected override string GetCommonFilesProgressString() => "files";
            protected override string GetPackageManagerPackagesProgressString() => "packages";
        }

        private static PackageDeploymentOptions Options(EngineFolder e, StoreApiConfiguration store = null)
        {
            // Creates support/bin under the engine root and writes a launcher into its parent,
            // then builds options whose exporter copies that parent folder, with downloads cached
            // under the root.
            var support = e.Dir("support/bin");
            File.WriteAllText(Path.Combine(support, "..", "Install.exe"), "launcher");
            // GetDirectoryName of support/bin gives the support folder, so the launcher sits at
            // its top and the binaries under bin.
            return new PackageDeploymentOptions(false, store, new SupportFolderExporter(Path.GetDirectoryName(support)))
            {
                DownloadCacheDirectory = Path.Combine(e.Root, "downloads"),
            };
        }

        /// <summary>A minimal PE32 file whose resource section holds each (type, text) under the id #10.</summary>
        private static string Exe(EngineFolder e, string name, params (string Type, string Text)[] resources)
        {
            // The resource tree starts with a 16-byte header. For n entries it then holds 8 bytes
            // of root entries, 24 of name directories, 24 of language directories and 16 of data
            // entries each, so the type-name strings begin at 16 + 72n, which is 160 for n = 2.
            int n = resources.Length, strings = 16 + 72 * n;
            // The section size adds, for each resource, its type name, its UTF-8 text and enough
            // slack to round both up to 4 bytes.
            var section = new byte[strings + resources.Sum(r => 4 + 2 * r.Type.Length + Encoding.UTF8.GetByteCount(r.Text) + 4)];
            void Put(byte[] buffer, int at, int value) => BitConverter.GetBytes(value).CopyTo(buffer, at);
            // The entry count is written as a single byte, so n must stay below 256.
            section[12] = (byte)n;
            // Texts start after all type names. Each name takes a 2-byte length plus two bytes per
            // character, rounded up to 4, so NIPKG_ONLINE_INSTALL, with 20 characters, takes 2 +
            // 40 = 42, rounded to 44.
            var data = strings + resources.Sum(r => (2 + 2 * r.Type.Length + 3) & ~3);
            for (var i = 0; i < n; i++)
            {
                // Offsets of this resource's name directory, language directory and data entry,
                // each inside its own run of the tables laid out above.
                int nameDir = 16 + 8 * n + 24 * i, languageDir = 16 + 32 * n + 24 * i, dataEntry = 16 + 56 * n + 16 * i;
                var bytes = Encoding.UTF8.GetBytes(resources[i].Text);
                // Root entry i holds the offset of its type-name string and the offset of its name
                // directory, each with the high bit set.
                Put(section, 16 + 8 * i, unchecked((int)0x80000000) | strings);
                Put(section, 20 + 8 * i, unchecked((int)0x80000000) | nameDir);
                // The name is stored as a length followed by UTF-16 characters. Then strings
                // advances by the rounded size, so the next name starts aligned.
                section[strings] = (byte)resources[i].Type.Length;
                Encoding.Unicode.GetBytes(resources[i].Type).CopyTo(section, strings + 2);
                strings += (2 + 2 * resources[i].Type.Length + 3) & ~3;
                // Each name directory has one entry, id 10, which leads to a language directory
                // with one entry. That entry points at the data entry giving the text's address
                // and length.
                section[nameDir + 14] = 1;
                Put(section, nameDir + 16, 10);
                Put(section, nameDir + 20, unchecked((int)0x80000000) | languageDir);
                section[languageDir + 14] = 1;
                Put(section, languageDir + 16, 0x409);
                Put(section, languageDir + 20, dataEntry);
                // Data addresses add 0x1000 to the offset inside the section, the same base
                // written into the section header below, so they resolve to where the text is
                // copied.
                Put(section, dataEntry, 0x1000 + data);
                Put(section, dataEntry + 4, bytes.Length);
                bytes.CopyTo(section, data);
                // Texts are padded to 4 bytes as well, so the next one starts aligned.
                data += (bytes.Length + 3) & ~3;
            }

            // The headers fill the first 0x200 bytes, and the section is copied right after them,
            // at the 0x200 offset that the section header also records.
            var image = new byte[0x200 + section.Length];
            image[0] = (byte)'M';
            image[1] = (byte)'Z';
            Put(image, 0x3C, 0x40);
            Put(image, 0x40, 0x4550);
            Put(image, 0x44, 0x1014C);
            Put(image, 0x54, 0x10200E0);
            Put(image, 0x58, 0x10B);
            Put(image, 0x58 + 92, 16);
            Put(image, 0x58 + 96 + 16, 0x1000);
            Put(image, 0x58 + 96 + 20, section.Length);
            Encoding.ASCII.GetBytes(".rsrc").CopyTo(image, 0x138);
            Put(image, 0x138 + 8, section.Length);
            Put(image, 0x138 + 12, 0x1000);
            Put(image, 0x138 + 16, section.Length);
            Put(image, 0x138 + 20, 0x200);
            section.CopyTo(image, 0x200);
            var path = Path.Combine(e.Root, name);
            File.WriteAllBytes(path, image);
            return path;
        }

        /// <summary>
        /// The XML an online installer carries: its schema version and the download item id used to
        /// find its products.
        /// </summary>
        private static string OnlineXml(string schemaVersion, string guid) =>
            $"<nipkgOnlineInstall schemaVersion=\"{schemaVersion}\"><downloadItem id=\"{guid}\" /></nipkgOnlineInstall>";

        /// <summary>
        /// Each read builds a new PackageDeployment from the engine's manager and the given
        /// options.
        /// </summary>
        private static Task<IEnumerable<DeployableProduct>> Read(EngineFolder e, string installer, PackageDeploymentOptions options = null) =>
            new PackageDeployment(e.Manager, options).GetDeployableProductsFromInstaller(installer, CancellationToken.None);

        /// <summary>
        /// Reduces a product to the four values the tests compare: display name, major version,
        /// package name and package version.
        /// </summary>
        private static (string Name, string Version, string Package, string PackageVersion) Describe(DeployableProduct product) =>
            (product.ProductDefinition.Name, product.ProductDefinition.MajorVersion, product.ProductDefinition.PackageName, product.ProductDefinition.PackageVersion);

        [Fact]
        public async Task OfflineInstallerIsReadBackAndExportedAgain()
        {
            using (var e = new EngineFolder())
            {
                // App lives in its own folder and needs lib 1.0 or later, which only the
                // configured feed provides, at version 1.2.
                var app = e.Package("inline", "app", "1.0", "lib (>= 1.0)");
                e.Package("feeds/main", "lib", "1.2");
                e.Configure(e.Feed("feeds/main"));
                var first = Path.Combine(e.Root, "first");
                var source = new InlinePackageDependenciesSource(app, e.Manager);
                using (var deployment = new PackageDeployment("Suite", "A suite", new SelfContainedProduct("App", "The app", "1.0", source), e.Manager, Options(e)))
                {
                    await deployment.Export(first, null, CancellationToken.None);
                }

                // Reading the exported launcher gives one DynamicProduct whose feed is the
                // feeds/app folder inside that export.
                var products = (await Read(e, Path.Combine(first, "Install.exe"))).ToList();
                var product = Assert.IsType<DynamicProduct>(Assert.Single(products));
                Assert.Equal(("App", "1.0", "app", "1.0"), Describe(product));
                Assert.Equal(Path.Combine(first, "feeds", "app"), Path.GetFullPath(Assert.Single(product.Source.FeedPaths)));

                // Only the installer's feeds serve the packages of the second export.
                File.Delete(e.Manager.FeedsFile);
                var second = Path.Combine(e.Root, "second");
                using (var deployment = new PackageDeployment("Again", "Read back", null, e.Manager, Options(e)))
                {
                    deployment.AddProducts(products);
                    await deployment.Export(second, null, CancellationToken.None);
                }

                // The pool holds both files in name order, so lib 1.2 was resolved for the
                // read-back product as well.
                Assert.Equal(new[] { "app_1.0_x64.nipkg", "lib_1.2_x64.nipkg" }, Directory.GetFiles(Path.Combine(second, "pool")).Select(Path.GetFileName).OrderBy(f => f));
                var suite = MediaSuiteReader.ReadSuite(Path.Combine(second, "bin", "suite.dat"), e.Manager);
                Assert.Equal(("Again", "App"), (suite.Name, Assert.Single(suite.SuiteContents).Name));
                // The second installer reads back to the same product, so the round trip keeps
                // every compared value.
                Assert.Equal(Describe(product), Describe(Assert.Single(await Read(e, Path.Combine(second, "Install.exe")))));
            }
        }

        [Fact]
        public async Task OnlineInstallerProductsComeFromTheStore()
        {
            using (var e = new EngineFolder())
            using (var server = e.StartStore())
            {
                e.Package("feeds/signal-toolkit/2024", "signal-toolkit", "24.1.0.49152-0+f0");
                e.Package("feeds/serial-driver/2024Q1", "serial-driver", "24.0.0.49152-0+f0");
                e.Feed("feeds/signal-toolkit/2024");
                e.Feed("feeds/serial-driver/2024Q1");
                // The store configuration takes the local server's locator URI and API key, plus a
                // client name.
                var options = Options(e, new StoreApiConfiguration(server.LocatorUri, server.ApiKey, false, "Part004.Tests"));

                // The suite installer yields two products in the store data's order, with major
                // versions 2024 and 2024 Q1.
                var suite = (await Read(e, Exe(e, "suite.exe", ("NIPKG_ONLINE_INSTALL", OnlineXml("1.0", SuiteGuid))), options)).ToList();
                Assert.Equal(new[] { ("Signal Toolkit", "2024", "signal-toolkit", "24.1.0.49152-0+f0"), ("Serial Device Driver", "2024 Q1", "serial-driver", "24.0.0.49152-0+f0") },
                    suite.Select(Describe));

                var toolkit = Assert.IsType<DynamicProduct>(Assert.Single(await Read(e, Exe(e, "toolkit.exe", ("NIPKG_ONLINE_INSTALL", OnlineXml("1.0", ToolkitGuid))), options)));
                // The toolkit installer names the same package as the suite but reports major
                // version 24.1.0, so the version follows the installer that was read.
                Assert.Equal(("Signal Toolkit", "24.1.0", "signal-toolkit", "24.1.0.49152-0+f0"), Describe(toolkit));
                Assert.Equal(Path.Combine(e.Root, "feeds", "signal-toolkit", "2024"), Path.GetFullPath(Assert.Single(toolkit.Source.FeedPaths)));

                // An installer without updates gives no product.
                var data = Path.Combine(e.Root, "store-data.json");
                // The regex keeps the text from the 0d9e4b52 entry's "updates": [ up to the
                // following ], "suiteContents" and drops everything between them, which leaves
                // that entry's update list empty. The edited file is then served by a second
                // server.
                File.WriteAllText(data, Regex.Replace(File.ReadAllText(data), @"(0d9e4b52[\s\S]*?""updates"": \[)[\s\S]*?(\],\s*""suiteContents"")", "$1$2"));
                using (var bare = new StoreServer(data))
                {
                    bare.Start();
                    var bareOptions = Options(e, new StoreApiConfiguration(bare.LocatorUri, bare.ApiKey, false, "Part004.Tests"));
                    // That installer's entry has no updates left, so reading it yields no products
                    // rather than an error.
                    Assert.Empty(await Read(e, Exe(e, "old.exe", ("NIPKG_ONLINE_INSTALL", OnlineXml("1.0", "0d9e4b52-7c3f-4a61-8e2d-1f6b9c0a4d22"))), bareOptions));
                }

                var output = Path.Combine(e.Root, "export");
                using (var deployment = new PackageDeployment("Online", "Read back", null, e.Manager, options))
                {
                    deployment.AddProducts(suite);
                    await deployment.Export(output, null, CancellationToken.None);
                }

                // Exporting the two store products puts their two packages in the pool.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(output, "pool")).Length);
            }
        }

        [Fact]
        public async Task InstallersAreCheckedForVersionAndKind()
        {
            using (var e = new EngineFolder())
            {
                // An offline installer is set up as a launcher with bin/suite.dat beside it. The
                // suite file is rewritten below for each case.
                var launcher = Path.Combine(e.Dir("offline"), "Install.exe");
                File.WriteAllText(launcher, "launcher");
                var suiteFile = Path.Combine(e.Dir("offline/bin"), "suite.dat");
                File.WriteAllText(suiteFile, "{\"schemaVersion\":\"1.0\",\"name\":\"s\",\"suiteContents\":[]}");
                // Schema 1.0 with empty suite contents reads as no products.
                Assert.Empty(await Read(e, launcher));
                File.WriteAllText(suiteFile, "{\"schemaVersion\":\"1.1\",\"name\":\"s\",\"suiteContents\":[]}");
                // Schema 1.1 is refused, and the message quotes the version that was found.
                Assert.Contains("'1.1'", (await Assert.ThrowsAsync<IncompatibleInstallerVersionException>(() => Read(e, launcher))).Message);
                File.WriteAllText(suiteFile, "not json");
                await Assert.ThrowsAsync<InvalidInstallerException>(() => Read(e, launcher));

                // Online installers are version-checked too, so schema 2.0 is refused.
                await Assert.ThrowsAsync<IncompatibleInstallerVersionException>(() => Read(e, Exe(e, "new.exe", ("NIPKG_ONLINE_INSTALL", OnlineXml("2.0", SuiteGuid)))));
                // Online XML together with CABINET and RUNPROGRAM resources marks a deprecated
                // installer, and the message names its path.
                var deprecated = Exe(e, "old.exe", ("NIPKG_ONLINE_INSTALL", OnlineXml("1.0", "")), ("CABINET", "cab"), ("RUNPROGRAM", "PreInstall.exe /q"));
                Assert.Contains(deprecated, (await Assert.ThrowsAsync<DeprecatedInstallerException>(() => Read(e, deprecated))).Message);
                // CABINET and RUNPROGRAM without the online XML, and a file that doesn't exist,
                // are both reported as invalid installers.
                await Assert.ThrowsAsync<InvalidInstallerException>(() => Read(e, Exe(e, "other.exe", ("CABINET", "cab"), ("RUNPROGRAM", "Setup.exe"))));
                await Assert.ThrowsAsync<InvalidInstallerException>(() => Read(e, Path.Combine(e.Root, "missing.exe")));

                // A package manager over a root that was never created reports itself as not
                // installed when an installer is read.
                var notInstalled = new PackageDeployment(new PackageManager(Path.Combine(e.Root, "none")));
                await Assert.ThrowsAsync<PackageManagerNotInstalledException>(() => notInstalled.GetDeployableProductsFromInstaller(launcher, CancellationToken.None));
            }
        }
    }
}
