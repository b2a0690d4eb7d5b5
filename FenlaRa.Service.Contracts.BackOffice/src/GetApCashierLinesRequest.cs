/*
 * Carries a list of cashier ids as a plain request. The list starts empty, and IsRequired means it
 * must appear in the serialized data even when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApCashierLinesRequest : BaseRequest
    {
        public GetApCashierLinesRequest()
        {
            CashierIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> CashierIds { get; set; }
    }
}
