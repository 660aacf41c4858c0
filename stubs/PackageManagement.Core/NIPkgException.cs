// Stand-in for the package-manager engine: result codes, their messages and the engine's exception.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NationalInstruments.PackageManagement.Core
{
    /// <summary>Result codes of the engine that the deployment library uses, and two of the stand-in's own.</summary>
    public enum NIPkgResult
    {
        Success = 0,
        kNIPkgErr_Deployment_GeneratingMetadata,
        kNIPkgErr_Deployment_GenerateMetadataFile,
        kNIPkgErr_Deployment_NoFeedsFound,
        NIPkgResultDeploymentCouldNotLocatePackage,
        NIPkgResultDeploymentFilenameNotFoundForPackage,
        DeploymentPathIsTooLong,
        NIPkgResultDeploymentResolveSourceFailed,
        DeprecatedInstallerError,
        IncompatibleInstallerError,
        InvalidInstallerError,
        NIPackageManagerNotInstalled,
        PackageFromStoreApiError,
        NIPkgResultPackageManagerDeploymentSupportFilesDirectoryDoesNotExist,
        FileNotFoundInDownloadCache,
        PackageVersionNotFoundInDownloadCache,
        FilenameNotFoundInOriginalSource,
        PackageVersionNotFoundInOriginalSource,
        NIPkgResultDeploymentStoreApiNotConfigured,
        NIPkgResultDeploymentCouldNotLocalizePackageFromCache,
        NIPkgResultDeploymentCouldNotLocalizePackageFromAvailableFeeds,
        NIPkgResultDeploymentCouldNotLocalizePackageFromDownloadCache,
        NIPkgResultDeploymentCouldNotLocalizePackageFromOriginalSource,
        NIPkgResultDeploymentCouldNotLocalizePackageFromFeed,
        NIPkgResultDeploymentCouldNotLocalizePackageFromInline,
        SupportFilesExportFailure,
        DeploymentFactory_PackageFinderStrategyIsEmpty,
        DeploymentFactory_CannotFindDependencyException,
        DeploymentFactory_CreateFeed,

        /// <summary>Stand-in's own: a feed folder has no index. {0} = feed.</summary>
        FeedNotFound,

        /// <summary>Stand-in's own: a file is not a package file. {0} = file.</summary>
        InvalidPackageFile,
    }

    /// <summary>Message templates; {0}, {1}, ... are the substitutions given with the code.</summary>
    internal static class NIPkgMessages
    {
        private static readonly Dictionary<NIPkgResult, string> Templates = new Dictionary<NIPkgResult, string>
        {
            [NIPkgResult.Success] = "The operation succeeded.",
            [NIPkgResult.kNIPkgErr_Deployment_GeneratingMetadata] = "An error occurred while generating the metadata of the product '{0}'.",
            [NIPkgResult.kNIPkgErr_Deployment_GenerateMetadataFile] = "An error occurred while writing the suite definition file.",
            [NIPkgResult.kNIPkgErr_Deployment_NoFeedsFound] = "No feeds were found for the package '{0}' version '{1}'.",
            [NIPkgResult.NIPkgResultDeploymentCouldNotLocatePackage] = "Could not locate the package '{0}' version '{1}' ({2}).",
            [NIPkgResult.NIPkgResultDeploymentFilenameNotFoundForPackage] = "No file was found for the package '{0}' version '{1}' ({2}).",
            [NIPkgResult.DeploymentPathIsTooLong] = "A path is longer than {0} characters in the output folder '{1}'.",
            [NIPkgResult.NIPkgResultDeploymentResolveSourceFailed] = "The sources of the product '{0}' could not be exported.",
            [NIPkgResult.DeprecatedInstallerError] = "The installer '{0}' is of a previous generation and is no longer supported.",
            [NIPkgResult.IncompatibleInstallerError] = "The installer version '{0}' is not supported.",
            [NIPkgResult.InvalidInstallerError] = "The file is not a valid installer.",
            [NIPkgResult.NIPackageManagerNotInstalled] = "The package manager is not installed.",
            [NIPkgResult.PackageFromStoreApiError] = "Could not locate the package from the store.",
            [NIPkgResult.NIPkgResultPackageManagerDeploymentSupportFilesDirectoryDoesNotExist] = "The folder of the deployment support files does not exist.",
            [NIPkgResult.FileNotFoundInDownloadCache] = "The package file was not found in the download cache.",
            [NIPkgResult.PackageVersionNotFoundInDownloadCache] = "The package '{0}' version '{1}' was not found in the download cache.",
            [NIPkgResult.FilenameNotFoundInOriginalSource] = "The package '{0}' version '{1}' has no original source feed.",
            [NIPkgResult.PackageVersionNotFoundInOriginalSource] = "The package '{0}' version '{1}' was not found in its original source feed '{2}'.",
            [NIPkgResult.NIPkgResultDeploymentStoreApiNotConfigured] = "The store is not configured.",
            [NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromCache] = "Could not locate the package in the local package cache.",
            [NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromAvailableFeeds] = "Could not locate the package in the available feeds.",
            [NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromDownloadCache] = "Could not locate the package in the download cache.",
            [NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromOriginalSource] = "Could not locate the package in its original source feed.",
            [NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromFeed] = "Could not locate the package in the feed '{0}'.",
            [NIPkgResult.NIPkgResultDeploymentCouldNotLocalizePackageFromInline] = "Could not locate the package in the package file '{0}'.",
            [NIPkgResult.SupportFilesExportFailure] = "The feed '{0}' holds no packages to export.",
            [NIPkgResult.DeploymentFactory_PackageFinderStrategyIsEmpty] = "No package locator strategy is configured.",
            [NIPkgResult.DeploymentFactory_CannotFindDependencyException] = "A dependency could not be found: {0}",
            [NIPkgResult.DeploymentFactory_CreateFeed] = "The feed '{0}' could not be created at '{1}'.",
            [NIPkgResult.FeedNotFound] = "The feed '{0}' was not found or has no index.",
            [NIPkgResult.InvalidPackageFile] = "The file '{0}' is not a package file.",
        };

        public static string Template(NIPkgResult result) =>
            Templates.TryGetValue(result, out var text) ? text : "Package manager error " + (int)result + ".";

        /// <summary>Fills {0}, {1}, ... with the substitutions; a missing one becomes empty.</summary>
        public static string Format(NIPkgResult result, IEnumerable<string> substitutions)
        {
            var text = Template(result);
            var values = (substitutions ?? Enumerable.Empty<string>()).ToList();
            for (var i = 0; text.Contains("{" + i + "}"); i++)
            {
                text = text.Replace("{" + i + "}", i < values.Count ? values[i] ?? string.Empty : string.Empty);
            }
            return text;
        }
    }

    /// <summary>Error of the engine: a result code, its message and the causes.</summary>
    public class NIPkgException : Exception
    {
        public NIPkgException(NIPkgResult result, PackageManager packageManager, IEnumerable<string> additionalDescriptionSubstitutions = null,
            IEnumerable<Exception> innerExceptions = null)
            : this(result, NIPkgMessages.Format(result, additionalDescriptionSubstitutions), (innerExceptions ?? Enumerable.Empty<Exception>()).Where(e => e != null).ToList())
        {
        }

        private NIPkgException(NIPkgResult result, string message, IList<Exception> innerExceptions)
            : base(message, innerExceptions.FirstOrDefault())
        {
            Result = result;
            InnerExceptions = new ReadOnlyCollection<Exception>(innerExceptions);
        }

        /// <summary>The result code.</summary>
        public NIPkgResult Result { get; }

        /// <summary>All causes; <see cref="Exception.InnerException"/> is the first.</summary>
        public ReadOnlyCollection<Exception> InnerExceptions { get; }
    }
}
