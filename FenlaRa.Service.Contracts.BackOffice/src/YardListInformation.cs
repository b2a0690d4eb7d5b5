/*
 * Data contract describing a yard: id, name, disabled flag, two address lines, city, state, zip,
 * phone and optional coordinates. The constructor sets the id to Guid.Empty and every string to an
 * empty string, so a yard built in code sends no null text.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class YardListInformation
    {
        public YardListInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Not set in the constructor, so a new yard starts with IsDisabled false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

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
        public string Phone { get; set; }

        /// <summary>
        /// Latitude and Longitude are nullable and not set in the constructor, so they have no
        /// value until assigned; being required, they are still sent, as nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? Latitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? Longitude { get; set; }
    }
}
