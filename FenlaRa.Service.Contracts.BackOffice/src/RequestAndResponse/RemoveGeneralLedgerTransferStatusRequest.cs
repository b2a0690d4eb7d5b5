/*
 * Request with two flags, ByBill and ByCashier, plus the Guid of a general ledger transfer log
 * entry.
 */
#region

using System;
using System.Runtime.Serialization;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class RemoveGeneralLedgerTransferStatusRequest : BaseRequest
    {
        public RemoveGeneralLedgerTransferStatusRequest()
        {
            // Both flags start false and the log id starts as Guid.Empty, and each flag is set
            // independently of the other.
            ByCashier = false;
            ByBill = false;
            GeneralLedgerTransferLogId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public bool ByBill { get; set; }

        [DataMember(IsRequired = true)]
        public bool ByCashier { get; set; }

        [DataMember(IsRequired = true)]
        public Guid GeneralLedgerTransferLogId { get; set; }
    }
}
