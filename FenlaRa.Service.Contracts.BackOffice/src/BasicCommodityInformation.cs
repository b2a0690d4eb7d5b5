using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    ///     Class for communication between client and middle tier
    ///     Contains the needed information about commodity
    /// </summary>
    [DataContract]
    public class BasicCommodityInformation
    {
        /// <summary>
        ///     Commodity object constructor.  Initializes all data to their defaults
        /// </summary>
        public BasicCommodityInformation()
        {
            // Every string starts as empty and every Guid as Guid.Empty, so callers never see null
            // text from a freshly built instance. The nullable ids are left unset and start as
            // null.
            Id = Guid.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
            ScalePrice = 0.0M;
            UnitOfMeasure = string.Empty;
            MaxPrice = 0.0M;
            MaxUnit = string.Empty;
            Type = string.Empty;
            Group = string.Empty;
            Shrink = 0.0M;
            IsDisabled = false;
            // The colour strings use the hex form with a leading hash: white text on a black
            // background until a value is assigned.
            ForegroundColor = "#FFFFFF";
            BackgroundColor = "#000000";
            // A text size of 12 is used until the server supplies one.
            TextSize = 12;
            IsParentItem = false;
            // Guid.Empty here means the item has no parent. ParentId is not nullable, so this is
            // the only way to say "no parent".
            ParentId = Guid.Empty;
            YardId = Guid.Empty;
            Name = string.Empty;
            MenuText = string.Empty;
            YardName = string.Empty;
            // IsTaxable and GroupUdlvId are not set here and start false and null. GroupUdlvId is
            // the only member not marked required, so older senders may leave it out.
            IsReward = false;
        }

        /// <summary>
        ///     id of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        ///     Code of the commodity. example: OCC
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        ///     The description of the commodity (e.g. Old Corrugated Carton
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        ///     The price of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }

        /// <summary>
        ///     Unit of measure of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        ///     Unit of measure of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? UnitOfMeasureId { get; set; }

        /// <summary>
        ///     Maximum Price for this commodity.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal MaxPrice { get; set; }

        /// <summary>
        ///     Unit of measure for the maximum price of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MaxUnit { get; set; }

        /// <summary>
        ///     Unit of measure for the maximum price of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? MaxUnitId { get; set; }

        /// <summary>
        ///     Physical type of the commodity (corrugated, metal, etc..)
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Type { get; set; }

        /// <summary>
        ///     Commodity group (ferrous or non ferrous)
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Group { get; set; }

        /// <summary>
        ///     id of the type that the commidity belongs to
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? TypeId { get; set; }

        /// <summary>
        ///     The shrink percent that will be automatically subtracted on scale tickets for this commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Shrink { get; set; }

        /// <summary>
        ///     Whether or not this commodity is still active
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        /// <summary>
        ///     Which color to use for the text on the ticket for this commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ForegroundColor { get; set; }

        /// <summary>
        ///     Which color to use for the background of the ticket when this commodity type is used
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BackgroundColor { get; set; }

        /// <summary>
        ///     The default text size for the ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TextSize { get; set; }

        /// <summary>
        ///     The indication of whether the item is considered a parent
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsParentItem { get; set; }

        /// <summary>
        ///     The id of the parent item if this item is a child item
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        /// <summary>
        ///     The id of the yard that the commodity is related to
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        ///     name of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        ///     the text that will be shown on the menu on the scale
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MenuText { get; set; }

        /// <summary>
        ///     the name of the yard that the commodity is related to
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        ///     indicator for the commodity to be used for reward customers
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsReward { get; set; }

        /// <summary>
        ///     indicator for the commodity to indicate if it is taxable when managing shipment types
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsTaxable { get; set; }

        /// <summary>
        /// Indicates the UserDefinedLibraryValue that allows to group this commodity for UI purposes
        /// </summary>
        [DataMember]
        public Guid? GroupUdlvId { get; set; }
    }
}
