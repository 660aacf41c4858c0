using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Exports the files of a deployment support folder, which mirrors the layout of an installer
    /// (its launcher at the top, the installer binaries under bin): they are copied as they are into
    /// the output folder. The package manager's own packages are copied into the pool and listed in
    /// the feed "package-manager" of the feeds folder.
    /// </summary>
    public abstract class AbstractFilesExporter : IFileExportingStrategy
    {
        private string _deploymentDir;

        /// <summary>
        /// Finds the deployment support folder.
        /// </summary>
        /// <exception cref="NIPkgException">The folder does not exist.</exception>
        public Task Initialize(DeploymentExportInformation exportInfo, double weight)
        {
            return Task.Run(() =>
            {
                _deploymentDir = GetDeploymentDir(exportInfo);
                if (!Directory.Exists(_deploymentDir))
                {
                    throw new NIPkgException(NIPkgResult.NIPkgResultPackageManagerDeploymentSupportFilesDirectoryDoesNotExist, exportInfo.PackageManager);
                }

                exportInfo.ReportOverallCumulativeProgress(weight, GetInitializeProgressString());
            });
        }

        /// <summary>
        /// Copies the files and folders of the deployment support folder into the output folder.
        /// </summary>
        public Task ExportCommonFiles(DeploymentExportInformation exportInfo, double weight)
        {
            return Task.Run(() =>
            {
                CopyFolder(_deploymentDir, exportInfo.OutputDir, exportInfo);
                exportInfo.ReportOverallCumulativeProgress(weight, GetCommonFilesProgressString());
            });
        }

        /// <summary>
        /// Copies the package manager's own packages into the pool and lists them in the feed
        /// "package-manager", unless the options ask for them to be exported partially, in which
        /// case nothing is copied.
        /// </summary>
        public Task ExportPackageManagerPackages(DeploymentExportInformation exportInfo, double weight)
        {
            return Task.Run(() =>
            {
                if (exportInfo.Options?.PackageManagerPackagesOutputType != SourceOutputType.Partial)
                {
                    var ownFeed = exportInfo.PackageManager.OwnPackagesFeed;
                    var files = exportInfo.PackageManager.GetOwnPackages()
                        .Select(package => Path.Combine(ownFeed, package.Filename))
                        .Select(file => CopyFile(file, exportInfo.PoolDir))
                        .ToList();
                    if (files.Count > 0)
                    {
                        exportInfo.PackageManager.IndexFeed(Path.Combine(exportInfo.FeedsDir, exportInfo.GenerateUniqueFeedName("package-manager")), files);
                    }
                }

                exportInfo.ReportOverallCumulativeProgress(weight, GetPackageManagerPackagesProgressString());
            });
        }

        /// <summary>
        /// Returns the deployment support folder.
        /// </summary>
        protected abstract string GetDeploymentDir(DeploymentExportInformation exportInfo);

        /// <summary>
        /// Returns the progress text of <see cref="Initialize"/>.
        /// </summary>
        protected abstract string GetInitializeProgressString();

        /// <summary>
        /// Returns the progress text of <see cref="ExportCommonFiles"/>.
        /// </summary>
        protected abstract string GetCommonFilesProgressString();

        /// <summary>
        /// Returns the progress text of <see cref="ExportPackageManagerPackages"/>.
        /// </summary>
        protected abstract string GetPackageManagerPackagesProgressString();

        private static void CopyFolder(string source, string destination, DeploymentExportInformation exportInfo)
        {
            foreach (var file in Directory.GetFiles(source))
            {
                exportInfo.CancellationToken.ThrowIfCancellationRequested();
                CopyFile(file, destination);
            }

            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(destination, Path.GetFileName(folder)), exportInfo);
            }
        }

        private static string CopyFile(string file, string destinationFolder)
        {
            Directory.CreateDirectory(destinationFolder);
            var destination = Path.Combine(destinationFolder, Path.GetFileName(file));
            File.Copy(file, destination, true);
            return destination;
        }
    }
}
