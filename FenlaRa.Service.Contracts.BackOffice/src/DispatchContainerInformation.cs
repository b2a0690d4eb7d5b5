/*
 * Holds the full record of one dispatch container: its number, type, originating yard, status and
 * optional commodity, its current location with coordinates and address parts, GPS unit, tag and
 * inspection dates, vehicle identification, notes and bookkeeping fields.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchContainerInformation
    {
        /// <summary>
        /// Only Id and LocationId get explicit defaults. Every string member starts null, so code
        /// that builds an instance must fill in the address and text members before reading them.
        /// </summary>
        public DispatchContainerInformation()
        {
            Id = Guid.Empty;
            LocationId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }

        /// <summary>
        /// The coordinates are decimals rather than doubles, so they keep the exact digits they
        /// were given. A default instance sits at 0, 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DispatchContainerTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid OriginatingYardId { get; set; }

        [DataMember(IsRequired = true)]
        public DispatchContainerStatus DispatchContainerStatus { get; set; }

        /// <summary>
        /// DispatchContainerNumber is a long, while UserDispatchContainerNumber below is free text.
        /// Nothing in this contract ties the two together.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long DispatchContainerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string GpsUnitId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime InServiceDate { get; set; }

        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }

        /// <summary>
        /// The tag and inspection dates are nullable and required, so each must appear in the
        /// message but may be nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? TagExpiration { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? TagRenewalDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DotInspectionExpiration { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DotInspectionRenewalDate { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleIdentificationNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Location { get; set; }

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
        public string Notes { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public string UserDispatchContainerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
    }
}
