using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using Microsoft.Win32;
using NationalInstruments.PackageManagement.Core;
using NationalInstruments.PackageManagement.Deployment;
using Xunit;

// The installer-binaries setting is one registry value for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Part004.Tests
{
    /// <summary>
    /// A temporary folder with a package-manager root (engine), a user feed (feed) and an output
    /// folder (out). The registry value naming the installer binaries points at a support folder
    /// holding Install.exe and bin/Install.exe (Mono's machine registry is moved into a temp folder).
    /// </summary>
    internal sealed class DeploymentSandbox : IDisposable
    {
        public const string SupportKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\National Instruments\\NI Package Manager\\CurrentVersion";
        public static readonly string SupportDir;

        static DeploymentSandbox()
        {
            SupportDir = Path.Combine(MonoRegistry.SharedDir, "support");
            Directory.CreateDirectory(Path.Combine(SupportDir, "bin"));
            File.WriteAllText(Path.Combine(SupportDir, "Install.exe"), "launcher");
            File.WriteAllText(Path.Combine(SupportDir, "bin", "Install.exe"), "installer");
            Registry.SetValue(SupportKey, "DeploymentSupport", SupportDir);
        }

        public DeploymentSandbox()
        {
            Root = Path.Combine(Path.GetTempPath(), "part004-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Feed);
            Directory.CreateDirectory(Path.Combine(Root, "engine"));
            File.WriteAllText(Path.Combine(Root, "engine", "feeds.conf"), "user=" + Feed + "\n");
            Engine = new PackageManager(Path.Combine(Root, "engine"));
        }

        public string Root { get; }
        public string Feed => Path.Combine(Root, "feed");
        public string Out => Path.Combine(Root, "out");
        public PackageManager Engine { get; }

        /// <summary>Writes a package file into the feed and indexes the feed; returns the file.</summary>
        public string Package(string name, string version, string fields = "")
        {
            var file = Path.Combine(Feed, name + "_" + version + "_x64.nipkg");
            File.WriteAllText(file, "Package: " + name + "\nVersion: " + version + "\nArchitecture: x64\n" + fields + "\npayload\n");
            Engine.IndexFeed(Feed);
            return file;
        }

        /// <summary>The feed app 1.0 (depends on lib and the EULA app-eula), lib 2.0, app-eula 1.0.</summary>
        public string AppWithDependencies()
        {
            Package("lib", "2.0");
            Package("app-eula", "1.0", "Plugin: eula\n");
            return Package("app", "1.0", "Depends: lib (>= 2.0), app-eula\n");
        }

        public static PackageId Id(string name, string version) => new PackageId(name, version, "x64");

        public string[] PoolFiles() => Directory.GetFiles(Path.Combine(Out, "pool")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray();

        public MediaSuiteDefinition ReadSuite()
        {
            using (var stream = File.OpenRead(Path.Combine(Out, "bin", "suite.dat")))
            {
                return (MediaSuiteDefinition)new DataContractJsonSerializer(typeof(MediaSuiteDefinition)).ReadObject(stream);
            }
        }

        /// <summary>The exception and all its inner exceptions.</summary>
        public static IEnumerable<Exception> All(Exception ex) =>
            new[] { ex }.Concat(((ex as AggregateException)?.InnerExceptions ?? (ex as NIPkgException)?.InnerExceptions ?? (IEnumerable<Exception>)new[] { ex.InnerException })
                .Where(e => e != null).SelectMany(All));

        public void Dispose()
        {
            Engine.Dispose();
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }

    internal static class MonoRegistry
    {
        /// <summary>The folder shared by the tests of a run: the support folder and Mono's machine registry.</summary>
        internal static string SharedDir => Path.Combine(Path.GetTempPath(), "part004-tests");

        /// <summary>
        /// Mono reads MONO_REGISTRY_PATH once, at the first registry access of the process, so it is
        /// set when this assembly loads, before any test (or the store client) reads the registry.
        /// </summary>
        [ModuleInitializer]
        internal static void MoveMachineRegistry()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(SharedDir, "registry"));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks a method the compiler calls when the module loads (not in .NET Framework 4.8).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
