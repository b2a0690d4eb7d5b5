/*
 * Describes one truck: its type, home yard, identifying numbers, service and inspection dates,
 * mileage, position and vehicle details. It holds references to its type, its yard and two
 * user-defined list values, and the constructor creates its trip and driver collections empty. All
 * members are auto-properties with no validation or derived values.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Truck
    {
        public Truck()
        {
            this.DispatchTrips = new HashSet<DispatchTrip>();
            this.Drivers = new HashSet<Driver>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TruckTypeId { get; set; }
        public System.Guid OriginatingYardId { get; set; }
        public Nullable<System.Guid> FuelTypeUdlvId { get; set; }
        public Nullable<System.Guid> TruckStatusUdlvId { get; set; }
        public string TruckNumber { get; set; }
        public string Description { get; set; }
        public string VehicleIdentificationNumber { get; set; }
        public System.DateTime InServiceDate { get; set; }
        public string TagNumber { get; set; }
        public string RfidNumber { get; set; }
        /// <summary>
        /// Service, tag and inspection dates are nullable, so null means no date is recorded;
        /// InServiceDate and DateCreated always hold a value.
        /// </summary>
        public Nullable<System.DateTime> LastServiceDate { get; set; }
        public Nullable<System.DateTime> NextServiceDate { get; set; }
        /// <summary>
        /// LastServiceMileage and NextServiceMilage may be null while CurrentMileage always holds a
        /// number, so comparing them needs a HasValue check first.
        /// </summary>
        public Nullable<long> LastServiceMileage { get; set; }
        public Nullable<long> NextServiceMilage { get; set; }
        public Nullable<System.DateTime> TagExpiration { get; set; }
        public Nullable<System.DateTime> TagRenewalDate { get; set; }
        public Nullable<System.DateTime> InspectionStickerExpiration { get; set; }
        public Nullable<System.DateTime> InspectionStickerRenewal { get; set; }
        public bool IsDisabled { get; set; }
        public System.DateTime DateCreated { get; set; }
        /// <summary>
        /// Latitude and Longitude are non-nullable decimals, so a truck whose position was never
        /// set reads as 0, 0.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public long CurrentMileage { get; set; }
        public Nullable<int> Year { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public Nullable<int> WheelBase { get; set; }
        public Nullable<int> TireSize { get; set; }
    
        public virtual ICollection<DispatchTrip> DispatchTrips { get; set; }
        public virtual ICollection<Driver> Drivers { get; set; }
        public virtual TruckType TruckType { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
