/*
 * Holds one report parameter option, with a slot for each kind of value (text, Guid, enum as an
 * int, bool, date and payment method) next to its Value string and Sequence. The constructor sets
 * empty or zero defaults and PaymentMethod.PayByOffice. BoolValue and DateValue keep the type
 * defaults, false and DateTime.MinValue.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    using CODE.Framework.Wpf.Mvvm;

    public class ReportParameterOptionViewModel : ViewModel
    {
        public ReportParameterOptionViewModel()
        {
            Id = Guid.Empty;
            ReportParameterId = Guid.Empty;
            Value = string.Empty;
            Sequence = 0;
            EnumValue = 0;
            TextValue = string.Empty;
            GuidValue = Guid.Empty;
            PayMethod = PaymentMethod.PayByOffice;
        }

        public bool BoolValue { get; set; }

        public DateTime DateValue { get; set; }

        /// <summary>
        /// Gets or sets the enum value.
        /// </summary>
        /// <value>The enum value.</value>
        public int EnumValue { get; set; }

        public Guid GuidValue { get; set; }

        public Guid Id { get; set; }

        public PaymentMethod PayMethod { get; set; }

        public Guid ReportParameterId { get; set; }

        public int Sequence { get; set; }

        public string TextValue { get; set; }

        public string Value { get; set; }
    }
}
