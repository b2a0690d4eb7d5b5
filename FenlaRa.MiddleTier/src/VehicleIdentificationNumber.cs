/*
 * Records one vehicle identification number tied to a ticket item. It holds title details,
 * validation and title-received flags, optional make, model, color and body style keys, year and
 * license plate data, integer Status and Disposition codes and a transfer flag. It also carries
 * references to the ticket item, the make, the model and two UserDefinedListValue records.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class VehicleIdentificationNumber
    {
        public System.Guid Id { get; set; }
        public System.Guid TicketItemsId { get; set; }
        public Nullable<System.Guid> VehicleMakeId { get; set; }
        public Nullable<System.Guid> VehicleModelId { get; set; }
        public Nullable<System.Guid> ColorId { get; set; }
        public string TitleNumber { get; set; }
        public string TitleState { get; set; }
        public bool IsValidated { get; set; }
        public string VehicleIdNumber { get; set; }
        public bool IsTitleReceived { get; set; }
        public Nullable<System.Guid> BodyStyleId { get; set; }
        /// <summary>
        /// Year and the plate month and year are nullable ints, so a missing value is null rather
        /// than zero.
        /// </summary>
        public Nullable<int> Year { get; set; }
        public string LicensePlate { get; set; }
        public string LicensePlateState { get; set; }
        public Nullable<int> LicensePlateMonth { get; set; }
        public Nullable<int> LicensePlateYear { get; set; }
        /// <summary>
        /// Status and Disposition are bare ints with no enum in this class, and a new instance has
        /// both at zero.
        /// </summary>
        public int Status { get; set; }
        public int Disposition { get; set; }
        public bool Transfer { get; set; }
    
        public virtual TicketItem TicketItem { get; set; }
        /// <summary>
        /// These two references of the same type sit beside ColorId and BodyStyleId. This class
        /// does not set which key backs which reference.
        /// </summary>
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual VehicleMake VehicleMake { get; set; }
        public virtual VehicleModel VehicleModel { get; set; }
    }
}
