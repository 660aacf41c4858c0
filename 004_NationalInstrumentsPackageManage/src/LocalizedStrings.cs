/*
 * Each property looks up a string from LocalizedStrings.resx by its own name, through one shared
 * resource manager and in the calling thread's current UI culture, every time it is read.
 */
using System.Globalization;
using System.Resources;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// The localized strings of LocalizedStrings.resx, looked up in the current UI culture.
    /// </summary>
    internal static class LocalizedStrings
    {
        /// <summary>
        /// The base name must match the manifest name of the embedded resources, or GetString
        /// throws MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("NationalInstruments.PackageManagement.Deployment.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        /// <summary>
        /// Gets the language of the strings, e.g. "en".
        /// </summary>
        internal static string ResourceLanguage => GetString(nameof(ResourceLanguage));

        /// <summary>
        /// The key is taken from the property name by nameof, so renaming a property changes the
        /// key it looks up.
        /// </summary>
        internal static string DeploymentProgress_CreatingDirectories => GetString(nameof(DeploymentProgress_CreatingDirectories));

        internal static string DeploymentProgress_ExportingInstallerBinaries => GetString(nameof(DeploymentProgress_ExportingInstallerBinaries));

        internal static string DeploymentProgress_ExportingPackageManagerPackages => GetString(nameof(DeploymentProgress_ExportingPackageManagerPackages));

        internal static string DeploymentProgress_ExportingProducts => GetString(nameof(DeploymentProgress_ExportingProducts));

        internal static string DeploymentProgress_GeneratingSuiteDefinitionFile => GetString(nameof(DeploymentProgress_GeneratingSuiteDefinitionFile));

        private static string GetString(string name)
        {
            // A key missing from the resources gives null rather than an exception.
            return ResourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
