using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Store Category
    /// </summary>
    [DataContract]
    public class StoreCategory
    {
        /// <summary>
        /// ID of Store Category
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// ID of Parent Store Category
        /// </summary>
        [DataMember(Name = "parentID")]
        public string ParentId { get; set; }

        /// <summary>
        /// Name of Store Category
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Description of Store Category
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Metadata for Store Category
        /// </summary>
        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }
    }
}
