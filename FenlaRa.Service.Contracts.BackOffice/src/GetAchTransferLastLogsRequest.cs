/*
 * Carries the check account id whose latest ACH transfer logs are wanted; the constructor leaves
 * it as Guid.Empty until the caller assigns one.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAchTransferLastLogsRequest : BaseRequest
    {
        public GetAchTransferLastLogsRequest()
        {
            this.CheckAccountId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }
    }
}
