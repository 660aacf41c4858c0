/*
 * Id/value pair used for companies, categories, languages and bitnesses, with value equality so
 * that instances with the same Id and Value match in lists and hash sets.
 */
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    [DataContract]
    public class StoreIdValue : System.IEquatable<StoreIdValue>
    {
        /// <summary>
        /// Store Metadata ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Store Metadata Value
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }

        public bool Equals(StoreIdValue other)
        {
            // String == is ordinal and case-sensitive, and two null Ids count as equal.
            return other != null && other.Id == Id && other.Value == Value;
        }

        public override bool Equals(object other)
        {
            var val = other as StoreIdValue;
            if (val == null)
            {
                return false;
            }

            return Equals(val);
        }

        public override int GetHashCode()
        {
            // Null members hash as 0, consistent with Equals treating null as equal to null;
            // swapped Id and Value hash alike, but Equals still tells them apart.
            return (Id?.GetHashCode() ?? 0) ^ (Value?.GetHashCode() ?? 0);
        }
    }
}
