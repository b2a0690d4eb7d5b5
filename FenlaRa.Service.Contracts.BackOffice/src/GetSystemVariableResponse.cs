/*
 * Returns a single SystemVariablesInformation and a service version string. The constructor
 * creates an empty variable object and an empty version string, so neither is null when the
 * service leaves it unset.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSystemVariableResponse : BaseResponse
    {
        public GetSystemVariableResponse()
        {
            SystemVariable = new SystemVariablesInformation();
            ServiceVersion = string.Empty;
        }

        /// <summary>
        /// Getting the reference of the point of sale's version
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ServiceVersion { get; set; }

        [DataMember(IsRequired = true)]
        public SystemVariablesInformation SystemVariable { get; set; } 
    }
}
