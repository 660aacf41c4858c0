using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// This class represents the supportedSoftwareLanguages top-level tag in metadata.xml.
    /// </summary>
    public static class SupportedSoftwareLanguages
    {
        /// <summary>
        /// Gets the collection of languages represented as string codes, like "en".
        /// </summary>
        public static IEnumerable<string> Strings { get; } =
            new[] {
                "zh",
                "en",
                "fr",
                "de",
                "ja",
                "ko"
            };

        /// <summary>
        /// Gets the collection of languages represented as string codes.
        /// </summary>
        public static IEnumerable<string> Default { get; } =
            new[] {
                "zh",
                "en",
                "fr",
                "de",
                "ja",
                "ko"
            };

        /// <summary>
        /// Maps a key to a narrower language set to use in place of Default. The only entry allows
        /// "partner_product" just English.
        /// </summary>
        public static Dictionary<string, string[]> AlternateDefault { get; } = 
            new Dictionary<string, string[]> 
            {
                {
                    "partner_product", new[] {"en"}
                }
            };

        /// <summary>
        /// Gets a dictionary representing the mapping from metadata.xml id to JSON properties as a string,
        /// like "1" -> "zh"
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } =
            new Dictionary<string, string>
            {
                {
                    "1", "zh"
                },
                {
                    "2", "en"
                },
                {
                    "3", "fr"
                },
                {
                    "4", "de"
                },
                {
                    "5", "ja"
                },
                {
                    "6", "ko"
                }
            };
    }
}
