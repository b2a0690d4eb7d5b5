using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveSystemVariablesRequest : BaseRequest
    {
        public SaveSystemVariablesRequest()
        {
            // Zero until the caller supplies the current customer number.
            CurrentCustomerNumber = 0;
            // Both lists start empty so the required members serialize; the variables are saved
            // together with the yards.
            SystemVariables = new List<SystemVariablesInformation>();
            Yards = new List<YardsAndVariablesInformation>();
        }

        //Reference of the point of sales customer number
        [DataMember(IsRequired = true)]
        public long CurrentCustomerNumber { get; set; }

        /// <summary>
        /// Setting/Gettting Variables to be save
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<SystemVariablesInformation> SystemVariables { get; set; }

        /// <summary>
        /// Setting/Gettting Yards to be save to table
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<YardsAndVariablesInformation> Yards { get; set; }
    }
}
