/*
 * Response message returning a list of PriceListCustomerReportInformation in PriceListCustomer;
 * the constructor creates it empty so an empty report is a zero-length list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPriceListCustomerReportResponse : BaseResponse
    {
        public GetPriceListCustomerReportResponse() :
            base()
        {
            PriceListCustomer = new List<PriceListCustomerReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PriceListCustomerReportInformation> PriceListCustomer { get; set; }
    }
}
