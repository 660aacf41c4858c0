using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// A metadata entry of a store object: the "Store Metadata" id/value pair.
    /// </summary>
    [DataContract]
    public class StoreMetadata : StoreIdValue
    {
    }
}
