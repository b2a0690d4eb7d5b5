/*
 * Reply carrying a yard's license as a list of LicenseModuleInformation entries; the constructor
 * creates the list empty, so an unfilled reply has zero entries rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.License
{
    public class GetYardLicenseFromDatabaseResponse : BaseResponse
    {
        public GetYardLicenseFromDatabaseResponse()
        {
            LicenseList = new List<LicenseModuleInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LicenseModuleInformation> LicenseList { get; set; }
    }
}
