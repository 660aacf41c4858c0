// Stand-in for the package-manager engine: package ids, package metadata, event arguments and small enums.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NationalInstruments.PackageManagement.Core
{
    /// <summary>Plug-in kind of a package (the "Plugin" control field).</summary>
    public enum NIPkgPlugin
    {
        None,
        Eula,
        EULA = Eula,
    }

    /// <summary>Flags of a request; the stand-in knows none but the default.</summary>
    public enum NIPkgTransactionFlag
    {
        None,
    }

    /// <summary>Operators of <see cref="PackageManager.CompareVersions"/>.</summary>
    public enum NIPkgCompareOperatorType
    {
        Equals,
    }

    /// <summary>Version of the engine.</summary>
    public static class NIPkgVersion
    {
        public const string kNIPkgVersionStringCompiled = "20.0.0";
    }

    /// <summary>
    /// Identifies a package by name, version and architecture. The package string is
    /// "name[:architecture][=version]", e.g. "foo:x64=1.2.3"; equality is by value.
    /// </summary>
    public sealed class PackageId : IEquatable<PackageId>
    {
        public PackageId(string name, string version, string architecture)
        {
            PackageName = name;
            Version = version;
            Architecture = architecture;
        }

        public string PackageName { get; }
        public string Version { get; }
        public string Architecture { get; }

        public string PackageString =>
            PackageName
            + (string.IsNullOrEmpty(Architecture) ? string.Empty : ":" + Architecture)
            + (string.IsNullOrEmpty(Version) ? string.Empty : "=" + Version);

        /// <summary>Parses a package string made by <see cref="PackageString"/>.</summary>
        public static PackageId Parse(string packageString)
        {
            string version = null, architecture = null;
            var name = packageString.Trim();
            var equals = name.IndexOf('=');
            if (equals >= 0)
            {
                version = name.Substring(equals + 1).Trim();
                name = name.Substring(0, equals).Trim();
            }
            var colon = name.IndexOf(':');
            if (colon >= 0)
            {
                architecture = name.Substring(colon + 1).Trim();
                name = name.Substring(0, colon).Trim();
            }
            return new PackageId(name, version, architecture);
        }

        /// <summary>True when the metadata has this name, and this version and architecture where they are given.</summary>
        public bool Matches(PackageMetadata package) =>
            string.Equals(package.PackageName, PackageName, StringComparison.Ordinal)
            && (string.IsNullOrEmpty(Version) || ControlFile.CompareVersions(package.Version, Version) == 0)
            && (string.IsNullOrEmpty(Architecture) || string.Equals(package.Architecture, Architecture, StringComparison.OrdinalIgnoreCase));

        public bool Equals(PackageId other) =>
            other != null
            && string.Equals(PackageName, other.PackageName, StringComparison.Ordinal)
            && string.Equals(Version, other.Version, StringComparison.Ordinal)
            && string.Equals(Architecture, other.Architecture, StringComparison.Ordinal);

        public override bool Equals(object obj) => Equals(obj as PackageId);

        public override int GetHashCode() => (PackageName ?? string.Empty).GetHashCode() ^ (Version ?? string.Empty).GetHashCode() ^ (Architecture ?? string.Empty).GetHashCode();

        public override string ToString() => PackageString;
    }

    /// <summary>
    /// Metadata of one package: the fields of its control stanza (Package, Version, Architecture,
    /// Filename, Depends, Plugin, SourceFeed, ...). Compared by reference.
    /// </summary>
    public sealed class PackageMetadata
    {
        private readonly Dictionary<string, string> _fields;

        public PackageMetadata(IDictionary<string, string> fields)
        {
            _fields = new Dictionary<string, string>(fields, StringComparer.OrdinalIgnoreCase);
        }

        public string PackageName => GetAttribute("Package", CultureInfo.InvariantCulture);
        public string Version => GetAttribute("Version", CultureInfo.InvariantCulture);
        public string Architecture => GetAttribute("Architecture", CultureInfo.InvariantCulture) ?? string.Empty;

        /// <summary>File name or feed-relative path of the package file; name_version_architecture.nipkg when the stanza has none.</summary>
        public string Filename => GetAttribute("Filename", CultureInfo.InvariantCulture)
            ?? string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}.nipkg", PackageName, Version, Architecture);

        public NIPkgPlugin Plugin => string.Equals(GetAttribute("Plugin", CultureInfo.InvariantCulture), "eula", StringComparison.OrdinalIgnoreCase) ? NIPkgPlugin.Eula : NIPkgPlugin.None;

        /// <summary>Value of a control field, or null when absent.</summary>
        public string GetAttribute(string name, CultureInfo culture) => _fields.TryGetValue(name, out var value) ? value : null;

        /// <summary>All control fields, in no particular order.</summary>
        public IReadOnlyDictionary<string, string> Fields => _fields;

        internal PackageMetadata With(string field, string value)
        {
            var copy = new PackageMetadata(_fields);
            copy._fields[field] = value;
            return copy;
        }

        public override string ToString() => new PackageId(PackageName, Version, Architecture).PackageString;
    }

    /// <summary>A package to reference from another feed, given by a path relative to the pool folder (or an absolute path).</summary>
    public sealed class PackageFeedReference
    {
        public PackageFeedReference(PackageId package, string feedPathRelativeToPool)
        {
            Package = package;
            FeedPathRelativeToPool = feedPathRelativeToPool;
        }

        public PackageId Package { get; }
        public string FeedPathRelativeToPool { get; }
    }

    /// <summary>A configured feed: its name and its location (folder path or file: URI).</summary>
    public sealed class FeedConfiguration
    {
        public string Name { get; set; }
        public string Uri { get; set; }
    }

    public class FeedConfigurationAvailableEventArgs : EventArgs
    {
        public FeedConfiguration FeedConfiguration { get; set; }
        public object Context { get; set; }
    }

    public class PackageMetadataEventArgs : EventArgs
    {
        public PackageMetadata PackageMetadata { get; set; }
        public object Context { get; set; }
    }

    public class ProxyAuthenticationRequiredEventArgs : EventArgs
    {
        public Uri ProxyUrl { get; set; }
        public bool Handled { get; set; }
    }
}
