/*
 * Supplies deployment packages by copying them out of the package manager's local download cache
 * into an output folder. GetPackage looks for the file under its plain name, then under a name
 * built from package name, version and architecture. It checks that the metadata of the found file
 * matches the request, and only then copies it. The start and end hooks do nothing, and both
 * GetFeeds overloads return a faulted task, so this strategy provides package files but not feeds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    public class PackageFromDownloadCacheStrategy : IPackageLocatorStrategy
    {
        public Task OnGetPackagesStarted(DeploymentExportInformation exportInfo)
        {
            return Task.CompletedTask;
        }

        public Task OnGetPackagesEnded(DeploymentExportInformation exportInfo)
        {
            return Task.CompletedTask;
        }

        public async Task<string> GetPackage(
            PackageMetadata packageMetadata,
            string outputPath,
            DeploymentExportInformation exportInfo)
        {
            // Only the file-name part of the metadata's Filename is kept, so the cache lookup and
            // the destination both use the bare name.
            var packageFilename = Path.GetFileName(packageMetadata.Filename) ?? packageMetadata.Filename;
            var destinationPath = Path.Combine(outputPath, packageFilename);

            try
            {
                var packageInDownloadCache = Path.Combine(exportInfo.DownloadCacheDirectory, packageFilename);
                if (!File.Exists(packageInDownloadCache))
                {
                    // Fallback name example: PackageName "foo", Version "1.0", Architecture "x64"
                    // and Filename "foo.nipkg" give "foo_1.0_x64.nipkg". destinationPath was
                    // computed earlier and keeps the first name.
                    packageFilename = GetPackageFilenameWithVersionAndArchitecture(packageMetadata);
                    packageInDownloadCache = Path.Combine(exportInfo.DownloadCacheDirectory, packageFilename);

                    if (!File.Exists(packageInDownloadCache))
                    {
                        throw new NIPkgException(NIPkgResult.FileNotFoundInDownloadCache, exportInfo.PackageManager);
                    }
                }

                // Validation runs before the copy, so a cached file whose name, version or
                // architecture differs from the request never reaches the output folder; the copy
                // overwrites any existing destination file.
                await ValidatePackageInDownloadCacheAsync(packageMetadata, packageInDownloadCache, exportInfo.PackageManager);
                File.Copy(packageInDownloadCache, destinationPath, true);
            }
            catch (IOException exception)
            {
                // The low 16 bits of HResult carry the Win32 error code; for example, 0x80070020 &
                // 0xFFFF = 0x20 = 32.
                long hResult = exception.HResult & 0xFFFF;

                if (hResult == 32 || hResult == 33) //if error code is 32 or 33, then relax. That means the archive is open elsewhere, so a copy cannot be created. 
                    return destinationPath;

                throw new PackageFromDownloadCacheException(exportInfo.PackageManager, exception);
            }
            catch (PackageFromDownloadCacheException)
            {
                // Rethrowing here keeps the mismatch exception from validation as it is; without
                // this clause the general handler below would wrap it a second time.
                throw;
            }
            catch (Exception exception)
            {
                throw new PackageFromDownloadCacheException(exportInfo.PackageManager, exception);
            }
            return destinationPath;
        }

        private string GetPackageFilenameWithVersionAndArchitecture(PackageMetadata package)
        {
            // Path.GetExtension returns the extension with its leading dot, so the format adds no
            // separator before it.
            var extension = Path.GetExtension(package.Filename);
            return string.Format("{0}_{1}_{2}{3}", package.PackageName, package.Version, package.Architecture, extension);
        }

        private async Task ValidatePackageInDownloadCacheAsync(PackageMetadata expectedPackage, string packagePath, PackageManager packageManager)
        {
            // The metadata is read from the cached file itself, so the check compares the identity
            // the file declares and not just its file name.
            var packageInCache = await PackageManagerHelper.GetPackageMetadataFromFileAsync(packagePath, packageManager);
            if (expectedPackage.PackageName != packageInCache.PackageName || expectedPackage.Version != packageInCache.Version || expectedPackage.Architecture != packageInCache.Architecture)
                throw new PackageFromDownloadCacheException(packageManager);
        }

        public Task<List<MediaFeedDefinition>> GetFeeds(PackageMetadata packageMetadata, IFeedLocatorInformation feedLocatorInfo)
        {
            return ThrowFeedException(packageMetadata.PackageName, packageMetadata.Version, feedLocatorInfo.PackageManager);
        }

        public Task<List<MediaFeedDefinition>> GetFeeds(PackageId packageId, IFeedLocatorInformation feedLocatorInfo)
        {
            return ThrowFeedException(packageId.PackageName, packageId.Version, feedLocatorInfo.PackageManager);
        }

        private Task<List<MediaFeedDefinition>> ThrowFeedException(string packageName, string packageVersion, PackageManager packageManager)
        {
            // The error is returned as a faulted task rather than thrown, so callers see
            // PackageVersionNotFoundInDownloadCache only when they await the result.
            return Task.FromException<List<MediaFeedDefinition>>(new PackageFromDownloadCacheException(packageManager, new NIPkgException(NIPkgResult.PackageVersionNotFoundInDownloadCache, packageManager, new[] { packageName, packageVersion })));
        }
    }
}
