/*
 * Describes a vehicle make with its name, code, a nullable disabled flag and its list of
 * VehicleModelInformation models, which starts empty.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class VehicleMakeInformation
    {
        public VehicleMakeInformation()
        {
            this.Id = Guid.NewGuid();
            this.Make = string.Empty;
            this.MakeCode = string.Empty;
            this.IsDisabled = false;
            this.Models = new List<VehicleModelInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Make { get; set; }

        [DataMember(IsRequired = true)]
        public string MakeCode { get; set; }

        /// <summary>
        /// IsDisabled is bool?, although the constructor sets false, so a reader must handle null
        /// as well as true and false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool? IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> Models { get; set; }
    }
}
