using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// This class represents the supportedSoftwareOperatingSystem top-level tag in metadata.xml.
    /// </summary>
    public static class SupportedOs
    {
        /// <summary>
        /// Gets the collection of operating systems represented as string codes, like "windows_7_sp1_64bit".
        /// </summary>
        public static IEnumerable<string> Strings { get; } =
            new[] {
                "windows_7_sp1_32bit",
                "windows_7_sp1_64bit",
                "windows_81_32bit",
                "windows_81_64bit",
                "windows_10_32bit",
                "windows_10_64bit",
                "windows_embedded_standard_7_sp1",
                "windows_server_2008_r2_sp1_64bit",
                "windows_server_2012_r2_64bit"
            };

        /// <summary>
        /// Gets the collection of operating systems represented as string codes.
        /// </summary>
        public static Dictionary<string, string[]> Default { get; } =
            new Dictionary<string, string[]>
            {
                {
                    "windows_x86", new[]{
                        "windows_7_sp1_32bit",
                        "windows_81_32bit",
                        "windows_10_32bit",
                        "windows_embedded_standard_7_sp1"
                    }
                },
                {
                    "windows_x64", new[]{
                        "windows_7_sp1_64bit",
                        "windows_81_64bit",
                        "windows_10_64bit",
                        "windows_embedded_standard_7_sp1",
                        "windows_server_2008_r2_sp1_64bit",
                        "windows_server_2012_r2_64bit"
                    }
                },
                {
                    "windows_all", new[]{
                        "windows_7_sp1_32bit",
                        "windows_7_sp1_64bit",
                        "windows_81_32bit",
                        "windows_81_64bit",
                        "windows_10_32bit",
                        "windows_10_64bit",
                        "windows_embedded_standard_7_sp1",
                        "windows_server_2008_r2_sp1_64bit",
                        "windows_server_2012_r2_64bit"
                    }
                },
                {
                    "suite", new[]{
                        "windows_7_sp1_32bit",
                        "windows_7_sp1_64bit",
                        "windows_81_32bit",
                        "windows_81_64bit",
                        "windows_10_32bit",
                        "windows_10_64bit",
                        "windows_embedded_standard_7_sp1",
                        "windows_server_2008_r2_sp1_64bit",
                        "windows_server_2012_r2_64bit"
                    }
                }
            };

        /// <summary>
        /// Gets a dictionary representing the mapping from metadata.xml id to JSON properties as a string,
        /// like "22681" -> "windows_7_sp1_32bit"
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } =
            new Dictionary<string, string>
            {
                {
                    "22681", "windows_7_sp1_32bit"
                },
                {
                    "22682", "windows_7_sp1_64bit"
                },
                {
                    "Win81_32", "windows_81_32bit"
                },
                {
                    "win81_64", "windows_81_64bit"
                },
                {
                    "23074", "windows_10_32bit"
                },
                {
                    "23075", "windows_10_64bit"
                },
                {
                    "23076", "windows_embedded_standard_7_sp1"
                },
                {
                    "23078", "windows_server_2008_r2_sp1_64bit"
                },
                {
                    "19893", "windows_server_2012_r2_64bit"
                },
            };

    }
}
