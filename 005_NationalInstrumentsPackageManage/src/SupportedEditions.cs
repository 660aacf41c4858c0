using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// This class represents the supportedSoftwareEdition top-level tag in metadata.xml.
    /// </summary>
    public static class SupportedEditions
    {
        /// <summary>
        /// Gets the collection of editions represented as string codes like "full".
        /// </summary>
        public static IEnumerable<string> Strings { get; } =
            new[] {
                "base",
                "enterprise",
                "full",
                "professional",
                "media",
                "education",
                "home",
                "runtime",
                "student",
                "standard",
                "advanced",
                "runtime_with_configuration_support",
                "side_by_side_runtime",
                "operator",
                "pc",
                "community"
            };

        /// <summary>
        /// Gets the collection of editions represented as string codes.
        /// </summary>
        public static IEnumerable<string> Default { get; } =
            new[]
        {
            "full"
        };

        /// <summary>
        /// Gets a dictionary representing the mapping from metadata.xml id to JSON properties as a string,
        /// like "6" -> "professional"
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } =
            new Dictionary<string, string>
            {
                {
                    "2", "base"
                },
                {
                    "3", "enterprise"
                },
                {
                    "4", "full"
                },
                {
                    "6", "professional"
                },
                {
                    "10", "media"
                },
                {
                    "11", "education"
                },
                {
                    "12", "home"
                },
                {
                    "13", "runtime"
                },
                {
                    "14", "student"
                },
                {
                    "15", "standard"
                },
                {
                    "16", "advanced"
                },
                {
                    "17", "runtime_with_configuration_support"
                },
                {
                    "18", "side_by_side_runtime"
                },
                {
                    "19", "operator"
                },
                {
                    "20", "pc"
                },
                {
                    "21", "community"
                }
            };
    }
}
