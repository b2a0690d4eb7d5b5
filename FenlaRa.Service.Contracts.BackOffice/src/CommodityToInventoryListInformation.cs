using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This class wraps the user's commodity choice with the options for building inventory from
    /// it.
    /// </summary>
    public class CommodityToInventoryListInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityToInventoryListInformation()
        {
            // CommodityInfo is created up front so callers can fill it in without a null check.
            CommodityInfo = new CommodityListInformation();
            MakeInventoryParent = false;
            // A null SelectedParentId means no parent inventory item has been chosen.
            SelectedParentId = null;
        }

        /// <summary>
        /// An object containing a commodity that has been selected by the user
        /// </summary>
        [DataMember(IsRequired = true)]
        public CommodityListInformation CommodityInfo { get; set; }

        /// <summary>
        /// A flag that determines whether a selected commodity should make all inventory child items to a parent
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean MakeInventoryParent { get; set; }

        /// <summary>
        /// The unique Id of a parent inventory item
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? SelectedParentId { get; set; }
    }
    
}
