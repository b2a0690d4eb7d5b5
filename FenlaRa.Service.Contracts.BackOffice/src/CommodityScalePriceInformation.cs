using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A simple information set that represents a small set of information about a particular commodity focusing on its scale prices for a given commodity
    /// </summary>
    [DataContract]
    public class CommodityScalePriceInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityScalePriceInformation()
        {
            // Each price entry built locally gets a new Guid, unlike the list contracts, which
            // start at Guid.Empty. Set Id to the real commodity's Id before sending.
            Id = Guid.NewGuid();
            Code = String.Empty;
            PrintDescription = String.Empty;
            ScalePrice = 0.0M;
            // Null unit IDs mean no unit has been chosen for the scale price or the max price.
            UnitOfMeasureId = null;
            MaxPrice = 0.0M;
            MaxUnitId = null;
        }

        /// <summary>
        /// The unique Id of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// The code representing the commodity (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Code { get; set; }
        /// <summary>
        /// The user editable description of the commodity that also prints on the ticket (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String PrintDescription { get; set; }
        /// <summary>
        /// The price to pay for the commodity at the selected unit of measure (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal ScalePrice { get; set; }
        /// <summary>
        /// Maximum allowed price for item (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal MaxPrice { get; set; }
        /// <summary>
        /// The ID for the unit of measure in which you pay for the commodity in (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? UnitOfMeasureId { get; set; }
        /// <summary>
        /// Unique id of the maximum price unit (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? MaxUnitId { get; set; }
    }
}
