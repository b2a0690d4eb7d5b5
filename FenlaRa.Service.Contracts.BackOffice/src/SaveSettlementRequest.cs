/*
 * Request carrying one settlement to save in SettlementInfo. The constructor pre-fills it with a
 * new empty record, and it is marked required.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveSettlementRequest : RequestAndResponse.BaseRequest
    {
        public SaveSettlementRequest()
        {
            this.SettlementInfo = new SettlementInformation();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public SettlementInformation SettlementInfo { get; set; }
    }
}
