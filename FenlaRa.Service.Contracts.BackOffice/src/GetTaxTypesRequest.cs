/*
 * Request for tax types. IncludeRelatedTaxes starts false, so an unchanged request leaves that
 * option off.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTaxTypesRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetTaxTypesRequest()
            : base()
        {
            IncludeRelatedTaxes = false;
        }

        [DataMember(IsRequired = true)]
        public bool IncludeRelatedTaxes { get; set; }
    }
}
