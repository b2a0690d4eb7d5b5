/*
 * Carries one general ledger account record as a data contract. The constructor fills every member
 * with an empty value, so a new instance has no null strings. Each member is marked required, so
 * incoming data must supply all of them.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class GlAccountNumberInformation
    {
        #region Constructor
        public GlAccountNumberInformation()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            AccountType = GlAccountType.Cash;
            // Both nullable Guids start as Guid.Empty, not null, so HasValue is true on a new
            // instance.
            GlAccountUdlvId = Guid.Empty;
            CodeValue = string.Empty;
            Description = string.Empty;
            CurrencyId = Guid.Empty;
        }
        #endregion

        #region Properties
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public GlAccountType AccountType { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? GlAccountUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public string CodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
        #endregion
    }
}
