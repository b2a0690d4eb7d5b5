/*
 * Returns the outcome of a certificate check as a list of CheckCustomerCertificatesInformation
 * entries. The list is created empty, so a response with no results still has a non-null Results.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCustomerCertificatesResponse : BaseResponse
    {
        public CheckCustomerCertificatesResponse()
            : base()
        {
            Results = new List<CheckCustomerCertificatesInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CheckCustomerCertificatesInformation> Results { get; set; }
    }
}
