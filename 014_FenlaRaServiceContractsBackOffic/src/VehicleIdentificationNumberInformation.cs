using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VehicleIdentificationNumberInformation
    {
        [DataMember(IsRequired = true)]
        public int? Year { get; set; }

        [DataMember(IsRequired = true)]
        public int? LicensePlateMonth { get; set; }

        [DataMember(IsRequired = true)]
        public int? LicensePlateYear { get; set; }
    }
}
