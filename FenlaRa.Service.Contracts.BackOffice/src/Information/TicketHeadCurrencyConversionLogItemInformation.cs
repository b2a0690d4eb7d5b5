/*
 * Logs one currency conversion applied to a ticket head: the base and converted currencies, the
 * factor between them and when the entry was recorded.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class TicketHeadCurrencyConversionLogItemInformation
    {
        public TicketHeadCurrencyConversionLogItemInformation()
        {
            Id = Guid.Empty;
            TicketHeadId = Guid.Empty;
            // Both currencies start as new CurrencyInformation objects rather than null.
            BaseCurrency = new CurrencyInformation();
            ConvertedCurrency = new CurrencyInformation();
            // The factor starts at 1, which leaves an amount unchanged whether it is multiplied or
            // divided; for example, 250.00 stays 250.00.
            ConversionFactor = Decimal.One;
            DateCreated = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public CurrencyInformation BaseCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public CurrencyInformation ConvertedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ConversionFactor { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
    }
}
