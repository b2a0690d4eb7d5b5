/*
 * Requests the form settings for one local computer, identified by LocalComputerSettingsId.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFormSettingsRequest : BaseRequest
    {
        public GetFormSettingsRequest()
        {
            // The Id starts as Guid.Empty, so the caller must set it to name a computer.
            LocalComputerSettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid LocalComputerSettingsId { get; set; }
    }
}
