/*
 * Returns the saved commodity through GetResponse of CommodityInformation; it adds no members.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityResponse : GetResponse<CommodityInformation>
    {
       
    }
}
