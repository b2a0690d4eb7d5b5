/*
 * Data contract for one vehicle's identification number, title details, year and license plate
 * month and year. With no constructor, a new object has null strings, an empty Guid, a false flag
 * and three nullable ints with no value.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VehicleIdentificationNumberInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string TitleNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string TitleState { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsTitleReceived { get; set; }

        [DataMember(IsRequired = true)]
        public int? Year { get; set; }

        [DataMember(IsRequired = true)]
        public int? LicensePlateMonth { get; set; }

        [DataMember(IsRequired = true)]
        public int? LicensePlateYear { get; set; }
    }
}
