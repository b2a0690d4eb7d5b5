using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response with a list of inventory months for a given yard
    /// </summary>
    public class GetInventoryMonthsByYardResponse : BaseResponse
    {
        public GetInventoryMonthsByYardResponse()
        {
            // Months come as DateTimeListInformation items, unlike the other month responses; the
            // list starts empty.
            Months = new List<DateTimeListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DateTimeListInformation> Months { get; set; }
    }
}
