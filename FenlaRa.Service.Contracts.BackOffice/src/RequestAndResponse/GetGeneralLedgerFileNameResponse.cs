using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains data for <see cref="GetGeneralLedgerFileNameResponse"/>
    /// </summary>
    public class GetGeneralLedgerFileNameResponse : BaseResponse
    {
        /// <summary>
        /// Generated File Name
        /// </summary>
        [DataMember]
        public string FileName { get; set; }
    }
}
