/*
 * Carries the ids of accounts-payable line items as a plain request. The list starts empty and
 * must appear in the serialized data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentBatchAmountTotalRequest : BaseRequest
    {
        public GetPaymentBatchAmountTotalRequest()
        {
            ApLineItemsToPay = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> ApLineItemsToPay { get; set; }
    }
}
