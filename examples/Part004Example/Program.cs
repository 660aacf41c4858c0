/*
 * Runs one of two commands against the package deployment library: export builds a deployment from
 * package files or feed packages and writes it into a folder, and products lists the products an
 * installer defines. For export, the feed is listed once up front. Each package argument is then
 * resolved either as an existing file or as a name looked up in that listing, wrapped in a source
 * chosen by the kind argument, and added as a product. Any exception from either command is caught
 * in Main and printed as one line with its inner exceptions, giving exit code 1; unrecognised
 * arguments print the usage and give 2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Deployment;

/// <summary>
/// Exports a deployment of packages into a folder, or lists the products of an installer.
/// </summary>
internal static class Program
{
    private const string Usage =
        "usage: Part004Example export <outputDir> <feedDir> <kind> <package>...\n" +
        "         kind: inline | inline-deps (package files), deps | installed | partial | absolute (name[=version])\n" +
        "       Part004Example products <installer file (the launcher at the top of an installer folder)> [<store locator URI> <key>]";

    private static int Main(string[] args)
    {
        try
        {
            // Five arguments is the minimum because export needs the command, output folder, feed
            // folder, kind and at least one package.
            if (args.Length >= 5 && args[0] == "export")
            {
                Export(args[1], args[2], args[3], args.Skip(4).ToList()).GetAwaiter().GetResult();
                return 0;
            }

            // Either the installer alone (2 arguments) or the installer plus a locator URI and key
            // (4); three arguments fall through to the usage text.
            if ((args.Length == 2 || args.Length == 4) && args[0] == "products")
            {
                // An online installer is looked up in the store named by the locator URI and key.
                var options = new PackageDeploymentOptions(storeApiConfiguration: args.Length == 4 ? new StoreApiConfiguration(new Uri(args[2]), args[3], false, "Part004Example") : null);
                ListProducts(args[1], options).GetAwaiter().GetResult();
                return 0;
            }

            Console.Error.WriteLine(Usage);
            return 2;
        }
        catch (Exception ex)
        {
            // Flatten lists the chain of messages, so an AggregateException holding an IOException
            // with an inner exception prints "io message / inner message".
            Console.Error.WriteLine("failed: " + string.Join(" / ", Flatten(ex).Select(e => e.Message)));
            return 1;
        }
    }

    private static async Task Export(string outputDir, string feedDir, string kind, List<string> packages)
    {
        using (var packageManager = new PackageManager())
        using (var deployment = new PackageDeployment("Example deployment", "Exported by Part004Example", null, packageManager))
        {
            // The feed is listed once so that FindInFeed and the absolute kind both work from the
            // same package list.
            var feedPackages = await ListFeed(packageManager, feedDir);
            foreach (var package in packages)
            {
                // An argument naming an existing file gets a null id and is used as a path by the
                // inline kinds; any other argument is resolved as "name[=version]" against the
                // feed listing.
                var id = File.Exists(package) ? null : FindInFeed(feedPackages, package);
                deployment.AddProduct(CreateProduct(kind, package, id, feedDir, feedPackages, packageManager));
            }

            // The handlers are attached before Export runs so that every exported package and EULA
            // is printed as it happens.
            deployment.PackageExported += (sender, e) => Console.WriteLine("  exported " + e.Package + " -> " + e.FilePath);
            deployment.EulaExported += (sender, e) => Console.WriteLine("  EULA " + e.Package + " -> " + e.FilePath);
            await deployment.Export(outputDir, new ConsoleProgress(), CancellationToken.None);

            Console.WriteLine("Exported into " + Path.GetFullPath(outputDir) + ":");
            // Ordinal ordering keeps the listing the same whatever the current culture.
            foreach (var file in Directory.GetFiles(outputDir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                // Directory.GetFiles returns paths that begin with the folder as given, so cutting
                // outputDir.Length characters leaves the relative part: "out/bin/suite.dat"
                // becomes "bin/suite.dat".
                Console.WriteLine("  " + file.Substring(outputDir.Length).TrimStart('/', '\\'));
            }

            // File.ReadAllText throws if the export wrote no suite definition into bin, and Main
            // reports that as a failure.
            Console.WriteLine("bin/suite.dat: " + File.ReadAllText(Path.Combine(outputDir, "bin", DeploymentExportInformation.SuiteDefinitionFileName)));
        }
    }

    /// <summary>
    /// The product name comes from the source's main package; a PartialSource becomes a
    /// PartialProduct, every other source a SelfContainedProduct, and both get major version "1".
    /// </summary>
    private static DeployableProduct CreateProduct(string kind, string package, PackageId id, string feedDir, List<PackageMetadata> feedPackages, PackageManager packageManager)
    {
        var source = CreateSource(kind, package, id, feedDir, feedPackages, packageManager);
        var name = source.GetMainPackage().PackageName;
        var description = kind + " export of " + package;
        return source is PartialSource partial
            ? new PartialProduct(name, description, "1", partial)
            : (DeployableProduct)new SelfContainedProduct(name, description, "1", source);
    }

    /// <summary>
    /// The two inline kinds take the package argument as a file path; the other four take the id
    /// resolved from the feed. An unknown kind throws ArgumentException, which Main prints with the
    /// usage text and exit code 1, not 2.
    /// </summary>
    private static DeploymentSource CreateSource(string kind, string package, PackageId id, string feedDir, List<PackageMetadata> feedPackages, PackageManager packageManager)
    {
        switch (kind)
        {
            case "inline":
                return new InlinePackageSource(package, packageManager);
            case "inline-deps":
                return new InlinePackageDependenciesSource(package, packageManager);
            case "deps":
                return new FeedDependenciesSource(id, feedDir);
            case "installed":
                return new InstalledPackageDependenciesSource(id);
            case "partial":
                // The feed path is made absolute here, resolved against the working directory at
                // this point.
                return new PartialSource(id, Path.GetFullPath(feedDir));
            case "absolute":
                return new FeedSnapshotSource(id, feedDir, feedPackages);
            default:
                throw new ArgumentException("unknown kind " + kind + "\n" + Usage);
        }
    }

    /// <summary>
    /// Without store settings in the options only a local installer can be read; with them an
    /// online installer is looked up in the store.
    /// </summary>
    private static async Task ListProducts(string installerPath, PackageDeploymentOptions options)
    {
        using (var deployment = new PackageDeployment(options: options))
        {
            foreach (var product in await deployment.GetDeployableProductsFromInstaller(installerPath, CancellationToken.None))
            {
                var definition = product.ProductDefinition;
                Console.WriteLine("{0} {1} - {2} (main package {3} {4} {5})", definition.Name, definition.MajorVersion, definition.ShortDescription, definition.PackageName, definition.PackageVersion, definition.Architecture);
                // Only DynamicProduct products print feed lines; any other product prints just its
                // definition.
                foreach (var feed in (product as DynamicProduct)?.Source.FeedPaths ?? Enumerable.Empty<string>())
                {
                    Console.WriteLine("  feed " + feed);
                }
            }
        }
    }

    /// <summary>Lists the packages of a feed with the package manager's GetPackagesFromFeed request.</summary>
    private static async Task<List<PackageMetadata>> ListFeed(PackageManager packageManager, string feedDir)
    {
        // Results arrive through the PackageMetadataAvailable event rather than as a return value,
        // so they are collected into this list while the request runs.
        var packages = new List<PackageMetadata>();
        // A fresh object identifies this request, so events raised on the same manager for other
        // requests are ignored by the handler.
        var context = new object();
        EventHandler<PackageMetadataEventArgs> handler = (sender, e) =>
        {
            if (e.Context == context)
            {
                packages.Add(e.PackageMetadata);
            }
        };
        packageManager.PackageMetadataAvailable += handler;
        try
        {
            using (var request = packageManager.GetPackagesFromFeed(new[] { Path.GetFullPath(feedDir) }, context))
            {
                // WaitUntilRequestCompletes blocks, so it runs on the thread pool and the caller
                // awaits it instead of blocking.
                await Task.Run(() => request.WaitUntilRequestCompletes());
            }
        }
        finally
        {
            // Removing the handler in finally stops it from adding to the returned list once the
            // method has ended, including after a failed request.
            packageManager.PackageMetadataAvailable -= handler;
        }

        return packages;
    }

    /// <summary>The package "name[=version]" as found in the feed, or as given when the feed does not hold it.</summary>
    private static PackageId FindInFeed(List<PackageMetadata> feedPackages, string package)
    {
        // "Pkg=1.2" gives name "Pkg" and version "1.2"; "Pkg" gives a null version, which matches
        // any version; in "a=b=c" only "b" is used as the version.
        var parts = package.Split('=');
        var version = parts.Length > 1 ? parts[1] : null;
        // LastOrDefault picks the last match in listing order when several versions or
        // architectures match.
        var found = feedPackages.LastOrDefault(p => p.PackageName == parts[0] && (version == null || p.Version == version));
        // A package the feed does not hold keeps the version as given, possibly null, with an
        // empty architecture.
        return found != null ? new PackageId(found.PackageName, found.Version, found.Architecture) : new PackageId(parts[0], version, string.Empty);
    }

    private static IEnumerable<Exception> Flatten(Exception ex)
    {
        // An AggregateException itself is left out and each of its inner exceptions is flattened;
        // any other exception is listed, followed by the flattened chain of its InnerException.
        var inner = (ex as AggregateException)?.InnerExceptions ?? (ex.InnerException == null ? Enumerable.Empty<Exception>() : new[] { ex.InnerException });
        return (ex is AggregateException ? Enumerable.Empty<Exception>() : new[] { ex }).Concat(inner.SelectMany(Flatten));
    }

    /// <summary>Prints the progress as it comes, on the reporting thread.</summary>
    private sealed class ConsoleProgress : IProgress<ExportProgress>
    {
        /// <summary>
        /// P0 multiplies by 100 and drops decimals, so 0.5 shows as 50% in en-US, padded to at
        /// least 4 characters.
        /// </summary>
        public void Report(ExportProgress value) => Console.WriteLine("{0,4:P0} {1}", value.Percentage, value.Text);
    }

    /// <summary>
    /// A package with its dependencies (from the installed packages and the package manager's
    /// feeds), whose package files are taken from the given feed.
    /// </summary>
    private sealed class FeedDependenciesSource : PackageDependenciesSource
    {
        /// <summary>
        /// The feed path is made absolute at construction, so a later change of working directory
        /// does not change where package files are looked up.
        /// </summary>
        public FeedDependenciesSource(PackageId mainPackage, string feedDir)
            : base(mainPackage, SourceOutputType.SelfContained)
        {
            AvailableDependencies = true;
            PackageLocatorStrategies.Add(new PackageFromFeedStrategy(Path.GetFullPath(feedDir)));
        }
    }

    /// <summary>
    /// A source whose packages, all those of a feed, are added to a new feed that refers to a snapshot of that feed.
    /// </summary>
    private sealed class FeedSnapshotSource : AbsoluteFeedsSource
    {
        private readonly PackageId _mainPackage;

        /// <summary>
        /// Every package of the listed feed is added to ProvidedPackages, not only the main package
        /// and its dependencies.
        /// </summary>
        public FeedSnapshotSource(PackageId mainPackage, string feedDir, List<PackageMetadata> feedPackages)
        {
            _mainPackage = mainPackage;
            PackageLocatorStrategies.Add(new PackageFromFeedStrategy(Path.GetFullPath(feedDir)));
            ProvidedPackages.AddRange(feedPackages);
        }

        /// <summary>
        /// The main package is the id given to the constructor, which CreateProduct uses for the
        /// product name.
        /// </summary>
        public override PackageId GetMainPackage() => _mainPackage;
    }
}
