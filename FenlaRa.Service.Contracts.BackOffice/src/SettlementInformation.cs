/*
 * Describes one settlement for a customer, with its number, status, creator, optional voiding user
 * and dates, plus its links to accounts payable line items in
 * SettlementHeadAccountPayableLineItemXLinkInformationList. The constructor assigns every member,
 * using new Guids for the ids and DateHelper.Now() for both dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SettlementInformation
    {
        public SettlementInformation()
        {
            Id = Guid.NewGuid();
            // CustomerId and CreatedByUserId start as random Guids rather than Guid.Empty, so an
            // unassigned value cannot be spotted by comparing it with Guid.Empty.
            CustomerId = Guid.NewGuid();
            SettlementNumber = 0;
            DateCreated = DateHelper.Now();
            // SettlementStatus is a plain int starting at 0; the class defines no meaning for its
            // values.
            SettlementStatus = 0;
            CreatedByUserId = Guid.NewGuid();
            // VoidedByUserid is the only member the constructor leaves null.
            VoidedByUserid = null; 
            TransferDate = DateHelper.Now();
            SettlementHeadAccountPayableLineItemXLinkInformationList = new List<SettlementHeadAccountPayableLineItemXLinkInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public long SettlementNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public int SettlementStatus { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? VoidedByUserid { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime TransferDate { get; set; }
        [DataMember(IsRequired = true)]
        public List<SettlementHeadAccountPayableLineItemXLinkInformation> SettlementHeadAccountPayableLineItemXLinkInformationList { get; set; }
    }
}   
