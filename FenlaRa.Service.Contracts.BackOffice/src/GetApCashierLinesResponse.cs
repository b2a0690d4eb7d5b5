/*
 * Returns two separate lists, one of cashier records and one of check records. Neither list is
 * derived from the other here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApCashierLinesResponse : BaseResponse
    {
        public GetApCashierLinesResponse()
        {
            // Both lists start empty, so a response built in code serializes empty collections
            // instead of null.
            AccountPayableCheckRecords = new List<AccountPayableCheckInformation>();
            AccountPayableCashierRecords = new List<AccountPayableCashierInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<AccountPayableCashierInformation> AccountPayableCashierRecords { get; set; }

        [DataMember(IsRequired = true)]
        public List<AccountPayableCheckInformation> AccountPayableCheckRecords { get; set; }
    }
}
