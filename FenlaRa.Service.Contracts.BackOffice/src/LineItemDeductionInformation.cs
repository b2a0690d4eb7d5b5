/*
 * Carries one deduction against a ticket item across the service boundary. TicketItemId links it
 * to its line, and each amount is held both as a plain dollar figure and in an assigned currency,
 * with text descriptions beside the weight and dollar values. The constructor gives every member a
 * zero, empty or null default, so an instance built in code starts with no null strings.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class LineItemDeductionInformation
    {
        public LineItemDeductionInformation()
        {
            Id = Guid.Empty;
            TicketItemId = Guid.Empty;
            DeductionType = 0;
            DeductWeight = 0;
            DeductWeightDescription = string.Empty;
            DeductDollarAmount = 0;
            DeductDollarAmountInAssignedCurrency =  0;
            DeductDollarAmountDescription = string.Empty;
            TicketItemDeductionStatus = 0;
            PercentageAmount = 0;
            // CurrencyId starts null rather than Guid.Empty, so an unset currency shows as
            // HasValue false. DeductDollarAmountInAssignedCurrency still starts at 0 in that case.
            CurrencyId = null;

        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
        [DataMember(IsRequired = true)]
        public int DeductionType { get; set; }
        [DataMember(IsRequired = true)]
        public decimal DeductWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string DeductWeightDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal DeductDollarAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal DeductDollarAmountInAssignedCurrency { get; set; }
        [DataMember(IsRequired = true)]
        public string DeductDollarAmountDescription { get; set; }
        [DataMember(IsRequired = true)]
        public int TicketItemDeductionStatus { get; set; }
        [DataMember(IsRequired = true)]
        public int PercentageAmount { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

    }
}
