using System;
using System.Collections.Generic;
using Microsoft.Win32;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This class exports files that are installed along with NI Package Manager,
    /// using the directory specified in the registry.
    /// </summary>
    internal class InstalledFilesExporter : AbstractFilesExporter
    {
        /// <summary>
        /// Full hive path, as Registry.GetValue requires.
        /// </summary>
        private const string _nipkgRegKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\National Instruments\\NI Package Manager\\CurrentVersion";

        /// <summary>
        /// Gets the deployment directory or throws an exception if it doesn't exist.
        /// </summary>
        protected override string GetDeploymentDir(DeploymentExportInformation exportInfo)
        {
            var deploymentDir = string.Empty;
            // The DeploymentSupport value must exist and be non-empty; otherwise the export stops
            // with an NIPkgException.
            if (GetPackageManagerRegistryKey("DeploymentSupport", out deploymentDir))
            {
                return deploymentDir;
            }

            // Throw this exception if we don't see the DeploymentSupport value in the registry.
            throw new NIPkgException(NIPkgResult.NIPkgResultPackageManagerDeploymentSupportFilesDirectoryDoesNotExist, exportInfo.PackageManager, (IEnumerable<string>)null, (IEnumerable<Exception>)null);
        }

        /// <summary>
        /// The progress string shown while we're preparing to export.
        /// </summary>
        protected override string GetInitializeProgressString()
        {
            return LocalizedStrings.DeploymentProgress_ExportingInstallerBinaries;
        }

        /// <summary>
        /// The progress string shown while we're exporting common files.
        /// </summary>
        protected override string GetCommonFilesProgressString()
        {
            return LocalizedStrings.DeploymentProgress_ExportingInstallerBinaries;
        }

        /// <summary>
        /// The progress string shown while we're exporting package manager packages.
        /// </summary>
        protected override string GetPackageManagerPackagesProgressString()
        {
            return LocalizedStrings.DeploymentProgress_ExportingPackageManagerPackages;
        }

        private static bool GetPackageManagerRegistryKey(string key, out string value)
        {
            // GetValue gives the empty default when the value is missing and null when the key
            // itself is missing, so both cases return false. A value that is not a string throws
            // InvalidCastException on this cast.
            value = (string)Registry.GetValue(_nipkgRegKey, key, string.Empty);

            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            return true;
        }
    }
}
