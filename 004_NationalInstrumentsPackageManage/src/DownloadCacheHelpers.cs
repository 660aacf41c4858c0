using System.IO;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// The download cache: a folder that keeps a copy of every package an export downloads, so
    /// later exports find it there (<see cref="PackageFromDownloadCacheStrategy"/>).
    /// </summary>
    internal static class DownloadCacheHelpers
    {
        /// <summary>
        /// Returns the download cache folder of the options, or else the package manager's own.
        /// </summary>
        public static string GetDownloadCacheDirectory(DeploymentExportInformation exportInfo)
        {
            if (!string.IsNullOrEmpty(exportInfo.Options?.DownloadCacheDirectory))
            {
                return exportInfo.Options.DownloadCacheDirectory;
            }

            return exportInfo.PackageManager.DownloadCacheDirectory;
        }

        /// <summary>
        /// Copies a downloaded package file into the download cache, keeping its file name.
        /// </summary>
        public static void CopyPackageToDownloadCache(string packageFile, DeploymentExportInformation exportInfo)
        {
            Directory.CreateDirectory(exportInfo.DownloadCacheDirectory);
            File.Copy(packageFile, Path.Combine(exportInfo.DownloadCacheDirectory, Path.GetFileName(packageFile)), true);
        }
    }
}
