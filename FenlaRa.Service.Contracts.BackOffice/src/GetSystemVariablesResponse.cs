/*
 * Returns all system variables as a list. The list is created empty in the constructor, so a
 * response with no variables still holds a non-null list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSystemVariablesResponse : BaseResponse
    {
        public GetSystemVariablesResponse()
        {
            SystemVariables = new List<SystemVariablesInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<SystemVariablesInformation> SystemVariables { get; set; } 
    }
}
