using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response with a list of current inventory months, one for each yard
    /// </summary>
    public class GetCurrentInventoryMonthsResponse : BaseResponse
    {
        public GetCurrentInventoryMonthsResponse()
        {
            // Starts empty so a response for no yards carries an empty list rather than null.
            Months = new List<YardInventoryMonthQuickInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<YardInventoryMonthQuickInformation> Months { get; set; }
    }
}
