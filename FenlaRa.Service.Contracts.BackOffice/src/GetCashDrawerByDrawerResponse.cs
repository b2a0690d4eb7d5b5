/*
 * Returns the matching cash drawer records as a list. The list is created empty, so a response
 * built in code with no records still carries a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCashDrawerByDrawerResponse : BaseResponse
    {
        public GetCashDrawerByDrawerResponse()
        {
            CashDrawerList = new List<CashDrawerInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CashDrawerInformation> CashDrawerList { get; set; }
    }
}
