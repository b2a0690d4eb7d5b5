/*
 * Sends one commodity to save as a session update.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityRequest : SessionUpdateRequest
    {
        [DataMember( IsRequired = true )]
        public CommodityInformation Commodity
        {
            get;
            set;
        }

        public SaveCommodityRequest()
        {
            this.Commodity = new CommodityInformation();
            // The type is qualified with BackOffice because, inside this class, the bare name
            // would resolve to the inherited SessionItemType member, which holds the enum's int
            // value.
            this.SessionItemType = (int)BackOffice.SessionItemType.Commodity;
        }
    }   
}
