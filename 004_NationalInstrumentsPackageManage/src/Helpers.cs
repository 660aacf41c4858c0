using System;
using System.IO;
using System.Linq;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Path helpers of the suite definition file.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Returns the path of a feed as the suite file stores it: relative to the folder of the
        /// suite file (the bin folder of <paramref name="outputDir"/>), with '/' separators.
        /// For example the feed "out/feeds/a" of the output folder "out" gives "../feeds/a".
        /// </summary>
        public static string ToSuiteFileFeedRelativeFormat(string absoluteFeedPath, string outputDir)
        {
            char[] separators = { '/', '\\' };
            var comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var from = Path.GetFullPath(Path.Combine(outputDir, "bin")).Split(separators, StringSplitOptions.RemoveEmptyEntries);
            var to = Path.GetFullPath(absoluteFeedPath).Split(separators, StringSplitOptions.RemoveEmptyEntries);

            var common = 0;
            while (common < from.Length && common < to.Length && string.Equals(from[common], to[common], comparison))
            {
                common++;
            }

            return string.Join("/", Enumerable.Repeat("..", from.Length - common).Concat(to.Skip(common)));
        }
    }
}
