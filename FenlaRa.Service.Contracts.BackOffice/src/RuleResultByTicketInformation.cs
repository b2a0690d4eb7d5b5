/*
 * Holds, for one ticket, decimal amounts split into immediate and delayed cash and check, mail
 * variants, and the dates cash and check were paid, as a WCF data contract. Each new instance
 * receives its own random Id.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class RuleResultByTicketInformation
    {
        public RuleResultByTicketInformation()
        {
            // Guid.NewGuid gives every instance created in code a fresh Id. A deserialized
            // instance keeps the Id from the message, because DataContractSerializer does not call
            // this constructor.
            Id = Guid.NewGuid();
            TicketHeadId = Guid.Empty;
            ImmediateCash = 0;
            DelayedCash = 0;
            ImmediateCheck = 0;
            DelayedCheck = 0;
            ImmediateCheckByMail = 0;
            ImmediateCashByMail = 0;
            ImmediateTotalByMail = 0;
            DelayedCashByMail = 0;
            // Both pay dates start at DateHelper.Now() rather than null, even though the
            // properties are nullable, so HasValue is true on a new instance.
            DateCashPaid = DateHelper.Now();
            DateCheckPaid = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ImmediateCash { get; set; }
        [DataMember(IsRequired = true)]
        public decimal DelayedCash { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ImmediateCheck { get; set; }
        [DataMember(IsRequired = true)]
        public decimal DelayedCheck { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ImmediateCheckByMail { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ImmediateCashByMail { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ImmediateTotalByMail { get; set; }
        [DataMember(IsRequired = true)]
        public decimal DelayedCashByMail { get; set; }
        /// <summary>
        /// The DateTime? members are nullable, so a null value in a message is accepted.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateCashPaid { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateCheckPaid { get; set; }
    }
}
