/*
 * Carries a general-ledger vendor: its id, yard, currency and name. The constructor starts the
 * three ids at Guid.Empty and the name empty, so a new instance has no nulls.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class GeneralLedgerVendorInformation
    {
        public GeneralLedgerVendorInformation()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            CurrencyId = Guid.Empty;
            Name = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }
    }
}
