using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// JSON reading and writing over the data-contract serializer, so the models' DataMember names
    /// and their OnSerializing / OnDeserialized hooks apply.
    /// </summary>
    public static class JsonSerializer
    {
        public static T Deserialize<T>(string json)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)serializer.ReadObject(stream);
            }
        }

        public static string Serialize<T>(T value)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
