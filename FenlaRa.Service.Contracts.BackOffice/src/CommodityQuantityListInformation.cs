using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An object that stores total quantity bought by the commodity Id
    /// </summary>
    [DataContract]
    public class CommodityQuantityListInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityQuantityListInformation()
        {
            // The defaults give an empty Id and a zero total. A caller can tell an unfilled entry
            // by Guid.Empty.
            Id = Guid.Empty;
            Quantity = 0M;
        }

        /// <summary>
        /// The ID of the material that is actually carrying the quantity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// The total quantity assigned to the Id item as the incoming material
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
    }
}
