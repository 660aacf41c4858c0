using System;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Provides the package that was exported and the file it was written to.
    /// </summary>
    public class ExportedPackageEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportedPackageEventArgs"/> class.
        /// </summary>
        /// <param name="package">The package that was exported.</param>
        /// <param name="filePath">The path of the exported file.</param>
        public ExportedPackageEventArgs(PackageMetadata package, string filePath)
        {
            Package = package;
            FilePath = filePath;
        }

        /// <summary>
        /// Gets the package that was exported.
        /// </summary>
        public PackageMetadata Package { get; }

        /// <summary>
        /// Gets the path of the exported file.
        /// </summary>
        public string FilePath { get; }
    }
}
