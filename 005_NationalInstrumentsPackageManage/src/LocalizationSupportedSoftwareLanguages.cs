using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// This class represents the supportedSoftwareLanguages top-level tag in metadata.xml.
    /// </summary>
    public static class LocalizationSupportedSoftwareLanguages
    {
        /// <summary>
        /// Gets the collection of languages represented as string codes, like "en".
        /// </summary>
        public static IEnumerable<string> Strings { get; } =
            new[] {
                "en",
                "fr",
                "de",
                "ja",
                "ko",
                "zh-cn"
            };

        /// <summary>
        /// Gets the collection of languages represented as string codes.
        /// </summary>
        public static IEnumerable<string> Default { get; } =
            new[] {
                "en"
            };

        /// <summary>
        /// Gets a dictionary representing the mapping from metadata.xml id to JSON properties as a string,
        /// like "zh-CN" -> "zh-cn"
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } =
            new Dictionary<string, string>
            {
                {
                    "en", "en"
                },
                {
                    "fr", "fr"
                },
                {
                    "de", "de"
                },
                {
                    "ja", "ja"
                },
                {
                    "ko", "ko"
                },
                {
                    "zh-CN", "zh-cn"
                }
            };
    }
}
