/*
 * Reads online-installer metadata out of an executable's embedded resources and turns the matching
 * store items into deployable products. GetMetadata parses an XML resource for a schema version
 * and a store installer GUID. If that fails but the executable has the deprecated resource pair,
 * it throws; otherwise it returns null. GetProductsListAsync then searches the store for the GUID
 * and keeps only items whose download items list an installer with exactly that GUID.
 * DynamicProductCreator expands suite items into one product per content and turns other items
 * into a product built from their newest update.
 */
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace NationalInstruments.PackageManagement.Deployment
{
    internal class OnlineInstallerMetadata : IInstallerMetadata
    {
        public OnlineInstallerMetadata(string installerPath, Version schemaVersion, string storeInstallerGuid)
        {
            InstallerPath = installerPath;
            SchemaVersion = schemaVersion;
            StoreInstallerGuid = storeInstallerGuid;
        }

        /// <summary>
        /// Full path of the installer executable (setup.exe).
        /// </summary>
        public string InstallerPath { get; }
        /// <summary>
        /// Schema version of the installer.
        /// </summary>
        public Version SchemaVersion { get; }
        public string StoreInstallerGuid { get; }

        /// <summary>
        /// A non-null result needs the online-install resource with a non-empty downloadItem id.
        /// XML or version parse errors and an unsupported schema version propagate as exceptions
        /// rather than yielding null.
        /// </summary>
        public static OnlineInstallerMetadata? GetMetadata(string installerPath,
            PackageManager packageManager)
        {
            if (TryGetOnlineInstallerInfo(installerPath, packageManager, out var schemaVersion, out var storeInstallerGuid))
            {
                // Both values are non-null here, because TryGetOnlineInstallerInfo returns true
                // only after it has parsed a version and found a non-empty GUID.
                return new OnlineInstallerMetadata(installerPath, schemaVersion!, storeInstallerGuid!);
            }
            else if (IsDeprecatedOnlineInstaller(installerPath))
            {
                // The deprecated check runs only after the online-install resource was absent or
                // had no GUID. An executable carrying both resource sets is therefore treated as a
                // current online installer.
                throw new DeprecatedInstallerException(installerPath, packageManager);
            }

            return null;
        }

        private static bool TryGetOnlineInstallerInfo(string installerPath,
            PackageManager packageManager,
            out Version? schemaVersion,
            out string? storeInstallerGuid)
        {
            schemaVersion = null;
            storeInstallerGuid = null;

            // The empty-path check keeps the resource lookup from running on an empty path; a
            // missing resource simply returns false.
            if (!string.IsNullOrEmpty(installerPath) && ExeResourceHelper.TryGetResourceFromExe(installerPath, "NIPKG_ONLINE_INSTALL", "#10", out var resourceBytes))
            {
                using (var memStream = new MemoryStream(resourceBytes))
                {
                    var metadataXml = new XmlDocument();
                    metadataXml.Load(memStream);

                    var rootNode = metadataXml.SelectSingleNode("nipkgOnlineInstall");
                    var schemaVersionString = rootNode?.Attributes!["schemaVersion"]?.Value;
                    // A missing root node or schemaVersion attribute leaves the string null, and
                    // the Version constructor then throws. A malformed resource therefore surfaces
                    // as an exception instead of false.
                    schemaVersion = new Version(schemaVersionString!);
                    // The version check happens before the GUID is read, so an unsupported
                    // installer throws even when its downloadItem is well formed.
                    if (schemaVersion > DeploymentConstants.HighestSupportedInstallerSchemaVersion)
                    {
                        throw new IncompatibleInstallerVersionException(schemaVersion.ToString(), packageManager);
                    }

                    var storeInstallerNode = rootNode?.SelectSingleNode("downloadItem");
                    storeInstallerGuid = storeInstallerNode?.Attributes!["id"]?.Value;
                    // A missing downloadItem node or id attribute returns false, although
                    // schemaVersion has already been set by then.
                    return !string.IsNullOrEmpty(storeInstallerGuid);
                }
            }

            return false;
        }

        public static bool IsDeprecatedOnlineInstaller(string installerPath)
        {
            // All three conditions must hold, evaluated left to right with short-circuiting: a
            // CABINET resource, a RUNPROGRAM resource, and RUNPROGRAM bytes whose UTF-8 text
            // contains "PreInstall.exe".
            return !string.IsNullOrEmpty(installerPath)
                   && ExeResourceHelper.TryGetResourceFromExe(installerPath, "CABINET", "#10", out _)
                   && (
                    ExeResourceHelper.TryGetResourceFromExe(installerPath, "RUNPROGRAM", "#10", out var runProgramBytes)
                    && Encoding.UTF8.GetString(runProgramBytes!).Contains("PreInstall.exe")
                   );
        }

        /// <summary>
        /// Retrieves a list of products that are included in the installer.
        /// </summary>
        /// <param name="store">The instance to perform store operations. This can be provided to take advantage of any caching done by the store API.</param>
        /// <param name="cancellationToken">Used to cancel this operation.</param>
        /// <returns>A list of deployable products.</returns>
        /// <remarks>
        /// Any product included in an online installer that is not listed in the store will be excluded from the retrieved list of products.
        /// </remarks>
        public async Task<IEnumerable<DeployableProduct>> GetProductsListAsync(PackageManager unused, StoreApi store, CancellationToken cancellationToken)
        {
            var deployableProducts = new List<DeployableProduct>();
            var storeItems = await GetStoreItems(store, StoreInstallerGuid, cancellationToken);
            // Cancellation is only checked between steps, since the token is not passed into the
            // store calls.
            cancellationToken.ThrowIfCancellationRequested();
            foreach (var storeItem in storeItems)
            {
                if (storeItem.IsSuite)
                {
                    // A suite item contributes every product from its installer's suite contents,
                    // after duplicates are removed.
                    deployableProducts.AddRange(DynamicProductCreator.CreateForSuite(storeItem, StoreInstallerGuid));
                }
                else
                {
                    // CreateForNonSuite returns null when the installer has no updates, and that
                    // item is skipped.
                    var product = DynamicProductCreator.CreateForNonSuite(storeItem, StoreInstallerGuid);
                    if (product != null)
                    {
                        deployableProducts.Add(product);
                    }
                }
            }

            return deployableProducts;
        }

        private async Task<List<StoreItem>> GetStoreItems(StoreApi store, string storeInstallerGuid, CancellationToken cancellationToken)
        {
            // The query wraps the trimmed GUID in wildcards, so " abc " becomes "*abc*". Loose
            // search hits are then narrowed by the exact match below.
            var storeGetItemsParameters = new StoreParameters
            {
                SearchParameters = new StoreParameters.StoreSearchParameters(),
                Query = string.Format(CultureInfo.InvariantCulture, "*{0}*", storeInstallerGuid.Trim())
            };
            var storeItemsReponse = await store.GetItemsAsync(storeGetItemsParameters);
            cancellationToken.ThrowIfCancellationRequested();
            var storeItems = new List<StoreItem>();

            foreach (var item in storeItemsReponse.Results)
            {
                // Each search hit is fetched again by id to get its DownloadItems, one awaited
                // call per result.
                var storeItem = await store.GetItemAsync(new StoreParameters() { ItemId = item.Id });
                cancellationToken.ThrowIfCancellationRequested();

                // The "== true" comparison turns a null DownloadItems into a rejection. The match
                // is exact and uses the untrimmed GUID, unlike the search query.
                if ((
                        storeItem.DownloadItems?
                            .Any(item => item
                                .Installers
                                .Any(installer => installer.Guid == storeInstallerGuid))) == true)
                {
                    storeItems.Add(storeItem);
                }
            }

            return storeItems;
        }

        private static class DynamicProductCreator
        {
            /// <summary>
            /// First throws if no installer matches, but items reaching here passed the same GUID
            /// filter in GetStoreItems. Distinct relies on DynamicProduct's equality.
            /// </summary>
            public static IEnumerable<DynamicProduct> CreateForSuite(StoreItem storeItem, string storeInstallerGuid)
            {
                // We are expecting only one installer
                return storeItem.DownloadItems
                    .SelectMany(item => item.Installers)
                    .First(installer => installer.Guid == storeInstallerGuid)
                    .SuiteContents
                    .Select(content => CreateDynamicProduct(content))
                    .Distinct();
            }

            public static DynamicProduct? CreateForNonSuite(StoreItem storeItem, string storeInstallerGuid)
            {
                // The first First finds the download item that holds the installer, and the second
                // picks that installer out of it.
                var installer = storeItem.DownloadItems
                    .First(item => item.Installers.Any(installer => installer.Guid == storeInstallerGuid))
                    .Installers
                    .First(installer => installer.Guid == storeInstallerGuid);

                // A null or empty Updates list gives null, so the caller skips this item.
                var update = GetLatestUpdate(installer.Updates);
                if (update == null)
                {
                    return null;
                }

                var feedPackageSource = new FeedPackageSource(
                    new PackageId(update.PackageName, update.PackageVersion, update.Architecture),
                    installer.Repositories.Select(repo => repo.Path));
                // The product's version comes from the chosen update's UpdateVersion rather than
                // from any store item field.
                return new DynamicProduct(storeItem.Name, storeItem.ShortDescription, update.UpdateVersion, feedPackageSource);
            }

            private static DynamicProduct CreateDynamicProduct(StoreItemSuiteContent content)
            {
                var feedPackageSource = new FeedPackageSource(
                    new PackageId(content.PackageName, content.PackageVersion, content.Architecture),
                    content.Feeds.Select(feed => feed.Path));
                return new DynamicProduct(content.Name, content.ShortDescription, content.DownloadItemVersion, feedPackageSource);
            }

            private static StoreItemUpdate GetLatestUpdate(List<StoreItemUpdate>? updates)
            {
                if (updates is null)
                {
                    return null;
                }

                // The list is copied so that sorting leaves the installer's own Updates list in
                // its original order.
                var sortedUpdates = new List<StoreItemUpdate>(updates);
                // Sorting parses each version, so "1.10" ranks above "1.9" where plain string
                // order would not. For updates "1.9" and "1.10", the last element is "1.10". An
                // UpdateVersion that is not a valid version string makes this throw.
                sortedUpdates.Sort((x, y) => new Version(x.UpdateVersion).CompareTo(new Version(y.UpdateVersion)));

                // LastOrDefault returns null on an empty list, so an empty, non-null Updates list
                // is handled like null.
                return sortedUpdates.LastOrDefault();
            }
        }
    }
}
