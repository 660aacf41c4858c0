using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Class to organize the package source dependency   
    /// </summary>
    public class SourceDependenciesHandler
    {
        #region Members
        /// <summary>
        /// A plain list with no locking, so it is not meant for use from several threads at once,
        /// and duplicates are allowed.
        /// </summary>
        private List<InlinePackageSource> _sourceDependencies;
        #endregion

        #region Constructors
        public SourceDependenciesHandler()
        {
            _sourceDependencies = new List<InlinePackageSource>();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Add a dependency source package
        /// </summary>
        /// <param name="dependencySource"></param>
        public void Add(InlinePackageSource dependencySource)
        {
            _sourceDependencies.Add(dependencySource);
        }

        /// <summary>
        /// Add multiple dependency source packages
        /// </summary>
        /// <param name="dependencySources"></param>
        public void Add(IEnumerable<InlinePackageSource> dependencySources)
        {
            _sourceDependencies.AddRange(dependencySources);
        }

        /// <summary>
        /// Clear all the source dependencies
        /// </summary>
        public void Clear()
        {
            _sourceDependencies.Clear();
        }

        /// <summary>
        /// Returns all the package paths of all the source dependencies
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetPaths()
        {
            // The result is computed lazily, so it reflects later Add or Clear calls made before
            // it is enumerated.
            return _sourceDependencies.Select(packageSource => packageSource.PackagePath);
        }

        /// <summary>
        /// Returns true if this package is a source dependency.
        /// </summary>
        /// <param name="packageMetadata"></param>
        /// <returns></returns>
        public bool IsPackageASourceDependency(PackageMetadata packageMetadata)
        {
            // Any single match is enough, so duplicate sources do not change the result.
            var numberOfSourceDependency = _sourceDependencies.Where(sourceDependency => IsSamePackage(sourceDependency, packageMetadata)).Count();
            return numberOfSourceDependency > 0;
        }
        #endregion
        #region Static Methods
        private static bool IsSamePackage(InlinePackageSource packageSource, PackageMetadata dependencyPackageMetadata)
        {
            // Only file names are compared, case-insensitively, so the same file name in two
            // different folders counts as the same package; for example "C:\a\Foo.nipkg" matches
            // "foo.nipkg".
            var packageFilename = Path.GetFileName(packageSource.PackagePath);
            var dependencyPackageFilename = Path.GetFileName(dependencyPackageMetadata.Filename);
            return string.Compare(packageFilename, dependencyPackageFilename, true) == 0;
        }
        #endregion
    }
}
