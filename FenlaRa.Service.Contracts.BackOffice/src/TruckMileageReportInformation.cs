/*
 * Holds one line of a truck mileage report: the truck, its driver, the task done on ActionDate for
 * a customer, the from and to locations with city and state, and mileage figures. The constructor
 * gives neutral defaults and nothing is computed, so Mileage and CurrentMileage are independent
 * values.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TruckMileageReportInformation
    {
        public TruckMileageReportInformation()
        {
            TruckId = Guid.Empty;
            TruckNumber = string.Empty;
            TruckDescription = string.Empty;
            // DriverId is a Guid? while the other ids are Guid, yet it starts as Guid.Empty, so
            // HasValue is true on a new row.
            DriverId = Guid.Empty;
            Driver = string.Empty;
            TaskId = Guid.Empty;
            Task = string.Empty;
            ActionDate = DateHelper.Now();
            CustomerId = Guid.Empty;
            Company = string.Empty;
            FromLocationId = Guid.Empty;
            FromLocation = string.Empty;
            FromCity = string.Empty;
            FromState = string.Empty;
            ToLocationId = Guid.Empty;
            ToLocation = string.Empty;
            ToCity = string.Empty;
            ToState = string.Empty;
            // Mileage and CurrentMileage are decimals starting at 0; neither is computed from the
            // locations or from each other.
            Mileage = 0;
            MileageState = string.Empty;
            CurrentMileage = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid TruckId { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckDescription { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? DriverId { get; set; }
        [DataMember(IsRequired = true)]
        public string Driver { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TaskId { get; set; }
        [DataMember(IsRequired = true)]
        public string Task { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime ActionDate { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public Guid FromLocationId { get; set; }
        [DataMember(IsRequired = true)]
        public string FromLocation { get; set; }
        [DataMember(IsRequired = true)]
        public string FromCity { get; set; }
        [DataMember(IsRequired = true)]
        public string FromState { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ToLocationId { get; set; }
        [DataMember(IsRequired = true)]
        public string ToLocation { get; set; }
        [DataMember(IsRequired = true)]
        public string ToCity { get; set; }
        [DataMember(IsRequired = true)]
        public string ToState { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Mileage { get; set; }
        [DataMember(IsRequired = true)]
        public string MileageState { get; set; }
        /// <summary>
        /// StateName is the only member the constructor skips, so it is null on a new row while
        /// MileageState is string.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string StateName { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CurrentMileage { get; set; }
    }
}
