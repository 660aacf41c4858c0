using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Everything the steps of one export share: the package manager, the folders written, the
    /// options, the store, the overall progress, the events and the cancellation token.
    /// The exported folder holds bin (installer binaries and the suite file), feeds (the feeds
    /// written by the export) and pool (the package files).
    /// </summary>
    public class DeploymentExportInformation : IFeedLocatorInformation
    {
        /// <summary>
        /// The name of the suite definition file written into <see cref="BinDir"/>.
        /// </summary>
        public const string SuiteDefinitionFileName = "suite.dat";

        private readonly IProgress<ExportProgress> _progressReporter;
        private readonly EventHandler<ExportedPackageEventArgs> _packageExported;
        private readonly EventHandler<ExportedPackageEventArgs> _eulaExported;
        private readonly EventHandler<ProxyAuthenticationRequiredEventArgs> _proxyAuthenticationRequired;
        private readonly object _progressLock = new object();
        private readonly HashSet<string> _feedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private double _overallProgress;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentExportInformation"/> class.
        /// </summary>
        /// <param name="packageManager">The package manager used for package operations.</param>
        /// <param name="outputDir">The folder the deployment is exported into.</param>
        /// <param name="progressReporter">Receives the overall progress; may be null.</param>
        /// <param name="cancellationToken">Cancels the export.</param>
        /// <param name="packageExported">Raised for each package file exported; may be null.</param>
        /// <param name="eulaExported">Raised for each EULA package exported; may be null.</param>
        /// <param name="proxyAuthenticationRequired">Asked when a proxy needs authentication; may be null.</param>
        public DeploymentExportInformation(
            PackageManager packageManager,
            string outputDir,
            IProgress<ExportProgress> progressReporter,
            CancellationToken cancellationToken,
            EventHandler<ExportedPackageEventArgs> packageExported,
            EventHandler<ExportedPackageEventArgs> eulaExported,
            EventHandler<ProxyAuthenticationRequiredEventArgs> proxyAuthenticationRequired)
        {
            PackageManager = packageManager;
            OutputDir = outputDir;
            _progressReporter = progressReporter;
            CancellationToken = cancellationToken;
            _packageExported = packageExported;
            _eulaExported = eulaExported;
            _proxyAuthenticationRequired = proxyAuthenticationRequired;
            TransactionFeeds = new TransactionFeeds(this);
        }

        /// <summary>
        /// Gets the package manager used for package operations.
        /// </summary>
        public PackageManager PackageManager { get; }

        /// <summary>
        /// Gets the folder the deployment is exported into.
        /// </summary>
        public string OutputDir { get; }

        /// <summary>
        /// Gets the folder of the installer binaries and the suite definition file.
        /// </summary>
        public string BinDir => Path.Combine(OutputDir, "bin");

        /// <summary>
        /// Gets the folder of the feeds written by the export.
        /// </summary>
        public string FeedsDir => Path.Combine(OutputDir, "feeds");

        /// <summary>
        /// Gets the folder the package files are exported into.
        /// </summary>
        public string PoolDir => Path.Combine(OutputDir, "pool");

        /// <summary>
        /// Gets the token that cancels the export.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Gets or sets the options of the deployment.
        /// </summary>
        public PackageDeploymentOptions Options { get; set; }

        /// <summary>
        /// Gets or sets the folder that keeps a copy of each package downloaded.
        /// </summary>
        public string DownloadCacheDirectory { get; set; }

        /// <summary>
        /// Gets or sets the store, or null when none is connected.
        /// </summary>
        public StoreApi StoreApi { get; set; }

        /// <summary>
        /// Gets or sets whether store lookups are skipped.
        /// </summary>
        public bool SkipStoreSearch { get; set; }

        /// <summary>
        /// Gets the source feeds that the exported absolute feeds refer to.
        /// </summary>
        public TransactionFeeds TransactionFeeds { get; }

        /// <summary>
        /// Returns <paramref name="feedName"/>, or, when that name was already given out during
        /// this export, the name followed by the first free number ("name-2", "name-3", ...).
        /// </summary>
        public string GenerateUniqueFeedName(string feedName)
        {
            lock (_feedNames)
            {
                var name = feedName;
                for (var i = 2; !_feedNames.Add(name); i++)
                {
                    name = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", feedName, i);
                }

                return name;
            }
        }

        /// <summary>
        /// Reports the overall progress reached so far with a new text.
        /// </summary>
        public void ReportOverallProgress(string text)
        {
            ReportOverallCumulativeProgress(0, text);
        }

        /// <summary>
        /// Adds <paramref name="progress"/> to the overall progress (0 to 1) and reports it with the text.
        /// </summary>
        public void ReportOverallCumulativeProgress(double progress, string text)
        {
            ExportProgress report;
            lock (_progressLock)
            {
                _overallProgress = Math.Min(1.0, _overallProgress + progress);
                report = new ExportProgress { Percentage = _overallProgress, Text = text };
            }

            _progressReporter?.Report(report);
        }

        /// <summary>
        /// Forwards a proxy authentication request of the package manager to the deployment's handler.
        /// </summary>
        public void PackageManager_ProxyAuthenticationRequired(object sender, Core.ProxyAuthenticationRequiredEventArgs e)
        {
            var args = new ProxyAuthenticationRequiredEventArgs { ProxyUrl = e.ProxyUrl, Handled = e.Handled };
            _proxyAuthenticationRequired?.Invoke(sender, args);
            e.Handled = args.Handled;
        }

        /// <summary>
        /// Forwards a proxy authentication request of the store to the deployment's handler.
        /// </summary>
        public void StoreApi_ProxyAuthenticationRequired(object sender, ProxyAuthenticationRequiredEventArgs e)
        {
            _proxyAuthenticationRequired?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises the deployment's PackageExported event, or its EulaExported event for a EULA package.
        /// </summary>
        internal void OnPackageExported(object sender, PackageMetadata package, string filePath)
        {
            var handler = package.Plugin == NIPkgPlugin.Eula ? _eulaExported : _packageExported;
            handler?.Invoke(sender, new ExportedPackageEventArgs(package, filePath));
        }
    }
}
