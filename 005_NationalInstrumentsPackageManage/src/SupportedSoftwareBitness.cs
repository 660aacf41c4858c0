using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// This class represents the suppportedSoftwareBitness top-level tag in metadata.xml.
    /// </summary>
    public static class SupportedSoftwareBitness
    {
        /// <summary>
        /// Gets the collection of bitnesses represented as string codes, like "64bit".
        /// </summary>
        public static IEnumerable<string> Strings { get; } =
            new[] {
                "32bit",
                "64bit"
            };

        /// <summary>
        /// Gets the collection of architecture represented as string codes.
        /// </summary>
        public static Dictionary<string, string[]> ArchitectureDefault { get; } =
            new Dictionary<string, string[]>
        {
            {
                "windows_x86", new[] {"32bit"}
            },
            {
                "windows_x64", new[] {"64bit"}
            },
            {
                "windows_all", new[] {"32bit", "64bit"}
            },
        };

        /// <summary>
        /// Gets a dictionary representing the mapping from metadata.xml id to JSON properties as a string,
        /// like "0" -> "32bit"
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } =
            new Dictionary<string, string>
            {
                {
                    "0", "32bit"
                },
                {
                    "1", "64bit"
                }
            };
    }
}
