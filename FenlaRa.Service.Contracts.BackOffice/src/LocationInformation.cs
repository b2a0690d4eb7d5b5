/*
 * Defines the location contracts: a full location with its address and rows, two list shapes that
 * add the yard name, and the row type they share. LocationInformation and
 * LocationListWithRowInformation each own a Rows list of LocationRowInformation. Their
 * constructors create that list empty, so callers can add rows without a null check. Each row
 * refers back to its location through LocationId, which nothing here fills in. New full locations
 * and rows get fresh Guids, while the two list shapes start with Guid.Empty until they are filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class LocationInformation
    {
        public LocationInformation()
        {
            // Fresh Guid per instance. Rows added to Rows are not linked automatically, so the
            // caller must copy this Id into each row's LocationId.
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            Name = String.Empty;
            Address1 = String.Empty;
            Address2 = String.Empty;
            Zip = String.Empty;
            City = String.Empty;
            State = String.Empty;
            IsDisabled = false;
            // An empty list rather than null, so a location with no rows serializes as an empty
            // collection and can be iterated directly.
            Rows = new List<LocationRowInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public string Country { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public List<LocationRowInformation> Rows { get; set; }
    }

    [DataContract]
    public class LocationListInformation
    {
        public LocationListInformation()
        {
            // Starts as Guid.Empty, not as a new Guid as in LocationInformation, so an unfilled
            // list entry has no identity of its own.
            Id = Guid.Empty;
            YardId = Guid.Empty;
            // YardName exists only on the list shapes; LocationInformation carries just the
            // YardId.
            YardName = String.Empty;
            Name = String.Empty;
            IsDisabled = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
    }

    [DataContract]
    public class LocationListWithRowInformation
    {
        /// <summary>
        /// Carries the address fields and Rows like LocationInformation and adds YardName, but has
        /// no Country member, and its Id starts as Guid.Empty.
        /// </summary>
        public LocationListWithRowInformation()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            YardName = String.Empty;
            Name = String.Empty;
            IsDisabled = false;
            // Created empty, as in LocationInformation, so rows can be appended directly.
            Rows = new List<LocationRowInformation>();
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public List<LocationRowInformation> Rows { get; set; }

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
    }

    [DataContract]
    public class LocationRowInformation
    {
        public LocationRowInformation()
        {
            // Each row gets its own Guid, but LocationId stays Guid.Empty until the caller ties
            // the row to a location.
            Id = Guid.NewGuid();
            LocationId = Guid.Empty;
            Name = String.Empty;
            Description = String.Empty;
            // Defaults to false for a newly built row.
            RowInUse = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public bool RowInUse { get; set; }
    }
}
