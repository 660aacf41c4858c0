using System;
using System.Linq;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This exception is thrown when trying to export a <see cref="DeploymentSource"/> from an online store that requires an store configuration and it isn't set.
    /// </summary>
    public class StoreApiNotConfiguredException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StoreApiNotConfiguredException"/> class.
        /// </summary>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public StoreApiNotConfiguredException(PackageManager packageManager, params Exception[] innerExceptions) : base(
                NIPkgResult.NIPkgResultDeploymentStoreApiNotConfigured, packageManager, Enumerable.Empty<string>(), innerExceptions)
        {
        }
    }

    /// <summary>
    /// This exception is thrown when a locator strategy failed to locate a package in the local machine cache (index + installed packages).
    /// </summary>
    public class PackageFromInstalledCacheException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageFromInstalledCacheException"/> class.
        /// </summary>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public PackageFromInstalledCacheException(PackageManager packageManager, params Exception[] innerExceptions) : base(
                NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromCache, packageManager, Enumerable.Empty<string>(), innerExceptions)
        {
        }
    }

    /// <summary>
    /// This exception is thrown when a locator strategy failed to locate a package in any of the available feeds in the machine (https and local).
    /// </summary>
    public class PackageFromAvailableFeedsException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageFromAvailableFeedsException"/> class.
        /// </summary>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public PackageFromAvailableFeedsException(PackageManager packageManager, params Exception[] innerExceptions) : base(
                NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromAvailableFeeds, packageManager, Enumerable.Empty<string>(), innerExceptions)
        {
        }
    }

    /// <summary>
    /// This exception is thrown when a locator strategy failed to locate a package in the download cache.
    /// </summary>
    public class PackageFromDownloadCacheException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageFromDownloadCacheException"/> class.
        /// </summary>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public PackageFromDownloadCacheException(PackageManager packageManager, params Exception[] innerExceptions) : base(
                NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromDownloadCache, packageManager, Enumerable.Empty<string>(), innerExceptions)
        {
        }
    }

    /// <summary>
    /// This exception is thrown when a package provided by a feed could not be located.
    /// </summary>
    public class PackageFromFeedException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageFromFeedException"/> class.
        /// </summary>
        /// <param name="feedUrl">The url of the original feed.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public PackageFromFeedException(string feedUrl, PackageManager packageManager, params Exception[] innerExceptions) : base(
            NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromFeed, packageManager, new[] { feedUrl }, innerExceptions)
        {
        }
    }

    /// <summary>
    /// This exception is thrown when a package provided by an inline package could not be located.
    /// </summary>
    public class PackageFromInlineException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageFromInlineException"/> class.
        /// </summary>
        /// <param name="packageFile">The file which listed the packages.</param>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public PackageFromInlineException(string packageFile, PackageManager packageManager, params Exception[] innerExceptions) : base(
                NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromInline, packageManager, new[] { packageFile }, innerExceptions)
        {
        }
    }

    /// <summary>
    /// This exception is thrown when a package could not be locate in the original feed used to create the source.
    /// </summary>
    public class PackageFromOriginalSourceException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageFromOriginalSourceException"/> class.
        /// </summary>
        /// <param name="packageManager">The current <see cref="PackageManager"/> instance.</param>
        /// <param name="innerExceptions">An array of <see cref="Exception"/> with the possible causes.</param>
        public PackageFromOriginalSourceException(PackageManager packageManager, params Exception[] innerExceptions) : base(
            NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromOriginalSource, packageManager, Enumerable.Empty<string>(), innerExceptions)
        {
        }
    }
}
