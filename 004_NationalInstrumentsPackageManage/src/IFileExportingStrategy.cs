using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Writes the installer binaries and the package manager's own packages into an exported deployment.
    /// Each step adds its <c>weight</c> to the export's overall progress.
    /// </summary>
    public interface IFileExportingStrategy
    {
        /// <summary>
        /// Prepares the export of the files.
        /// </summary>
        Task Initialize(DeploymentExportInformation exportInfo, double weight);

        /// <summary>
        /// Copies the installer binaries.
        /// </summary>
        Task ExportCommonFiles(DeploymentExportInformation exportInfo, double weight);

        /// <summary>
        /// Exports the package manager's own packages.
        /// </summary>
        Task ExportPackageManagerPackages(DeploymentExportInformation exportInfo, double weight);
    }
}
