/*
 * Carries one nullable cashier id on a session update request and turns on the inherited
 * IsServiceSideValidator flag.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByCashierLineRequest : SessionUpdateRequest
    {
        public GetApLineItemsByCashierLineRequest()
        {
            // The id starts as Guid.Empty, not null, so a request built in code holds a non-null
            // id unless a caller assigns null.
            CashierId = Guid.Empty;
            IsServiceSideValidator = true;
        }

        [DataMember(IsRequired = true)]
        public Guid? CashierId { get; set; }
    }
}
