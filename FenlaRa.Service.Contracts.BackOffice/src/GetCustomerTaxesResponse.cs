/*
 * Response returning a list of CustomerSalesTaxInformation, the same element type
 * GetCustomerResponse uses for CustomerTaxList; the constructor starts it empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerTaxesResponse : BaseResponse
    {
        public GetCustomerTaxesResponse()
        {
            Taxes = new List<CustomerSalesTaxInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CustomerSalesTaxInformation> Taxes { get; set; }
    }
}
