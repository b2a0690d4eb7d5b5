using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A collection of information suitable for displaying list, pick lists and other things to do with an info class to 
    /// save information about an commodity paying on a record card
    /// </summary>
    [DataContract]
    public class CommodityInventoryListInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityInventoryListInformation()
        {
            // Empty Id and empty text mark an unfilled inventory entry. Received entries skip this
            // constructor.
            Id = Guid.Empty;
            Abbreviation = String.Empty;
            Description = String.Empty;
        }

        /// <summary>
        /// The Unique ID of the inventory item
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// The Abbreviation used to select the inventory item
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Abbreviation { get; set; }
        /// <summary>
        /// The description of the inventory item
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Description { get; set; }
    }
}
