/*
 * Returns a customer number and a list of YardsAndVariablesInformation entries. The list starts
 * empty and the number starts at 0, so 0 is what a caller reads when the service sets no number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetYardsAndVariablesResponse : BaseResponse
    {
        public GetYardsAndVariablesResponse()
        {
            Yards = new List<YardsAndVariablesInformation>();
            CustomerNumber = 0;
        }

        //Reference of the point of sales customer number
        [DataMember(IsRequired = true)]
        public long CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardsAndVariablesInformation> Yards { get; set; } 
    }
}
