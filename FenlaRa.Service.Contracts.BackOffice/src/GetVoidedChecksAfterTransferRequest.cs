/*
 * Request contract giving a YardId and a StartDate to EndDate range.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetVoidedChecksAfterTransferRequest : BaseRequest
    {
        public GetVoidedChecksAfterTransferRequest()
        {
            // Guid.Empty is already the default for Guid, so this line only makes the starting
            // value explicit.
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// The constructor does not set either date, and nothing here checks that StartDate comes
        /// before EndDate.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
    }
}
