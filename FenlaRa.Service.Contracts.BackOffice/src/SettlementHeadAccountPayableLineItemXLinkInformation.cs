/*
 * Links one accounts payable line item to one settlement head, each side identified by a Guid,
 * with its own Guid Id.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SettlementHeadAccountPayableLineItemXLinkInformation
    {
        public SettlementHeadAccountPayableLineItemXLinkInformation()
        {
            Id = Guid.NewGuid();
            AccountPayableLineItemId = Guid.NewGuid();
            SettlementHeadId = Guid.NewGuid();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid AccountPayableLineItemId { get; set; }
        /// <summary>
        /// SettlementHeadId is a public field, not a property; its initializer runs before the
        /// constructor body, which then replaces that Guid with another fresh one.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid SettlementHeadId = Guid.NewGuid();
    }
}
