/*
 * Request naming one tax type by Guid to fetch its taxes; TaxTypeId starts at Guid.Empty until it
 * is set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTaxesByTypeIdRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetTaxesByTypeIdRequest()
            : base()
        {
            TaxTypeId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TaxTypeId { get; set; }
    }
}
