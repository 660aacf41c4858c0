// Stand-in for the package-manager engine: the session object, over local folders and text files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NationalInstruments.PackageManagement.Core
{
    /// <summary>
    /// The engine's session. Everything lives under one root folder: the environment variable
    /// NIPKG_STANDIN_ROOT, else $HOME/.nipkg-standin (a constructor can also name it):
    /// <list type="bullet">
    /// <item>feeds.conf: the configured feeds, one "name=location" a line (folder path or file: URI; '#' starts a comment).</item>
    /// <item>installed: the state file, one stanza per installed package (Package, Version, Architecture, Filename, Depends, Plugin, SourceFeed, ...).</item>
    /// <item>cache/: the local package cache, package files of installed packages.</item>
    /// <item>downloads/: the default download cache folder.</item>
    /// <item>self/: a feed of the engine's own packages.</item>
    /// </list>
    /// The engine counts as installed when the root folder exists. The formats of feeds and
    /// package files are described on <see cref="ControlFile"/>.
    /// </summary>
    public class PackageManager : IDisposable
    {
        public const string RootVariable = "NIPKG_STANDIN_ROOT";

        public PackageManager()
            : this(Environment.GetEnvironmentVariable(RootVariable))
        {
        }

        /// <summary>Uses <paramref name="rootDirectory"/> as the root folder (null or empty: the default).</summary>
        public PackageManager(string rootDirectory)
        {
            if (string.IsNullOrEmpty(rootDirectory))
            {
                var home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                rootDirectory = Path.Combine(home, ".nipkg-standin");
            }
            RootDirectory = Path.GetFullPath(rootDirectory);
        }

        public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired;
        public event EventHandler<FeedConfigurationAvailableEventArgs> FeedConfigurationAvailable;
        public event EventHandler<PackageMetadataEventArgs> PackageMetadataAvailable;

        public string RootDirectory { get; }
        public string FeedsFile => Path.Combine(RootDirectory, "feeds.conf");
        public string InstalledFile => Path.Combine(RootDirectory, "installed");
        public string CacheDirectory => Path.Combine(RootDirectory, "cache");
        public string DownloadCacheDirectory => Path.Combine(RootDirectory, "downloads");
        public string OwnPackagesFeed => Path.Combine(RootDirectory, "self");

        /// <summary>Client name and version given to <see cref="InitializeSession"/>.</summary>
        public string ClientName { get; private set; }
        public string ClientVersion { get; private set; }

        public void InitializeSession(string clientName, string clientVersion)
        {
            ClientName = clientName;
            ClientVersion = clientVersion;
        }

        public bool IsInstalled() => Directory.Exists(RootDirectory);

        public void Dispose()
        {
        }

        public string GetErrorDescription(NIPkgResult result, CultureInfo culture) => NIPkgMessages.Template(result);

        public bool CompareVersions(string version1, NIPkgCompareOperatorType op, string version2) =>
            ControlFile.CompareVersions(version1, version2) == 0;

        #region Requests

        /// <summary>Copies the packages, found in the configured feeds, into <paramref name="outputDir"/>.</summary>
        public PackageManagerRequest DownloadPackage(IEnumerable<string> packageStrings, string outputDir) =>
            new PackageManagerRequest(request => Download(packageStrings, GetConfiguredFeeds().Select(f => f.Uri), true, outputDir, request));

        /// <summary>Copies the packages, found in the given feeds only, into <paramref name="outputDir"/>.</summary>
        public PackageManagerRequest DownloadPackage(IEnumerable<string> packageStrings, IEnumerable<string> feeds, string outputDir) =>
            new PackageManagerRequest(request => Download(packageStrings, feeds, false, outputDir, request));

        /// <summary>Copies the packages found in the local package cache into <paramref name="outputDir"/>; a package not there is left out.</summary>
        public PackageManagerRequest GetFromCache(IEnumerable<string> packageStrings, string outputDir) =>
            new PackageManagerRequest(request =>
            {
                var cached = Directory.Exists(CacheDirectory)
                    ? Directory.GetFiles(CacheDirectory, "*.nipkg").Select(TryReadPackageFile).Where(p => p != null).ToList()
                    : new List<PackageMetadata>();
                foreach (var id in packageStrings.Select(PackageId.Parse))
                {
                    var package = cached.FirstOrDefault(id.Matches);
                    if (package != null)
                    {
                        request.AddFile(CopyInto(Path.Combine(CacheDirectory, package.Filename), outputDir));
                    }
                }
            });

        /// <summary>Raises <see cref="FeedConfigurationAvailable"/> once per configured feed that holds one of the packages.</summary>
        public PackageManagerRequest ListSourceFeedsForAvailablePackages(IEnumerable<string> packageStrings, NIPkgTransactionFlag flags, object context) =>
            new PackageManagerRequest(request =>
            {
                var ids = packageStrings.Select(PackageId.Parse).ToList();
                foreach (var feed in GetConfiguredFeeds())
                {
                    if (TryReadFeed(feed.Uri).Any(p => ids.Any(id => id.Matches(p))))
                    {
                        FeedConfigurationAvailable?.Invoke(this, new FeedConfigurationAvailableEventArgs { FeedConfiguration = feed, Context = context });
                    }
                }
            });

        /// <summary>
        /// Raises <see cref="PackageMetadataAvailable"/> for the installed packages of that name (or
        /// that provide it); when none is installed, for the packages of that name in the configured feeds.
        /// </summary>
        public PackageManagerRequest GetProviders(string packageName) =>
            new PackageManagerRequest(request =>
            {
                bool Provides(PackageMetadata p) => p.PackageName == packageName
                    || ControlFile.ParseDepends(p.GetAttribute("Provides", CultureInfo.InvariantCulture)).Any(a => a[0].Item1 == packageName);
                var providers = GetInstalledPackages().Where(Provides).ToList();
                if (providers.Count == 0)
                {
                    providers = GetAvailablePackages().Where(Provides).ToList();
                }
                providers.ForEach(p => PackageMetadataAvailable?.Invoke(this, new PackageMetadataEventArgs { PackageMetadata = p }));
            });

        /// <summary>Raises <see cref="PackageMetadataAvailable"/> for every package of the feeds.</summary>
        public PackageManagerRequest GetPackagesFromFeed(IEnumerable<string> feeds, object context = null) =>
            new PackageManagerRequest(request =>
            {
                foreach (var package in feeds.SelectMany(ReadFeed).ToList())
                {
                    PackageMetadataAvailable?.Invoke(this, new PackageMetadataEventArgs { PackageMetadata = package, Context = context });
                }
            });

        /// <summary>Makes the folder an empty feed (an empty index), unless it is one already.</summary>
        public PackageManagerRequest CreateFeed(string feedPath) =>
            new PackageManagerRequest(request =>
            {
                Directory.CreateDirectory(feedPath);
                var index = Path.Combine(feedPath, ControlFile.IndexFileName);
                if (!File.Exists(index))
                {
                    File.WriteAllText(index, string.Empty);
                }
            });

        /// <summary>
        /// Adds index entries to the feed whose Filename points at the package file in the referenced
        /// feed, without copying it. A relative feed path is taken from the pool folder, which is
        /// "pool" beside the feed's parent folder (&lt;out&gt;/feeds/&lt;feed&gt; gives &lt;out&gt;/pool).
        /// </summary>
        public PackageManagerRequest AddPackagesAbsoluteReferenceToFeed(string feedPath, IEnumerable<PackageFeedReference> references) =>
            new PackageManagerRequest(request =>
            {
                var feed = Path.GetFullPath(feedPath);
                var pool = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(feed)), "pool");
                var added = new List<PackageMetadata>();
                foreach (var reference in references)
                {
                    var sourceFeed = Path.IsPathRooted(reference.FeedPathRelativeToPool)
                        ? reference.FeedPathRelativeToPool
                        : Path.Combine(pool, reference.FeedPathRelativeToPool);
                    var package = FindIn(ReadFeed(sourceFeed), reference.Package)
                        ?? throw NotFound(reference.Package);
                    var file = Path.Combine(ControlFile.FeedFolder(sourceFeed), package.Filename);
                    added.Add(Strip(package).With("Filename", ControlFile.RelativePath(feed, file)));
                }
                AddToIndex(feed, added);
            });

        #endregion

        #region Helpers for the deployment library's own code (not requests)

        /// <summary>Reads the metadata of a package file; Filename is the file's name.</summary>
        public PackageMetadata ReadPackageFile(string packagePath) => ControlFile.ReadPackageFile(packagePath);

        /// <summary>
        /// Reads the packages of a feed (folder path or file: URI). Each carries the attribute
        /// SourceFeed = the feed as given, and Filename relative to the feed folder.
        /// </summary>
        public List<PackageMetadata> ReadFeed(string feed)
        {
            var folder = ControlFile.FeedFolder(feed);
            var index = folder == null ? null : Path.Combine(folder, ControlFile.IndexFileName);
            if (index == null || !File.Exists(index))
            {
                throw new NIPkgException(NIPkgResult.FeedNotFound, this, new[] { feed });
            }
            return ControlFile.ReadStanzaFile(index)
                .Select(p => p.GetAttribute("SourceFeed", CultureInfo.InvariantCulture) == null ? p.With("SourceFeed", feed) : p)
                .ToList();
        }

        /// <summary>
        /// Indexes package files as a feed: the folder becomes a feed (made if needed) whose index
        /// lists each file, with Filename relative to the folder, so the files may lie elsewhere
        /// (e.g. a pool folder). Entries of the same package already there are replaced. With no
        /// files given, all *.nipkg files in the folder are indexed.
        /// </summary>
        public void IndexFeed(string feedPath, IEnumerable<string> packageFiles = null)
        {
            Directory.CreateDirectory(feedPath);
            var files = packageFiles ?? Directory.GetFiles(feedPath, "*.nipkg");
            AddToIndex(Path.GetFullPath(feedPath), files.Select(f => ReadPackageFile(f).With("Filename", ControlFile.RelativePath(feedPath, f))).ToList());
        }

        /// <summary>The configured feeds, from feeds.conf.</summary>
        public List<FeedConfiguration> GetConfiguredFeeds()
        {
            if (!File.Exists(FeedsFile))
            {
                return new List<FeedConfiguration>();
            }
            return File.ReadAllLines(FeedsFile)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#", StringComparison.Ordinal) && line.Contains("="))
                .Select(line => new FeedConfiguration { Name = line.Substring(0, line.IndexOf('=')).Trim(), Uri = line.Substring(line.IndexOf('=') + 1).Trim() })
                .ToList();
        }

        /// <summary>The installed packages, from the state file.</summary>
        public List<PackageMetadata> GetInstalledPackages() => ControlFile.ReadStanzaFile(InstalledFile);

        /// <summary>The packages of all configured feeds (feeds that cannot be read are skipped).</summary>
        public List<PackageMetadata> GetAvailablePackages() => GetConfiguredFeeds().SelectMany(f => TryReadFeed(f.Uri)).ToList();

        /// <summary>The engine's own packages: the packages of the feed <see cref="OwnPackagesFeed"/> (none when it is missing).</summary>
        public List<PackageMetadata> GetOwnPackages() => TryReadFeed(OwnPackagesFeed);

        /// <summary>
        /// Dependency closure. Starts from the packages named by the package strings (installed
        /// first, else the highest version available) and from the package files, and follows
        /// Depends: a dependency is met by a package already in the list, else an installed one,
        /// else (unless <paramref name="installedOnly"/>) the highest available version that fits.
        /// With <paramref name="installedOnly"/> a dependency not installed is skipped; otherwise it
        /// is an error. EULA packages (Plugin: eula) are left out unless <paramref name="includeEulas"/>.
        /// The result holds the starting packages too; those from files have Filename = the file name.
        /// With <paramref name="feeds"/> given, packages come from those feeds only (installed ones are not used).
        /// </summary>
        public List<PackageMetadata> ListDependencies(IEnumerable<string> packageStrings, IEnumerable<string> packageFiles, bool installedOnly, bool includeEulas, IEnumerable<string> feeds = null)
        {
            var installed = feeds != null ? new List<PackageMetadata>() : GetInstalledPackages();
            var available = feeds != null ? feeds.SelectMany(ReadFeed).ToList() : installedOnly ? new List<PackageMetadata>() : GetAvailablePackages();
            var result = new List<PackageMetadata>();
            var pending = new Queue<PackageMetadata>();
            foreach (var id in (packageStrings ?? Enumerable.Empty<string>()).Select(PackageId.Parse))
            {
                pending.Enqueue(FindIn(installed, id) ?? FindIn(available, id) ?? throw NotFound(id));
            }
            foreach (var file in packageFiles ?? Enumerable.Empty<string>())
            {
                pending.Enqueue(ReadPackageFile(file));
            }
            while (pending.Count > 0)
            {
                var package = pending.Dequeue();
                if (result.Any(p => p.PackageName == package.PackageName) || (package.Plugin == NIPkgPlugin.Eula && !includeEulas))
                {
                    continue;
                }
                result.Add(package);
                foreach (var alternatives in ControlFile.ParseDepends(package.GetAttribute("Depends", CultureInfo.InvariantCulture)))
                {
                    bool Fits(PackageMetadata p) => alternatives.Any(a => a.Item1 == p.PackageName && ControlFile.Satisfies(p.Version, a.Item2, a.Item3));
                    if (result.Concat(pending).Any(Fits))
                    {
                        continue;
                    }
                    var match = installed.FirstOrDefault(Fits) ?? available.Where(Fits).OrderByDescending(p => p.Version, VersionComparer).FirstOrDefault();
                    if (match != null)
                    {
                        pending.Enqueue(match);
                    }
                    else if (!installedOnly)
                    {
                        var wanted = string.Join(" | ", alternatives.Select(a => a.Item2 == null ? a.Item1 : string.Format(CultureInfo.InvariantCulture, "{0} ({1} {2})", a.Item1, a.Item2, a.Item3)));
                        throw new NIPkgException(NIPkgResult.DeploymentFactory_CannotFindDependencyException, this, new[] { wanted + " needed by " + package });
                    }
                }
            }
            return result;
        }

        #endregion

        private static readonly IComparer<string> VersionComparer = Comparer<string>.Create(ControlFile.CompareVersions);

        private void Download(IEnumerable<string> packageStrings, IEnumerable<string> feeds, bool skipUnreadableFeeds, string outputDir, PackageManagerRequest request)
        {
            var feedList = feeds.ToList();
            foreach (var id in packageStrings.Select(PackageId.Parse))
            {
                string file = null;
                foreach (var feed in feedList)
                {
                    var package = FindIn(skipUnreadableFeeds ? TryReadFeed(feed) : ReadFeed(feed), id);
                    if (package != null)
                    {
                        file = Path.Combine(ControlFile.FeedFolder(feed), package.Filename);
                        break;
                    }
                }
                request.AddFile(CopyInto(file ?? throw NotFound(id), outputDir));
            }
        }

        private List<PackageMetadata> TryReadFeed(string feed)
        {
            try
            {
                return ReadFeed(feed);
            }
            catch (NIPkgException)
            {
                return new List<PackageMetadata>();
            }
        }

        private static PackageMetadata TryReadPackageFile(string file)
        {
            try
            {
                return ControlFile.ReadPackageFile(file);
            }
            catch (NIPkgException)
            {
                return null;
            }
        }

        /// <summary>The matching package; with no version asked, the highest version.</summary>
        private static PackageMetadata FindIn(IEnumerable<PackageMetadata> packages, PackageId id) =>
            packages.Where(id.Matches).OrderByDescending(p => p.Version, VersionComparer).FirstOrDefault();

        private NIPkgException NotFound(PackageId id) =>
            new NIPkgException(NIPkgResult.NIPkgResultDeploymentCouldNotLocatePackage, this, new[] { id.PackageName, id.Version, id.Architecture });

        /// <summary>Index entries carry no SourceFeed of the feed they were read from.</summary>
        private static PackageMetadata Strip(PackageMetadata package) =>
            new PackageMetadata(package.Fields.Where(f => !f.Key.Equals("SourceFeed", StringComparison.OrdinalIgnoreCase)).ToDictionary(f => f.Key, f => f.Value));

        private static string CopyInto(string file, string outputDir)
        {
            Directory.CreateDirectory(outputDir);
            var destination = Path.GetFullPath(Path.Combine(outputDir, Path.GetFileName(file)));
            if (!string.Equals(Path.GetFullPath(file), destination, StringComparison.Ordinal))
            {
                File.Copy(file, destination, true);
            }
            return destination;
        }

        private static readonly object IndexLock = new object();

        private static void AddToIndex(string feed, List<PackageMetadata> added)
        {
            lock (IndexLock)
            {
                var index = Path.Combine(feed, ControlFile.IndexFileName);
                var entries = ControlFile.ReadStanzaFile(index)
                    .Where(e => !added.Any(a => a.ToString() == e.ToString()))
                    .Concat(added.Select(Strip));
                ControlFile.WriteStanzaFile(index, entries.ToList());
            }
        }
    }
}
