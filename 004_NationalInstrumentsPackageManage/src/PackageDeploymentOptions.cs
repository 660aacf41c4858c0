namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Options that customize the behavior of a deployment.
    /// </summary>
    public class PackageDeploymentOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDeploymentOptions"/> class.
        /// </summary>
        /// <param name="partialPackageManagerPackages">Whether the package manager packages are exported partially.</param>
        /// <param name="storeApiConfiguration">The configuration used to connect to the store.</param>
        /// <param name="fileExporter">The strategy used to export files.</param>
        public PackageDeploymentOptions(bool partialPackageManagerPackages = false, StoreApiConfiguration storeApiConfiguration = null, IFileExportingStrategy fileExporter = null)
        {
            // Defaults to Full, so package manager packages are exported in full unless partial
            // export is asked for.
            this.PackageManagerPackagesOutputType = partialPackageManagerPackages ? SourceOutputType.Partial : SourceOutputType.Full;
            this.StoreApiConfiguration = storeApiConfiguration;
            // Without an explicit strategy, files are exported from the local installation.
            this.FileExporter = fileExporter ?? new InstalledFilesExporter();
        }

        /// <summary>
        /// Gets or sets the output type of the package manager packages.
        /// </summary>
        public SourceOutputType PackageManagerPackagesOutputType { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IFileExportingStrategy"/> to use.
        /// </summary>
        public IFileExportingStrategy FileExporter { get; set; }

        /// <summary>
        /// Gets or sets the configuration used to connect to the store.
        /// </summary>
        public StoreApiConfiguration StoreApiConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the download cache directory.
        /// </summary>
        public string DownloadCacheDirectory { get; set; }
    }
}
