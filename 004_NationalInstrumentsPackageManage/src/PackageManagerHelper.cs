using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Package questions the sources ask the package manager: dependencies, the metadata of a package file, the contents of a feed.
    /// </summary>
    internal static class PackageManagerHelper
    {
        /// <summary>
        /// Lists the packages named by <paramref name="packageStrings"/> and the package files, with
        /// all their dependencies.
        /// </summary>
        /// <param name="packageStrings">The package strings of the packages to start from.</param>
        /// <param name="packageFilePaths">The package files to start from.</param>
        /// <param name="installedOnly">Whether only installed packages may meet a dependency.</param>
        /// <param name="includeEulas">Whether EULA packages are listed.</param>
        /// <param name="packageManager">The package manager.</param>
        public static Task<IEnumerable<PackageMetadata>> ListDependenciesAsync(IEnumerable<string> packageStrings, IEnumerable<string> packageFilePaths, bool installedOnly, bool includeEulas, PackageManager packageManager)
        {
            return Task.Run(() => (IEnumerable<PackageMetadata>)packageManager.ListDependencies(packageStrings, packageFilePaths, installedOnly, includeEulas));
        }

        /// <summary>
        /// Reads the metadata of a package file.
        /// </summary>
        public static PackageMetadata GetPackageMetadataFromFile(string packagePath, PackageManager packageManager)
        {
            return packageManager.ReadPackageFile(packagePath);
        }

        /// <summary>
        /// Reads the metadata of a package file on the thread pool.
        /// </summary>
        public static Task<PackageMetadata> GetPackageMetadataFromFileAsync(string packagePath, PackageManager packageManager)
        {
            return Task.Run(() => packageManager.ReadPackageFile(packagePath));
        }

        /// <summary>
        /// Lists the packages of a feed.
        /// </summary>
        public static Task<List<PackageMetadata>> GetRepoContentsAsync(string feedPath, PackageManager packageManager)
        {
            return Task.Run(() => packageManager.ReadFeed(feedPath));
        }
    }
}
