using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A collection of information suitable for displaying list, pick lists and other things to do with an info class to 
    /// save information about an commodity paying on a record card
    /// </summary>
    [DataContract]
    public class CommodityUnitListInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityUnitListInformation()
        {
            // Empty values mark a unit-of-measure entry that has not been filled in.
            Id = Guid.Empty;
            Code = String.Empty;
            Description = String.Empty;
        }

        /// <summary>
        /// The unique id of the unit of measure
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// The letter abbreviation for the UOM
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Code { get; set; }
        /// <summary>
        /// The full description of the UOM
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Description { get; set; }
    }
}
