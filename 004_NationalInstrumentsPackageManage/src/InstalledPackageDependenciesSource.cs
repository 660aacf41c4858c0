using System;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Describes a <see cref="DeploymentSource"/> of type <see cref="DeploymentSourceType.InstalledPackageDependencies"/>, defined by an package id, its already installed dependencies and an optional source dependency list.
    /// </summary>
    public class InstalledPackageDependenciesSource : PackageDependenciesSource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstalledPackageDependenciesSource" /> class.
        /// This constructor uses <see cref="SourceOutputType.SelfContained"/> as the output generated during the export,
        /// which is a NIPKG installer equal to the previous NI Package Builder 2014 R2 outputs.
        /// </summary>
        /// <param name="mainPackage">The package which will be installed to the deployment."</param>
        public InstalledPackageDependenciesSource(PackageId mainPackage) : this(mainPackage, SourceOutputType.SelfContained)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InstalledPackageDependenciesSource" /> class.
        /// This constructor outputs a series of feeds and a proxy VIPM component if the partial parameter is true.
        /// </summary>
        /// <param name="mainPackage">The package which will be installed to the deployment."</param>
        /// <param name="partial">If this parameter is false, packages provided by the Deployment API will be exported during Deployment creation.</param>
        [Obsolete("07/18 Constructor is deprecated, please use a constructor that specifies an output type instead.")]
        public InstalledPackageDependenciesSource(PackageId mainPackage, bool partial) : this(mainPackage, partial ? SourceOutputType.Partial : SourceOutputType.SelfContained)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstalledPackageDependenciesSource" /> class.
        /// This constructor outputs a series of feeds and a proxy VIPM component if the partial parameter is true.
        /// This constructor uses the package store configuration provided by the created PackageManager.
        /// </summary>
        /// <param name="mainPackage">The package which will be installed to the deployment."</param>
        /// <param name="storeApiConfiguration">The basic package store configuration.</param>
        /// <param name="partial">If this parameter is false, packages provided by the Deployment API will be exported during Deployment creation.</param>
        [Obsolete("07/18 Constructor is deprecated, there's no need to set an StoreApiConfiguration per source, please use another constructor instead.")]
        public InstalledPackageDependenciesSource(PackageId mainPackage, StoreApiConfiguration storeApiConfiguration = null, bool partial = false) : this(mainPackage, partial)
        {
            // Set after the chained constructor has run, so this value overrides anything that
            // constructor assigned.
            StoreApiConfiguration =  storeApiConfiguration;
        }

        /// <summary>
        /// Every other constructor ends up here, so the locators are always registered in this
        /// order: cache, download cache, available feeds, original source, then store.
        /// </summary>
        public InstalledPackageDependenciesSource(PackageId mainPackage, SourceOutputType outputType) : base(mainPackage, outputType)
        {
            // Turned off so that dependencies come from what is installed instead of from
            // available packages.
            AvailableDependencies = false;

            PackageLocatorStrategies.Add(new PackageFromCacheStrategy());
            PackageLocatorStrategies.Add(new PackageFromDownloadCacheStrategy());
            PackageLocatorStrategies.Add(new PackageFromAvailableStrategy());
            PackageLocatorStrategies.Add(new PackageFromOriginalSourceStrategy(true));
            PackageLocatorStrategies.Add(new PackageFromStoreStrategy());
        }
    }
}
