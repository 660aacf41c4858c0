using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// What a package locator strategy needs to find the feeds of a package.
    /// </summary>
    public interface IFeedLocatorInformation
    {
        /// <summary>
        /// Gets the package manager used for package operations.
        /// </summary>
        PackageManager PackageManager { get; }

        /// <summary>
        /// Gets the store, or null when none is connected.
        /// </summary>
        StoreApi StoreApi { get; }

        /// <summary>
        /// Gets whether store lookups are skipped.
        /// </summary>
        bool SkipStoreSearch { get; }

        /// <summary>
        /// Returns a feed name not yet given out during this export, based on <paramref name="feedName"/>.
        /// </summary>
        string GenerateUniqueFeedName(string feedName);
    }
}
