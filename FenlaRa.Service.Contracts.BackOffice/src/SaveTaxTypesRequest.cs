/*
 * Request sending tax types to save as SalesTaxTypeInformation items, the type GetTaxTypesResponse
 * returns; SalesTaxTypes starts empty, so callers can add items directly.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTaxTypesRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public SaveTaxTypesRequest()
            : base()
        {
            SalesTaxTypes = new List<SalesTaxTypeInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<SalesTaxTypeInformation> SalesTaxTypes { get; set; }
    }
}
