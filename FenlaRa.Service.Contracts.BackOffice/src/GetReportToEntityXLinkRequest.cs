/*
 * Asks for report-to-entity link records by a single reference id, RefId.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetReportToEntityXLinkRequest : BaseRequest
    {
        public GetReportToEntityXLinkRequest()
        {
            // Guid.Empty marks that no id has been set.
            RefId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid RefId { get; set; }
    }
}
