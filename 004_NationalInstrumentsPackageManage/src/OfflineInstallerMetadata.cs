using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Deployment
{
    internal class OfflineInstallerMetadata : IInstallerMetadata
    {
        private static readonly string SuiteFileRelativePath = Path.Combine("bin", DeploymentExportInformation.SuiteDefinitionFileName);
        private static readonly string InstallExecutableRelativePath = Path.Combine("bin", "Install.exe");

        public OfflineInstallerMetadata(string installerPath, Version schemaVersion)
        {
            InstallerPath = installerPath;
            SchemaVersion = schemaVersion;
        }

        public string InstallerPath { get; }
        public Version SchemaVersion { get; }

        public static OfflineInstallerMetadata? GetMetadata(string installerPath,
            PackageManager packageManager)
        {
            // Returns null when no readable suite.dat exists, so callers can try another metadata
            // reader; a schema version above the supported one throws instead of returning null.
            if (IsValidOfflineInstaller(installerPath, packageManager, out var schemaVersion))
            {
                return new OfflineInstallerMetadata(installerPath, schemaVersion);
            }

            return null;
        }

        /// <summary>
        /// Retrieves a list of products that are included in the installer. If <see cref="PackageManager"/> is provided,
        /// the list will contain only products that are compatible with the currently installed package manager.
        /// </summary>
        /// <param name="packageManager">The instance to perform package management operations. This must be provided to check compatibility of installer contents to the package manager.</param>
        /// <param name="cancellationToken">Used to cancel this operation.</param>
        /// <returns>A list of deployable products.</returns>
        /// <remarks>The provided <see cref="PackageManager"/> will not be affected by the retrieval of the product list, i.e. new feeds will not be added to the PackageManager.</remarks>
        public async Task<IEnumerable<DeployableProduct>> GetProductsListAsync(PackageManager packageManager, StoreApi unused, CancellationToken cancellationToken)
        {
            // The suite file is looked up in a "bin" folder beside the installer executable, so
            // only the installer's directory matters here.
            var suiteFile = Path.Combine(Path.GetDirectoryName(InstallerPath)!, SuiteFileRelativePath);
            return await Task.Run(() =>
            {
                // The query stays lazy: products are built only when the caller enumerates the
                // result, after this task has completed.
                return MediaSuiteReader
                    .ReadSuite(suiteFile, packageManager)
                    .SuiteContents
                    .Select(content => CreateDynamicProduct(Path.GetDirectoryName(suiteFile)!, content));
            }, cancellationToken);
        }

        /// <summary>
        /// Returns true if the given installer is one from a previous generation of software installers,
        /// but can be read as a fallback.
        /// </summary>
        /// <param name="installerPath">The path to the installer executable.</param>
        /// <param name="packageManager">The instance of the package manager that will act on the installer, null if no <see cref="PackageManager"/> instance is used.</param>
        /// <param name="schemaVersion">The <see cref="Version"/> of the installer that was retrieved.</param>
        /// <exception cref="IncompatibleInstallerVersionException">The installer's schema version is higher than one supported by this method.</exception>
        private static bool IsValidOfflineInstaller(string installerPath, PackageManager packageManager, out Version? schemaVersion)
        {
            if (IsValidSuiteFile(Path.Combine(Path.GetDirectoryName(installerPath)!, SuiteFileRelativePath), packageManager, out schemaVersion))
            {
                // A suite file without a schema version is accepted as valid and passes this check
                // unchanged.
                if (schemaVersion != null
                    && schemaVersion > DeploymentConstants.HighestSupportedInstallerSchemaVersion)
                {
                    throw new IncompatibleInstallerVersionException(schemaVersion.ToString(), packageManager);
                }

                return true;
            }

            return false;
        }

        private static bool IsValidSuiteFile(string suiteFile,
            PackageManager packageManager,
            out Version? schemaVersion)
        {
            schemaVersion = null;

            if (!File.Exists(suiteFile))
            {
                return false;
            }

            try
            {
                MediaSuiteDefinition? extractedContent;
                using (var suiteStream = File.OpenRead(suiteFile))
                {
                    extractedContent = new DataContractJsonSerializer(typeof(MediaSuiteDefinition))
                        .ReadObject(suiteStream) as MediaSuiteDefinition;
                }

                if (extractedContent != null)
                {
                    // An empty or missing SchemaVersion yields a null version; a malformed one
                    // makes the Version constructor throw, which the catch below turns into false.
                    schemaVersion = string.IsNullOrEmpty(extractedContent?.SchemaVersion)
                        ? null
                        : new Version(extractedContent?.SchemaVersion);

                    return true;
                }

                return false;
            }
            catch
            {
                // Invalid suite.dat
                return false;
            }
        }

        private static DynamicProduct CreateDynamicProduct(string suiteDirectory, MediaProductDefinition content)
        {
            var feedPackageSource = new FeedPackageSource(
                new PackageId(content.PackageName, content.PackageVersion, content.Architecture),
                content.Feeds.Select(feed =>
                {
                    // Feed paths in the suite are relative to the suite file's directory, e.g.
                    // "bin" plus "feeds/a" becomes "<installer dir>/bin/feeds/a".
                    return Path.Combine(suiteDirectory, feed.Path);
                }));
            return new DynamicProduct(content.Name, content.ShortDescription!, content.MajorVersion, feedPackageSource);
        }
    }
}
