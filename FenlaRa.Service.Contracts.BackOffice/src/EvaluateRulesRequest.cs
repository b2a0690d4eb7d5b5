/*
 * Input for a rules evaluation: the event type, the user and local computer setting ids, the
 * ticket, a list of AP line items with one selected item, a rule file name and a free-text
 * parameter string. The constructor gives every reference member an empty object, list or string,
 * so a caller sets only what the event needs.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class EvaluateRulesRequest : BaseRequest
    {
        /// <summary>
        /// The first five members are public fields and the rest are properties, and both kinds
        /// carry the same required DataMember attribute.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public RuleEventType EventType;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid CurrentUserId;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid LocalComputerSettingId;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public TicketInformation TicketInfo;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string Parameters;

        public EvaluateRulesRequest()
        {
            // A new request targets RuleEventType.All until the caller sets a specific event.
            EventType = RuleEventType.All;
            CurrentUserId = Guid.Empty;
            LocalComputerSettingId = Guid.Empty;
            TicketInfo = new TicketInformation();
            ApLineItems = new List<AccountPayableLineItemInformation>();
            SelectedApLineItem = new AccountPayableLineItemInformation();
            RuleFileName = string.Empty;
            Parameters = string.Empty;
        }    
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<AccountPayableLineItemInformation> ApLineItems { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableLineItemInformation SelectedApLineItem { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string RuleFileName { get; set; }
    }
}
