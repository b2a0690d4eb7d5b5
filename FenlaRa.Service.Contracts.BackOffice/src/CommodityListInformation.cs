using System;
using System.Linq;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A collection of information suitable for displaying list, pick lists and other things to do with an info class to 
    /// save information about an commodity paying on a record card
    /// </summary>
    [DataContract]
    public class CommodityListInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityListInformation()
        {
            // These defaults apply only to list entries built in code, because deserialization
            // bypasses the constructor. An empty Id marks an entry not tied to a commodity.
            Id = Guid.Empty;

            Code = String.Empty;
            PrintDescription = String.Empty;
            // Prices start at zero, and the unit IDs start null.
            ScalePrice = 0.0M;
            UnitOfMeasure = String.Empty;
            UnitOfMeasureId = null;
            MaxPrice = 0.0M;
            MaxUnit = String.Empty;
            MaxUnitId = null;
            Type = String.Empty;
            Shrink = 0.0m;
            
            IsDisabled = false;
            // Same colour defaults as CommodityInformation: white 12-point text on black. Keep
            // these in step so list and edit views look alike.
            ForegroundColor = "#FFFFFF";
            BackgroundColor = "#000000";
            TextSize = 12;

            IsParentItem = false;
            // An empty ParentId is the usual case. A parent is set only where a yard prices the
            // same metal under a different name.
            ParentId = Guid.Empty;
            YardId = Guid.Empty;
            Name = String.Empty;
            MenuText = String.Empty;
            YardName = String.Empty;
            IsReward = false;

            // A null group leaves the entry without a group when lists are sorted by
            // CommodityGroupUdlvId.
            CommodityGroupUdlvId = null;
        }

        /// <summary>
        /// The Unique ID of the commodity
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
        /// The code for the unit of measure in which you pay for the commodity in (This is specific to the yard, this is the UF Code)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String UnitOfMeasure { get; set; }
        /// <summary>
        /// The code for the unit of measure in which you pay for the commodity in (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? UnitOfMeasureId { get; set; }
        /// <summary>
        /// Maximum allowed price for item (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal MaxPrice { get; set; }
        /// <summary>
        /// The code for the unit of measure in which the maximum price is paid in (This is specific to the yard, this is the UF Code)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String MaxUnit { get; set; }
        /// <summary>
        /// Unique ID of the maximum price unit (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? MaxUnitId { get; set; }
        /// <summary>
        /// The type of commodity (ferrous, non ferrous, misc)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Type { get; set; }
        /// <summary>
        /// The Shrink amount which represents a handling fee when purchasing (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Shrink { get; set; }

        /// <summary>
        /// Determines whether the item is disabled (Deleted) from the commodity table
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Touch View text colour, held as a colour string such as the "#FFFFFF" default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ForegroundColor { get; set; }

        [DataMember(IsRequired = true)]
        public string BackgroundColor { get; set; }

        [DataMember(IsRequired = true)]
        public Int32 TextSize { get; set; }
        /// <summary>
        /// To be used for future functionality
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsParentItem { get; set; }

        /// <summary>
        /// sets the parent ID of this commodity item that uses a different scrap name but uses the same metal defined in the commodity table
        /// For most cases this is just an empty GUID, but some yards keep different prices for different commodity names
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// The name of the commodity's yard, which the commodity lists show as its yard.
        /// Name and MenuText are required on the wire like every other member here, and both
        /// default to empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Name { get; set; }

        [DataMember(IsRequired = true)]
        public String MenuText { get; set; }

        /// <summary>
        /// Represents the yard name the pick commodity was at the time of selecting a commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public String YardName { get; set; }

        /// <summary>
        /// Indicates if the commodity is a reward for the customer
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsReward { get; set; }

        /// <summary>
        /// The commodity group to which this commodity is part of - used for sorting lists of commodities.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CommodityGroupUdlvId { get; set; }
    }
}
