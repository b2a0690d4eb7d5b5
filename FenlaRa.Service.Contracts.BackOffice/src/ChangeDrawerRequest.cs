/*
 * Requests a drawer change by extending BaseRequest with a drawer id and a cash drawer id. Both
 * ids stay Guid.Empty until the caller sets them.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ChangeDrawerRequest : BaseRequest
    {
        public ChangeDrawerRequest()
        {
            DrawerId = Guid.Empty;
            CashDrawerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid DrawerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CashDrawerId { get; set; }
    }
}
