// Stand-in for the package-manager engine tools: reading a JSON definition file.
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.Tools
{
    /// <summary>Reads a definition of type <typeparamref name="T"/> from a JSON file.</summary>
    public static class JsonReader<T> where T : class
    {
        /// <exception cref="NIPkgException">The file is missing or is not a definition of that type (InvalidInstallerError).</exception>
        public static T ReadDefinition(string file, PackageManager packageManager, Type[] knownTypes)
        {
            try
            {
                using (var stream = File.OpenRead(file))
                {
                    var definition = new DataContractJsonSerializer(typeof(T), knownTypes).ReadObject(stream) as T;
                    return definition ?? throw new InvalidDataException(file);
                }
            }
            catch (Exception ex)
            {
                throw new NIPkgException(NIPkgResult.InvalidInstallerError, packageManager, null, new[] { ex });
            }
        }
    }
}
