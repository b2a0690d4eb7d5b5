/*
 * Request for the commodity unit list, with a list of item codes to leave out; ExcludeItemCodes
 * starts empty.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityUnitListRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityUnitListRequest()
            : base()
        {
            ExcludeItemCodes = new List<string>();
        }

        public List<string> ExcludeItemCodes { get; set; }
    }
}
