using NationalInstruments.PackageManagement.Core;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// This exception is thrown when an operation on a path fails because it was too long.
    /// </summary>
    public class DeploymentPathTooLongException : NIPkgException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentPathTooLongException"/> class.
        /// </summary>
        /// <param name="maxTotalPathLength">The maximum combined path length that the file system supports.</param>
        /// <param name="path">The partial path that was too long.</param>
        /// <param name="packageManager">
        /// The instance of the package manager used for package management operations, or null if no package
        /// manager instance was used.
        /// </param>
        /// <param name="innerExceptions">An exception that is the cause of the exception.</param>
        public DeploymentPathTooLongException(int maxTotalPathLength,
            string path,
            PackageManager packageManager,
            params Exception[] innerExceptions)
            : base(NIPkgResult.DeploymentPathIsTooLong, packageManager,
            additionalDescriptionSubstitutions : new string[]
            {
                maxTotalPathLength.ToString(CultureInfo.InvariantCulture),
                path
            },
            (IEnumerable<Exception>?)innerExceptions)
        {
        }
    }
}
