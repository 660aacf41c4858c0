/*
 * Data contract for one filter offered by the store: an integer id, a display name and
 * description, the field it applies to and its value type. Its allowed values and its own metadata
 * both reuse StoreMetadata entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Store Filter
    /// </summary>
    [DataContract]
    public class StoreFilter
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "fieldName")]
        public string FieldName { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "valueType")]
        public string ValueType { get; set; }

        [DataMember(Name = "values")]
        public List<StoreMetadata> Values { get; set; }

        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }
    }
}
