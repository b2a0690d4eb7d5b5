/*
 * Reply listing the taxes of one type as SalesTaxInformation items; the list is created empty, so
 * it is not null on a fresh reply.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTaxesByTypeIdResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetTaxesByTypeIdResponse()
            : base()
        {
            SalesTaxes = new List<SalesTaxInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<SalesTaxInformation> SalesTaxes { get; set; }
    }
}
