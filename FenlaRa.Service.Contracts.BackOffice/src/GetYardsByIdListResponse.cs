/*
 * Returns yard details as a list of YardInformation, created empty in the constructor so a request
 * that matches no yards still yields a list rather than null.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Yard information by given id list.
    /// </summary>
    public class GetYardsByIdListResponse : BaseResponse
    {
        public GetYardsByIdListResponse()
        {
            YardInformationList = new List<YardInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<YardInformation> YardInformationList { get; set; }
    }
}
