/*
 * Defines two WCF data contracts for yard locations: a full record with address, coordinates,
 * flags, numbers, zone link and icon color, and a lighter list row. Each constructor only fills in
 * defaults, including a Guid.NewGuid() Id. Deserialization skips the constructors, so a received
 * object keeps the Id and other values from the message. The list row holds YardLocationNumber as
 * text, carries YardName and a Zone string instead of ZoneUdlvId, and has no Country, Phone,
 * DateCreated, InternalYardLocationNumber or IconColor members.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts;
using FenlaRa.Service;


namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Full yard location record. A new instance gets a fresh Id, so it is identifiable before it
    /// is saved.
    /// </summary>
    [DataContract]
    public class YardLocationInformation
    {
        public YardLocationInformation()
        {
            Id = Guid.NewGuid();
            // YardId starts as Guid.Empty, so a new location belongs to no yard until a caller
            // assigns one.
            YardId = Guid.Empty;
            Description = String.Empty;
            Address1 = String.Empty;
            Address2 = String.Empty;
            City = String.Empty;
            State = String.Empty;
            Zip = String.Empty;
            Country = String.Empty;
            Phone = String.Empty;
            // DateCreated is taken from DateHelper.Now() at construction, so it records when this
            // object was built rather than when it was stored.
            DateCreated = DateHelper.Now();
            // A new location starts neither disabled nor marked as the default.
            IsDisabled = false;
            // Zero for both coordinates stands for no position set; decimal is used so values keep
            // exact precision on the wire.
            Latitude = 0;
            Longitude = 0;
            IsDefault = false;
            // The number is a long here but a string in YardLocationListInformation, so copying
            // between the two needs a conversion.
            YardLocationNumber = 0;
            // InternalYardLocationNumber is a separate text number kept beside the numeric
            // YardLocationNumber; it starts empty rather than null.
            InternalYardLocationNumber = String.Empty;
            // A null ZoneUdlvId means no zone is linked; the list row carries a Zone string in
            // place of this id.
            ZoneUdlvId = null;
            // Defaults to black as a hex RGB string.
            IconColor= "#000000";
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ZoneUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        [DataMember(IsRequired = true)]
        public string Country { get; set; }

        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDefault { get; set; }

        [DataMember(IsRequired = true)]
        public long YardLocationNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string InternalYardLocationNumber { get; set; }

        /// <summary>
        /// The property accepts any string; nothing here checks that it is a hex color.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string IconColor { get; set; }
    }
    /// <summary>
    /// List row for yard locations. Its constructor also creates a new Id, so it must be
    /// overwritten when the row is built from stored data.
    /// </summary>
    [DataContract]
    public class YardLocationListInformation
    {
        public YardLocationListInformation() 
        {
            // Guid.NewGuid() gives each new row a different Id, so two rows built for the same
            // stored location differ until Id is overwritten.
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            YardName = string.Empty;
            Address1 = String.Empty;
            Address2 = String.Empty;
            Description = String.Empty;
            City = String.Empty;
            State = String.Empty;
            // Coordinates start at zero, matching the full record's defaults.
            Latitude = 0;
            Longitude = 0;
            IsDisabled = false;
            IsDefault = false;
            // The list row's number starts as an empty string, where the full record's number
            // starts at 0, so an unset number looks different in the two shapes.
            YardLocationNumber = String.Empty;
            // Zone starts as an empty string rather than null.
            Zone = String.Empty;
            Zip = String.Empty;
            
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }


        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDefault { get; set; }

        [DataMember(IsRequired = true)]
        public string YardLocationNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Zone { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

    }
}
