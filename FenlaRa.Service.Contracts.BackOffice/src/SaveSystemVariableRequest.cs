/*
 * Sends one SystemVariablesInformation together with a list of yards to be saved. Both start as
 * empty objects, so the service receives an empty yard list rather than null when the caller adds
 * no yards. The variable object likewise starts empty instead of null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveSystemVariableRequest : BaseRequest
    {
        public SaveSystemVariableRequest()
        {
            SystemVariable = new SystemVariablesInformation();
            Yards = new List<YardsAndVariablesInformation>();
        }

        /// <summary>
        /// Setting/Gettting Variables to be save
        /// </summary>
        [DataMember(IsRequired = true)]
        public SystemVariablesInformation SystemVariable { get; set; }

        /// <summary>
        /// Setting/Gettting Yards to be save to table
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<YardsAndVariablesInformation> Yards { get; set; } 
    }
}
