/*
 * Reply listing sales taxes as SalesTaxInformation items, the same type as the SalesTax list in
 * the options item messages; SalesTaxes starts empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSalesTaxListResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetSalesTaxListResponse()
            : base()
        {
            SalesTaxes = new List<SalesTaxInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<SalesTaxInformation> SalesTaxes { get; set; }
    }
}
