/*
 * Request contract carrying one SystemVariablesInformation object.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class InsertSystemVariableRequest : BaseRequest
    {
        public InsertSystemVariableRequest()
        {
            // A fresh instance is created here, so the required member is non-null when the
            // request is built in code.
            SystemVariablesInformation = new SystemVariablesInformation();
        }

        [DataMember(IsRequired = true)]
        public SystemVariablesInformation SystemVariablesInformation { get; set; }
    }
}
