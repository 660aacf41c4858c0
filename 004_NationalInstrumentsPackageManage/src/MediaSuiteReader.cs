using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Tools;

namespace NationalInstruments.PackageManagement.Deployment
{
    public static class MediaSuiteReader
    {
        /// <summary>
        /// Reads the media suite.
        /// </summary>
        /// <param name="suiteFile">The suite file.</param>
        /// <param name="packageManager">The associated <see cref="PackageManager"/>.</param>
        /// <returns>Media suite</returns>
        public static MediaSuiteDefinition ReadSuite(string suiteFile, PackageManager packageManager)
        {
            // SelfContainedProduct is declared as a known type, so the reader can resolve it while
            // reading the suite.
            var knownTypes = new[] { typeof(SelfContainedProduct) };
            return JsonReader<MediaSuiteDefinition>.ReadDefinition(suiteFile, packageManager, knownTypes);
        }
    }
}
