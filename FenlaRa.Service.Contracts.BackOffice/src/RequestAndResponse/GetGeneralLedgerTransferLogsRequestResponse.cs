/*
 * Carries a general ledger transfer log query between client and service: the request names a date
 * window and yards, the response returns matching log entries, and both inherit caller identity
 * and Success and FailureInformation from their base classes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGeneralLedgerLogsRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGeneralLedgerLogsRequest"/> class.
        /// </summary>
        public GetGeneralLedgerLogsRequest()
        {
            // Each end is set by its own DateHelper.Now() call, so keeping the defaults gives a
            // window of roughly zero width.
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            // Empty rather than null, so callers can add yard ids directly.
            YardIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }

    public class GetGeneralLedgerLogsResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGeneralLedgerLogsResponse"/> class.
        /// </summary>
        public GetGeneralLedgerLogsResponse()
        {
            GeneralLedgerTransferLogs = new List<GeneralLedgerTransferLogInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<GeneralLedgerTransferLogInformation> GeneralLedgerTransferLogs { get; set; }
    }
}
