using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// The source feeds that an export's absolute feeds refer to. Each source feed is copied once
    /// into the pool folder (a snapshot), and the absolute feeds point into those copies, so the
    /// deployment keeps installing the same packages when the source feeds change later.
    /// </summary>
    public class TransactionFeeds
    {
        private readonly DeploymentExportInformation _exportInfo;
        private readonly Dictionary<string, string> _registeredFeeds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _folderNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly SemaphoreSlim _mutex = new SemaphoreSlim(1);

        internal TransactionFeeds(DeploymentExportInformation exportInfo)
        {
            _exportInfo = exportInfo;
        }

        /// <summary>
        /// Starts adding packages to absolute feeds: makes sure the pool folder exists.
        /// </summary>
        public Task Initialize()
        {
            return Task.Run(() => Directory.CreateDirectory(_exportInfo.PoolDir));
        }

        /// <summary>
        /// Ends adding packages to absolute feeds: returns once no feed is being copied any more.
        /// </summary>
        public async Task Terminate()
        {
            await _mutex.WaitAsync().ConfigureAwait(false);
            _mutex.Release();
        }

        /// <summary>
        /// Copies the feed at <paramref name="feedPath"/> into the pool folder, unless it was copied
        /// before during this export, and returns the copy's path relative to the pool folder.
        /// </summary>
        /// <param name="feedPath">The folder of the source feed.</param>
        /// <param name="feedName">The name of the source feed; names the copy (followed by a number when the name is taken).</param>
        public async Task<string> RegisterFeedIfNeeded(string feedPath, string feedName)
        {
            var sourceFolder = Path.GetFullPath(feedPath);
            await _mutex.WaitAsync(_exportInfo.CancellationToken).ConfigureAwait(false);
            try
            {
                if (_registeredFeeds.TryGetValue(sourceFolder, out var registered))
                {
                    return registered;
                }

                if (!Directory.Exists(sourceFolder))
                {
                    throw new DirectoryNotFoundException(sourceFolder);
                }

                var relativePath = feedName;
                for (var i = 2; !_folderNames.Add(relativePath); i++)
                {
                    relativePath = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", feedName, i);
                }

                await Task.Run(() => CopyFolder(sourceFolder, Path.Combine(_exportInfo.PoolDir, relativePath)), _exportInfo.CancellationToken).ConfigureAwait(false);
                _registeredFeeds.Add(sourceFolder, relativePath);
                return relativePath;
            }
            finally
            {
                _mutex.Release();
            }
        }

        private void CopyFolder(string source, string destination)
        {
            Directory.CreateDirectory(destination);
            foreach (var file in Directory.GetFiles(source))
            {
                _exportInfo.CancellationToken.ThrowIfCancellationRequested();
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
            }

            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(destination, Path.GetFileName(folder)));
            }
        }
    }
}
