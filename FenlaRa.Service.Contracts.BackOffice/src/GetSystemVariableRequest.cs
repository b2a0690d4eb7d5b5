/*
 * Names one system variable to load by an integer VariableType. The constructor sets it to 0 until
 * the caller picks a type.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSystemVariableRequest : BaseRequest
    {
        public GetSystemVariableRequest()
        {
            VariableType = 0;
        }

        /// <summary>
        /// Setting/Gettting Variable to be loaded
        /// </summary>
        [DataMember(IsRequired = true)]
        public int VariableType { get; set; } 
    }
}
