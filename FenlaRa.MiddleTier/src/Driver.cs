/*
 * Describes one driver at a yard: name, employee and license details, employment, license,
 * physical and drug test dates, endorsement and card flags, an optional default truck and user
 * account, and emergency contact details, and gathers the trips assigned to the driver.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Driver
    {
        /// <summary>
        /// DispatchTrips starts empty, so trips can be attached to a new driver without a null
        /// check.
        /// </summary>
        public Driver()
        {
            this.DispatchTrips = new HashSet<DispatchTrip>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// DefaultTruckId is optional, and the Truck reference is held separately and is not set
        /// from the id here.
        /// </summary>
        public Nullable<System.Guid> DefaultTruckId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string EmployeeNumber { get; set; }
        public string LicenseNumber { get; set; }
        public string LicenseState { get; set; }
        /// <summary>
        /// EmploymentDate, DateOfBirth and LicenseExpiration are required DateTime values, so an
        /// unset one holds DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime EmploymentDate { get; set; }
        public System.DateTime DateOfBirth { get; set; }
        public System.DateTime LicenseExpiration { get; set; }
        /// <summary>
        /// The last and next physical and drug test dates are optional, and none of them is derived
        /// from another here.
        /// </summary>
        public Nullable<System.DateTime> LastDotPhysicalDate { get; set; }
        public Nullable<System.DateTime> NextDotPhysicalDate { get; set; }
        public Nullable<System.DateTime> LastDrugTestDate { get; set; }
        public Nullable<System.DateTime> NextDrugTestDate { get; set; }
        public bool HasHazmatEndorsement { get; set; }
        public bool HasTwicCard { get; set; }
        public bool IsDisabled { get; set; }
        public Nullable<System.Guid> UserId { get; set; }
        public Nullable<System.DateTime> HireDate { get; set; }
        /// <summary>
        /// HireDate and TerminationDate are optional and separate from EmploymentDate, and nothing
        /// here checks their order.
        /// </summary>
        public Nullable<System.DateTime> TerminationDate { get; set; }
        public string EmergencyContactFirstName { get; set; }
        public string EmergencyContactLastName { get; set; }
        public string EmergencyContactEmail { get; set; }
        public string EmergencyContactRelation { get; set; }
        public string EmergencyContactAddress1 { get; set; }
        public string EmergencyContactAddress2 { get; set; }
        public string EmergencyContactCity { get; set; }
        public string EmergencyContactState { get; set; }
        public string EmergencyContactZip { get; set; }
    
        public virtual ICollection<DispatchTrip> DispatchTrips { get; set; }
        public virtual Truck Truck { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
