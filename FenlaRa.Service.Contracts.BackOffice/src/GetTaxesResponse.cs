/*
 * Reply listing taxes as SalesTaxInformation items, the same item type as the sales-tax list and
 * tax-by-type replies; Taxes starts as an empty list.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTaxesResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetTaxesResponse()
            : base()
        {
            Taxes = new List<SalesTaxInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<SalesTaxInformation> Taxes { get; set; }
    }
}
