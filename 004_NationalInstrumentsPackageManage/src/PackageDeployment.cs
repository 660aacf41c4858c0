using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Class for API that is the entry point for deploying a package manager feed.
    /// </summary>
    public sealed class PackageDeployment : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDeployment"/> class.
        /// </summary>
        /// <param name="name">The name or title displayed to the user for the workspace being deployed.</param>
        /// <param name="shortDescription">A short description for the workspace being deployed.</param>
        /// <param name="product">The products that are exported when Export is called.</param>
        /// <param name="options">The deployment options to customize behavior.</param>
        public PackageDeployment(string name, string shortDescription, DeployableProduct product, PackageDeploymentOptions options = null)
            : this(name, shortDescription, product, null, null, options)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDeployment"/> class.
        /// </summary>
        /// <param name="name">The name or title displayed to the user for the workspace being deployed.</param>
        /// <param name="shortDescription">A short description for the workspace being deployed.</param>
        /// <param name="product">The products that are exported when Export is called.</param>
        /// <param name="storeApi">The storeApi instance that communicates with the online store.</param>
        /// <param name="options">The deployment options to customize behavior.</param>
        public PackageDeployment(string name, string shortDescription, DeployableProduct product, StoreApi storeApi, PackageDeploymentOptions options = null)
            : this(name, shortDescription, product, null, storeApi, options)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDeployment"/> class.
        /// </summary>
        /// <param name="name">The name or title displayed to the user for the workspace being deployed.</param>
        /// <param name="shortDescription">A short description for the workspace being deployed.</param>
        /// <param name="product">The products that are exported when Export is called.</param>
        /// <param name="packageManager">The package manager object.</param>
        /// <param name="options">The deployment options to customize behavior.</param>
        public PackageDeployment(string name, string shortDescription, DeployableProduct product, PackageManager packageManager, PackageDeploymentOptions options = null)
            : this(name, shortDescription, product, packageManager, null, options)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDeployment"/> class.
        /// </summary>
        /// <param name="packageManager">The package manager object.</param>
        /// <param name="options">The deployment options to customize behavior.</param>
        public PackageDeployment(PackageManager packageManager = null, PackageDeploymentOptions options = null)
            : this(null, null, null, packageManager, null, options)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDeployment"/> class.
        /// </summary>
        /// <param name="name">The name or title displayed to the user for the workspace being deployed.</param>
        /// <param name="shortDescription">A short description for the workspace being deployed.</param>
        /// <param name="product">The products that are exported when Export is called.</param>
        /// <param name="packageManager">The package manager object.</param>
        /// <param name="storeApi">The storeApi instance that communicates with the online store.</param>
        /// <param name="options">The deployment options to customize behavior.</param>
        public PackageDeployment(string name, string shortDescription, DeployableProduct product, PackageManager packageManager, StoreApi storeApi, PackageDeploymentOptions options = null)
        {
            // Any of name, shortDescription and product may be null; a null product leaves the
            // list empty until AddProduct or AddProducts is called.
            this.Name = name;
            this.ShortDescription = shortDescription;
            this._products = new List<DeployableProduct>();
            if (product != null)
            {
                this._products.Add(product);
            }

            // A package manager created here is owned by this instance and disposed in Dispose;
            // one passed in by the caller is left for the caller to dispose.
            if (packageManager == null)
            {
                packageManager = new PackageManager();
                // The session is named after this assembly and its version, so the package manager
                // sees the deployment API as the client.
                packageManager.InitializeSession(this.GetType().Assembly.GetName().Name, this.GetType().Assembly.GetName().Version.ToString());
                this._shouldDisposePackageManager = true;
            }
            else
            {
                this._shouldDisposePackageManager = false;
            }

            this._packageManager = packageManager;
            this._storeApi = storeApi;
            // A null options argument falls back to defaults, so Options and FileExporter are
            // never null after construction.
            this.Options = options ?? new PackageDeploymentOptions();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PackageDeployment"/> class.
        /// </summary>
        ~PackageDeployment()
        {
            // The finalizer passes false, so the package manager is never disposed from the
            // finalizer thread; only an explicit Dispose releases it.
            this.Dispose(false);
        }

        /// <summary>
        /// Occurs when a request to authenticate to the proxy server is needed.
        /// </summary>
        public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired;

        /// <summary>
        /// Occurs when a package is exported.
        /// </summary>
        public event EventHandler<ExportedPackageEventArgs> PackageExported;

        /// <summary>
        /// Occurs when a full text of an End-User License Agreement (EULA) is exported.
        /// </summary>
        public event EventHandler<ExportedPackageEventArgs> EulaExported;

        /// <summary>
        /// Used only to report the limit in DeploymentPathTooLongException when an export path
        /// turns out too long.
        /// </summary>
        private static int MaxTotalPathLength => 260;

        /// <summary>
        /// Gets or sets the name or title displayed to the user for the workspace being deployed.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the the short description for the workspace being deployed.
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Gets the <see cref="IFileExportingStrategy"/> being used.
        /// </summary>
        public IFileExportingStrategy FileExporter => this.Options.FileExporter;
        
        /// <summary>
        /// Gets the culture used to localize error messages in the English language deployment API DLL.
        /// </summary>
        public static string ResourceLanguage => LocalizedStrings.ResourceLanguage;

        /// <summary>
        /// Gets the options being used.
        /// </summary>
        public PackageDeploymentOptions Options { get; }
        #region Public Methods

        /// <summary>
        /// Adds a product to the list of <see cref="DeployableProduct"/> to be exported.
        /// </summary>
        /// <param name="product">The product to be exported.</param>
        public void AddProduct(DeployableProduct product)
        {
            // No null or duplicate check is made; a duplicate product is exported twice and adds a
            // second entry to the suite definition.
            this._products.Add(product);
        }

        /// <summary>
        /// Adds a list of products to be exported.
        /// </summary>
        /// <param name="products">The list of products to be exported.</param>
        public void AddProducts(IEnumerable<DeployableProduct> products)
        {
            // Throws ArgumentNullException for a null sequence, as List.AddRange does.
            this._products.AddRange(products);
        }

        /// <summary>
        /// Gets the packages from an installer path provided.
        /// </summary>
        /// <param name="installerPath">The path of the installer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The deployable product list from the installer.</returns>
        public async Task<IEnumerable<DeployableProduct>> GetDeployableProductsFromInstaller(string installerPath, CancellationToken cancellationToken)
        {
            try
            {
                // Checked first so a missing package manager fails fast with a dedicated exception
                // before any file or store work.
                if (!this._packageManager.IsInstalled())
                {
                    throw new PackageManagerNotInstalledException(this._packageManager);
                }

                var installerMetadata = await this.GetInstallerMetadataAsync(installerPath, cancellationToken);

                // A null result covers an empty path, a file that does not exist and a file
                // neither metadata reader recognizes.
                if (installerMetadata == null)
                {
                    throw new InvalidInstallerException(this._packageManager);
                }

                // A store instance is made only when none was supplied; it may still be null if no
                // configuration is found or connecting fails.
                StoreApi storeInstance = null;
                if (this._storeApi == null)
                {
                    storeInstance = await this.PopulateStoreApi();
                    // Checked after the store setup because PopulateStoreApi takes no token and
                    // can spend time connecting.
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // Disposes only the temporary store created here; a caller-supplied store is not
                // disposed, and a using block on null is allowed.
                using (storeInstance)
                {
                    return await installerMetadata.GetProductsListAsync(this._packageManager, this._storeApi ?? storeInstance, cancellationToken);
                }
            }
            catch (OperationCanceledException ex)
            {
                // Only cancellation from the caller's token becomes an empty result; cancellation
                // from any other token is rethrown.
                if (ex.CancellationToken == cancellationToken)
                {
                    return Enumerable.Empty<DeployableProduct>();
                }

                throw;
            }
        }

        /// <summary>
        /// Exports the offline feed.
        /// </summary>
        /// <param name="outputDir">The output directory to export to.</param>
        /// <param name="progressReporter">The progress reporter for updating the status of the feed export.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public async Task Export(string outputDir, IProgress<ExportProgress> progressReporter, CancellationToken cancellationToken)
        {
            // Bundles everything export steps share, including the events, so strategies can raise
            // them and answer proxy prompts.
            var exportInfo = new DeploymentExportInformation(
                this._packageManager,
                outputDir,
                progressReporter,
                cancellationToken,
                this.PackageExported,
                this.EulaExported,
                this.ProxyAuthenticationRequired)
            {
                Options = this.Options,
            };

            // Resolved before the store is set up so every later step uses the same cache
            // directory.
            exportInfo.DownloadCacheDirectory = DownloadCacheHelpers.GetDownloadCacheDirectory(exportInfo);

            // The using disposes only a store created for this export; PopulateStoreApi returns
            // null when a caller-supplied store is reused.
            using (var storeApi = await this.PopulateStoreApi(exportInfo))
            {
                try
                {
                    // Proxy prompts are forwarded only while Export runs; the finally block
                    // detaches them so handlers do not build up across calls.
                    exportInfo.PackageManager.ProxyAuthenticationRequired += exportInfo.PackageManager_ProxyAuthenticationRequired;
                    if (exportInfo.StoreApi != null)
                    {
                        exportInfo.StoreApi.ProxyAuthenticationRequired += exportInfo.StoreApi_ProxyAuthenticationRequired;
                    }

                    // Checked before any directory is created so an export never mixes with files
                    // already there; a missing directory counts as empty.
                    if (!this.IsDirectoryEmpty(outputDir))
                    {
                        throw new IOException("The output directory is not empty.");
                    }
                   
                    // Prepare output directories
                    await this.CreateDirectories(exportInfo);

                    // Copy binaries
                    cancellationToken.ThrowIfCancellationRequested();
                    // Binaries are copied before products are exported, and cancellation is
                    // checked between every stage.
                    await this.CopyBinaries(exportInfo);

                    // Export packages from available feeds
                    var mediaSuiteDefinition = await this.ExportProducts(exportInfo);

                    // Generate suite definition file
                    cancellationToken.ThrowIfCancellationRequested();
                    // The suite definition is written last so it lists only products that were
                    // fully exported.
                    await this.GenerateSuiteDefinitionFile(mediaSuiteDefinition, exportInfo);
                }
                catch (PathTooLongException ex)
                {
                    // Wraps the error with the path limit and output directory so the caller can
                    // tell the user to pick a shorter path.
                    throw new DeploymentPathTooLongException(MaxTotalPathLength, outputDir, exportInfo.PackageManager, ex);
                }
                finally
                {
                    // Runs on success, failure and cancellation, so the handlers are always
                    // detached again.
                    exportInfo.PackageManager.ProxyAuthenticationRequired -= exportInfo.PackageManager_ProxyAuthenticationRequired;
                    if (exportInfo.StoreApi != null)
                    {
                        exportInfo.StoreApi.ProxyAuthenticationRequired -= exportInfo.StoreApi_ProxyAuthenticationRequired;
                    }
                }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Runs on the thread pool because both metadata readers work synchronously.
        /// </summary>
        private Task<IInstallerMetadata> GetInstallerMetadataAsync(string installerPath, CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
               if (string.IsNullOrWhiteSpace(installerPath) || !File.Exists(installerPath))
                {
                    return null;
                }

                // The offline reader is tried first; the online reader is used only when it
                // returns null.
                IInstallerMetadata installerMetadata = OfflineInstallerMetadata.GetMetadata(installerPath, this._packageManager);
                cancellationToken.ThrowIfCancellationRequested();
                if (installerMetadata == null)
                {
                    installerMetadata = OnlineInstallerMetadata.GetMetadata(installerPath, this._packageManager);
                }

                return installerMetadata;
            }, cancellationToken);
        }

        private bool IsVersionCompatible(Version version)
        {
            Version currentVersion = new Version(NIPkgVersion.kNIPkgVersionStringCompiled);
            var productVersion = new Version(version.Major, version.Minor, version.Build);
            var instanceVersion = new Version(currentVersion.Major, currentVersion.Minor, currentVersion.Build);

            return productVersion <= instanceVersion;
        }

        private StoreApiConfiguration SearchProductsForStoreApiConfiguration()
        {
            // The first product that has a store configuration wins; later ones are ignored.
            return this._products.Select(product => product.FindStoreApiConfiguration()).FirstOrDefault(config => config != null);
        }

        /// <summary>
        /// Returns a store only when one was created here, so the caller owns and disposes it; a
        /// reused or missing store gives null.
        /// </summary>
        private async Task<StoreApi> PopulateStoreApi(DeploymentExportInformation exportInfo = null)
        {
            if (this._storeApi != null)
            {
                if (exportInfo != null)
                {
                    exportInfo.StoreApi = this._storeApi;
                    // A caller-supplied store turns on store search for the export without being
                    // created or disposed here.
                    exportInfo.SkipStoreSearch = false;
                }

                return null;
            }

            // A configuration in the options wins over any configuration found on the products.
            var storeApiConfiguration = this.Options.StoreApiConfiguration ?? this.SearchProductsForStoreApiConfiguration();
            if (storeApiConfiguration == null)
            {
                if (exportInfo != null)
                {
                    // With no configuration the export runs offline and skips store lookups.
                    exportInfo.SkipStoreSearch = true;
                }

                return null;
            }

            try
            {
                if (exportInfo != null)
                {
                    // Cleared before connecting; if connecting fails the flag stays false while
                    // exportInfo.StoreApi stays unset.
                    exportInfo.SkipStoreSearch = false;
                }

                var storeApi = new StoreApi(storeApiConfiguration.UserAgent, storeApiConfiguration.ProxyServer);
                try
                {
                    storeApi.UsePreview = storeApiConfiguration.UsePreview;
                    if (storeApiConfiguration.StoreRequestExecutor != null)
                    {
                        storeApi.RequestExecutor = storeApiConfiguration.StoreRequestExecutor;
                    }

                    await storeApi.InitAsync(storeApiConfiguration.ServiceDefinitionFactory, CultureInfo.CurrentUICulture);

                    if (exportInfo != null)
                    {
                        exportInfo.StoreApi = storeApi;
                    }
                }
                catch (Exception)
                {
                    // The half-initialized store is disposed here so the outer handler can drop
                    // the failure without leaking the instance.
                    storeApi.Dispose();
                    storeApi = null;
                    throw;
                }

                return storeApi;
            }
            catch (Exception)
            {
                /* Downgrade to running in non-connected state */
            }

            return null;
        }
        
        private bool IsDirectoryEmpty(string path)
        {
            if (Directory.Exists(path))
            {
                // EnumerateFileSystemEntries stops at the first entry, so a large directory is not
                // listed in full.
                return !Directory.EnumerateFileSystemEntries(path).Any();
            }

            return true;
        }

        private async Task CreateDirectories(DeploymentExportInformation exportInfo)
        {
            await Task.Run(() =>
            {
                exportInfo.ReportOverallProgress(LocalizedStrings.DeploymentProgress_CreatingDirectories);
                // CreateDirectory does nothing for a directory that already exists, so these calls
                // are harmless to repeat.
                Directory.CreateDirectory(exportInfo.OutputDir);
                Directory.CreateDirectory(exportInfo.BinDir);
                Directory.CreateDirectory(exportInfo.FeedsDir);
                Directory.CreateDirectory(exportInfo.PoolDir);
            });
        }

        private async Task<MediaSuiteDefinition> ExportProducts(DeploymentExportInformation exportInfo)
        {
            exportInfo.ReportOverallProgress(LocalizedStrings.DeploymentProgress_ExportingProducts);
            var mediaSuiteDefinition = new MediaSuiteDefinition
            {
                Name = this.Name,
                ShortDescription = this.ShortDescription,
                SuiteContents = new List<MediaProductDefinition>(),
            };

            var productCount = this._products.Count;
            foreach (var product in this._products)
            {
                // Each product gets its own reporter, so its 0 to 1 progress becomes a share of
                // the overall progress.
                IProgress<ExportProgress> downloadProgress = new Progress<ExportProgress>(
                    obj =>
                    {
                        // With 4 products each one gets 0.98 / 4 = 0.245, so a product at 50%
                        // reports 0.1225.
                        var productWeight = 0.98 / productCount; // reserve 2% for the last stage (suite definition file generation)
                        var cumulativeProgress = obj.Percentage * productWeight;
                        exportInfo.ReportOverallCumulativeProgress(cumulativeProgress, obj.Text);
                    });

                // The task is held so its Exception can be attached to the wrapping
                // AggregateException if awaiting it fails.
                var exportProductTask = product.Export(exportInfo, downloadProgress);
                try
                {
                    var exportedProduct = await exportProductTask;
                    mediaSuiteDefinition.SuiteContents.Add(exportedProduct);
                }
                catch when (exportProductTask.Exception != null)
                {
                    // The first failing product stops the export, and the error names that
                    // product; products already exported are not rolled back.
                    throw new AggregateException(new NIPkgException(NIPkgResult.kNIPkgErr_Deployment_GeneratingMetadata, exportInfo.PackageManager, new[] { product.ProductDefinition.Name }), exportProductTask.Exception);
                }
            }

            return mediaSuiteDefinition;
        }

        private async Task GenerateSuiteDefinitionFile(MediaSuiteDefinition mediaSuiteDefinition, DeploymentExportInformation exportInfo)
        {
            // Reports the last 1% of the 2% kept back from the product stage.
            exportInfo.ReportOverallCumulativeProgress(0.01, LocalizedStrings.DeploymentProgress_GeneratingSuiteDefinitionFile);
            var serializeFileTask = Task.Run(() =>
            {
                var serializer = new DataContractJsonSerializer(typeof(MediaSuiteDefinition));
                // File.Create overwrites any suite definition file already in BinDir.
                using (var file = File.Create(Path.Combine(exportInfo.BinDir, DeploymentExportInformation.SuiteDefinitionFileName)))
                {
                    serializer.WriteObject(file, mediaSuiteDefinition);
                }
            });
            try
            {
                await serializeFileTask;
            }
            catch
            {
                // Wrapped so the caller gets a deployment error code together with the original
                // serializer exception.
                throw new AggregateException(new NIPkgException(NIPkgResult.kNIPkgErr_Deployment_GenerateMetadataFile, exportInfo.PackageManager), serializeFileTask.Exception);
            }
        }

        private async Task CopyBinaries(DeploymentExportInformation exportInfo)
        {
            // Throw if cancel has been requested
            exportInfo.CancellationToken.ThrowIfCancellationRequested();
            // The three steps add up to 0.002 + 0.004 + 0.004 = 0.01 of overall progress, and
            // cancellation is checked before each one.
            await this.FileExporter.Initialize(exportInfo, 0.002);

            exportInfo.CancellationToken.ThrowIfCancellationRequested();
            await this.FileExporter.ExportCommonFiles(exportInfo, 0.004);

            exportInfo.CancellationToken.ThrowIfCancellationRequested();
            await this.FileExporter.ExportPackageManagerPackages(exportInfo, 0.004);
        }
        #endregion

        /// <summary>
        /// Performs the object's management resources cleanup.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs the object's cleanup regardless of whether it was called by the GC or by a user.
        /// </summary>
        /// <param name="disposing"><c>true</c> if deterministic cleanup by the user</param>
        private void Dispose(bool disposing)
        {
            // Disposal is guarded so it happens once, only on an explicit Dispose and only for a
            // package manager created by the constructor.
            if (!this._disposed && disposing && this._shouldDisposePackageManager)
            {
                this._packageManager.Dispose();
            }

            this._disposed = true;
        }

        private bool _disposed;
        private bool _shouldDisposePackageManager;
        private PackageManager _packageManager;
        private StoreApi _storeApi;
        private List<DeployableProduct> _products;
    }
}
