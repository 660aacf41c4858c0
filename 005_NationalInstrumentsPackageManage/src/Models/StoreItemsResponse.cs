using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Shape of data returned from a store item request
    /// </summary>
    [DataContract]
    public class StoreItemsResponse
    {
        /// <summary>
        /// The current page.
        /// </summary>
        [DataMember(Name = "pageNumber")]
        public int PageNumber { get; set; }

        /// <summary>
        /// The number of items per page.
        /// </summary>
        [DataMember(Name = "pageSize")]
        public int PageSize { get; set; }

        /// <summary>
        /// The total number of pages of results.
        /// </summary>
        [DataMember(Name = "totalPages")]
        public int TotalPages { get; set; }

        /// <summary>
        /// The total number of results.
        /// </summary>
        [DataMember(Name = "totalItems")]
        public int TotalItems { get; set; }

        /// <summary>
        /// The URL of the next page.
        /// </summary>
        [DataMember(Name = "nextPage")]
        public string NextPage { get; set; }

        /// <summary>
        /// The URL of the previous page.
        /// </summary>
        [DataMember(Name = "previousPage")]
        public string PreviousPage { get; set; }

        /// <summary>
        /// The url that produced this response
        /// </summary>
        [DataMember(Name = "url")]
        public string Url { get; set; }

        /// <summary>
        /// The collection of result items.
        /// </summary>
        [DataMember(Name = "results")]
        public List<StoreItem> Results { get; set; }

        /// <summary>
        /// The collection of categories.
        /// </summary>
        [DataMember(Name = "categories")]
        public List<StoreCategory> Categories { get; set; }
    }
}
