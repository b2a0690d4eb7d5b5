/*
 * Response contract that returns a list of AccountPayableCheckInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetVoidedChecksAfterTransferResponse : BaseResponse
    {
        public GetVoidedChecksAfterTransferResponse()
        {
            // The list starts empty, so callers can add checks without first testing for null.
            AccountPayableCheckInformations = new List<AccountPayableCheckInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<AccountPayableCheckInformation> AccountPayableCheckInformations { get; set; }
    }
}
