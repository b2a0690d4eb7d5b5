using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    /// <summary>
    /// One item that takes part in a general ledger transfer.
    /// </summary>
    [DataContract]
    public class GlTransferItemInformation
    {
        public GlTransferItemInformation()
        {
            Id = Guid.Empty;
            // The property is a nullable Guid, but it starts as Guid.Empty rather than null. "Not
            // yet transferred" can therefore show up as either value.
            GeneralLedgerTransferId = Guid.Empty;
            GlTransferItemType = GlTransferCategory.Bill;
            // The date is taken from DateHelper when the object is built. A deserialized or loaded
            // instance overwrites it with the stored value.
            Date = DateHelper.Now();
        }

        /// <summary>
        /// Get or Set the Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Id of the General Ledger Item responsible to transfer this GL Transfer Items
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GeneralLedgerTransferId { get; set; }

        /// <summary>
        /// Type of the GL Transfer
        /// </summary>
        [DataMember(IsRequired = true)]
        public GlTransferCategory GlTransferItemType { get; set; }

        /// <summary>
        /// Date when The General Ledger Transfer Item was created
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime Date { get; set; }
    }
}
