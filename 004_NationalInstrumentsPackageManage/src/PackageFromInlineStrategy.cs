/*
 * Serves one package, given as an identity and a file path at construction. GetPackage copies that
 * file into the output folder only when the requested name, version and architecture all equal the
 * stored identity, and fails for any other package. GetFeeds fails for every request, so this
 * strategy supplies only the file. The start and end hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;

using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    public class PackageFromInlineStrategy: IPackageLocatorStrategy
    {
        /// <summary>
        /// Identity of the one package this instance can provide; GetPackage compares it field by
        /// field with the request.
        /// </summary>
        PackageId _package;
        string _packagePath;

        public PackageFromInlineStrategy(PackageId package, string packagePath)
        {
            _package = package;
            _packagePath = packagePath;
        }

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
            string destinationFileName = string.Empty;
            try
            {
                // The destination keeps the file name of _packagePath. An empty path, or one
                // ending in a directory separator, gives an empty name and the error below.
                var packageMetadataFilename = Path.GetFileName(_packagePath);

                if (string.IsNullOrEmpty(packageMetadataFilename))
                {
                    throw new DeploymentFilenameNotFoundForPackageException(packageMetadata, exportInfo.PackageManager);
                }

                destinationFileName = Path.Combine(outputPath, packageMetadataFilename);

                // The identity check comes before any copy, so a mismatch leaves the output folder
                // untouched.
                if(packageMetadata.PackageName == _package.PackageName && packageMetadata.Version == _package.Version && packageMetadata.Architecture == _package.Architecture)
                {
                    await Task.Run(() => 
                    {
                        // An existing destination file is left as it is and its path is still
                        // returned; the overwrite flag matters only if the file appears between
                        // this check and the copy.
                        if (!File.Exists(destinationFileName))
                        {
                            File.Copy(_packagePath, destinationFileName, true);
                        }
                    });
                }

                else
                {
                    throw new PackageFromInlineException(_packagePath, exportInfo.PackageManager);
                }
            }
            catch (IOException exception)
            {
                // The Win32 code sits in the low 16 bits. For example, HResult 0x80070021 masked
                // gives 0x21 = 33, and the method then returns the destination path instead of
                // failing.
                long hResult = exception.HResult & 0xFFFF;

                if (hResult == 32 || hResult == 33) //if error code is 32 or 33, then relax. That means the archive is open elsewhere, so a copy cannot be created. 
                    return destinationFileName;

                throw new PackageFromInlineException(_packagePath, exportInfo.PackageManager, exception);
            }
            catch (PackageFromInlineException)
            {
                // Keeps the mismatch exception from being wrapped a second time by the general
                // handler below.
                throw;
            }
            catch (Exception exception)
            {
                throw new PackageFromInlineException(_packagePath, exportInfo.PackageManager, exception);
            }
            return destinationFileName;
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
            // The inner error uses the download-cache "version not found" result code, with the
            // package name and version as its arguments; the task is faulted rather than thrown.
            return Task.FromException<List<MediaFeedDefinition>>(new PackageFromInlineException(_packagePath, packageManager, new NIPkgException(NIPkgResult.PackageVersionNotFoundInDownloadCache, packageManager, new[] { packageName, packageVersion })));
        }
    }
}
