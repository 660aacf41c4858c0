// Stand-in for the package-manager engine: reading and writing control stanzas, feed indexes and versions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace NationalInstruments.PackageManagement.Core
{
    /// <summary>
    /// The text formats of the stand-in. A stanza is a block of "Field: value" lines (a line that
    /// starts with a space continues the previous value); stanzas are parted by blank lines.
    /// A package file (.nipkg) starts with one stanza, its control fields; what follows the first
    /// blank line is the payload and is not read. A feed is a folder holding an index file named
    /// "Packages" with one stanza per package, whose Filename is relative to the feed folder.
    /// </summary>
    internal static class ControlFile
    {
        public const string IndexFileName = "Packages";

        public static List<Dictionary<string, string>> ReadStanzas(TextReader reader, bool firstOnly)
        {
            var stanzas = new List<Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            string lastKey = null, line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    if (current != null && firstOnly)
                    {
                        break;
                    }
                    current = null;
                    continue;
                }
                if ((line[0] == ' ' || line[0] == '\t') && current != null && lastKey != null)
                {
                    current[lastKey] += "\n" + line.Trim();
                    continue;
                }
                var colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                if (current == null)
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    stanzas.Add(current);
                }
                lastKey = line.Substring(0, colon).Trim();
                current[lastKey] = line.Substring(colon + 1).Trim();
            }
            return stanzas;
        }

        public static List<PackageMetadata> ReadStanzaFile(string path)
        {
            if (!File.Exists(path))
            {
                return new List<PackageMetadata>();
            }
            using (var reader = new StreamReader(path, Encoding.UTF8))
            {
                return ReadStanzas(reader, false).Where(s => s.ContainsKey("Package")).Select(s => new PackageMetadata(s)).ToList();
            }
        }

        public static void WriteStanzaFile(string path, IEnumerable<PackageMetadata> packages)
        {
            var text = new StringBuilder();
            foreach (var package in packages)
            {
                // Package, Version and Architecture come first, the other fields after them.
                foreach (var field in package.Fields.OrderBy(f => FieldOrder(f.Key)).ThenBy(f => f.Key, StringComparer.OrdinalIgnoreCase))
                {
                    text.Append(field.Key).Append(": ").Append(field.Value.Replace("\n", "\n ")).Append('\n');
                }
                text.Append('\n');
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        private static int FieldOrder(string key) =>
            key.Equals("Package", StringComparison.OrdinalIgnoreCase) ? 0
            : key.Equals("Version", StringComparison.OrdinalIgnoreCase) ? 1
            : key.Equals("Architecture", StringComparison.OrdinalIgnoreCase) ? 2 : 3;

        /// <summary>Reads the control stanza at the start of a package file.</summary>
        public static PackageMetadata ReadPackageFile(string path)
        {
            using (var reader = new StreamReader(path, Encoding.UTF8))
            {
                var stanza = ReadStanzas(reader, true).FirstOrDefault();
                if (stanza == null || !stanza.ContainsKey("Package") || !stanza.ContainsKey("Version"))
                {
                    throw new NIPkgException(NIPkgResult.InvalidPackageFile, null, new[] { path });
                }
                stanza["Filename"] = Path.GetFileName(path);
                return new PackageMetadata(stanza);
            }
        }

        /// <summary>Turns a feed location (folder path or file: URI) into a full folder path; null for other URIs.</summary>
        public static string FeedFolder(string feed)
        {
            if (string.IsNullOrWhiteSpace(feed))
            {
                return null;
            }
            if (Uri.TryCreate(feed, UriKind.Absolute, out var uri) && feed.Contains("://"))
            {
                return uri.IsFile ? uri.LocalPath : null;
            }
            return Path.GetFullPath(feed);
        }

        /// <summary>Path of <paramref name="path"/> seen from the folder <paramref name="folder"/>, with '/' separators.</summary>
        public static string RelativePath(string folder, string path)
        {
            char[] separators = { '/', '\\' };
            var from = Path.GetFullPath(folder).Split(separators, StringSplitOptions.RemoveEmptyEntries);
            var to = Path.GetFullPath(path).Split(separators, StringSplitOptions.RemoveEmptyEntries);
            var common = 0;
            while (common < from.Length && common < to.Length && from[common] == to[common])
            {
                common++;
            }
            return string.Join("/", Enumerable.Repeat("..", from.Length - common).Concat(to.Skip(common)));
        }

        /// <summary>
        /// Compares versions part by part: runs of digits as numbers, other runs as text, so
        /// "1.10" is above "1.9" and "2.0" equals "2.0.0" only when the missing parts are zero.
        /// </summary>
        public static int CompareVersions(string left, string right)
        {
            var a = VersionParts(left);
            var b = VersionParts(right);
            for (var i = 0; i < Math.Max(a.Count, b.Count); i++)
            {
                var x = i < a.Count ? a[i] : "0";
                var y = i < b.Count ? b[i] : "0";
                int result;
                if (long.TryParse(x, out var nx) && long.TryParse(y, out var ny))
                {
                    result = nx.CompareTo(ny);
                }
                else
                {
                    result = string.CompareOrdinal(x, y);
                }
                if (result != 0)
                {
                    return Math.Sign(result);
                }
            }
            return 0;
        }

        private static List<string> VersionParts(string version)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            bool? digits = null;
            foreach (var c in version ?? string.Empty)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    Flush();
                    continue;
                }
                if (digits != null && digits != char.IsDigit(c))
                {
                    Flush();
                }
                digits = char.IsDigit(c);
                current.Append(c);
            }
            Flush();
            return parts;

            void Flush()
            {
                if (current.Length > 0)
                {
                    parts.Add(current.ToString());
                }
                current.Clear();
                digits = null;
            }
        }

        /// <summary>True when <paramref name="version"/> meets a Depends constraint such as "&gt;= 1.0" (empty = any).</summary>
        public static bool Satisfies(string version, string op, string wanted)
        {
            if (string.IsNullOrEmpty(op))
            {
                return true;
            }
            var c = CompareVersions(version, wanted);
            switch (op)
            {
                case ">=": return c >= 0;
                case "<=": return c <= 0;
                case ">>": case ">": return c > 0;
                case "<<": case "<": return c < 0;
                default: return c == 0;
            }
        }

        /// <summary>
        /// Parses a Depends field: "a (&gt;= 1.0), b | c" gives [[a,&gt;=,1.0]], [[b],[c]]; each item
        /// is a list of alternatives (name, operator, version).
        /// </summary>
        public static List<List<Tuple<string, string, string>>> ParseDepends(string depends)
        {
            var result = new List<List<Tuple<string, string, string>>>();
            foreach (var item in (depends ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var alternatives = new List<Tuple<string, string, string>>();
                foreach (var alternative in item.Split('|'))
                {
                    var text = alternative.Trim();
                    string op = null, version = null;
                    var open = text.IndexOf('(');
                    if (open >= 0)
                    {
                        var constraint = text.Substring(open + 1).TrimEnd(')', ' ').Trim();
                        text = text.Substring(0, open).Trim();
                        var split = constraint.IndexOfAny("0123456789".ToCharArray());
                        op = split > 0 ? constraint.Substring(0, split).Trim() : "=";
                        version = split >= 0 ? constraint.Substring(split).Trim() : constraint;
                    }
                    if (text.Length > 0)
                    {
                        alternatives.Add(Tuple.Create(text, op, version));
                    }
                }
                if (alternatives.Count > 0)
                {
                    result.Add(alternatives);
                }
            }
            return result;
        }
    }
}
