/*
 * Sends commodity display settings as a list of CommodityDisplayInformation entries, to be saved
 * in one call. The list starts empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityDisplayRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public List<CommodityDisplayInformation> Commodity
        {
            get;
            set;
        }

        public SaveCommodityDisplayRequest()
        {
            this.Commodity = new List<CommodityDisplayInformation>();
        }
    }
}
