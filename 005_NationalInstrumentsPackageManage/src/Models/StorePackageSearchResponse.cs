/*
 * Data contract for a package search reply, holding the total count and the major releases
 * returned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    [DataContract]
    public class StorePackageSearchResponse
    {
        /// <summary>
        /// Marked required, so deserializing a reply that lacks totalItems throws.
        /// </summary>
        [DataMember(Name = "totalItems", IsRequired = true)]
        public int TotalItems { get; set; }

        [DataMember(Name = "results")]
        public List<StoreItemPackageSearchMajorRelease> Results { get; set; }
    }
}
