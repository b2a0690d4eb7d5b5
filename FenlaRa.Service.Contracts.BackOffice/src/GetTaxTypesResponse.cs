/*
 * Reply listing tax types as SalesTaxTypeInformation items, the type SaveTaxTypesRequest also
 * carries; SalesTaxTypes starts empty rather than null.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTaxTypesResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetTaxTypesResponse()
            : base()
        {
            SalesTaxTypes = new List<SalesTaxTypeInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<SalesTaxTypeInformation> SalesTaxTypes { get; set; }
    }
}
