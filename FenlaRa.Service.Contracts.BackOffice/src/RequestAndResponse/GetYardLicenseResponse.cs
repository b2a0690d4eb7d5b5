/*
 * Response carrying the license modules for a yard as a list.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetYardLicenseResponse : BaseResponse
    {
        public GetYardLicenseResponse()
        {
            // Begins as an empty list rather than null for any object built through this
            // constructor.
            LicenseList = new List<LicenseModuleInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LicenseModuleInformation> LicenseList { get; set; }
    }
}
