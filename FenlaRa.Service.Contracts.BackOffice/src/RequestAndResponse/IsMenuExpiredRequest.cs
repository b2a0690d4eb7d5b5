/*
 * Sends a menu id and the time it was last queried, for checking whether that menu has expired.
 */
using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class IsMenuExpiredRequest : BaseRequest
    {
        public IsMenuExpiredRequest()
        {
            MenuId = Guid.Empty;
            // The default comes from DateHelper.Now, so a request whose date is left unset carries
            // the time it was constructed.
            LastQueriedDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid MenuId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastQueriedDate { get; set; }
    }
}
