/*
 * Carries one option of a report parameter, linked to its parameter by ReportParameterId. It holds
 * a string Value and a Sequence number, plus typed text, date, Guid, bool, payment method and
 * integer enum slots. Every member is IsRequired for DataContractSerializer.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ReportParameterOptionInformation
    {
        /// <summary>
        /// Only Id, ReportParameterId, Value and Sequence get explicit defaults. The other members
        /// keep the language defaults, so TextValue starts null.
        /// </summary>
        public ReportParameterOptionInformation()
        {
            Id = Guid.Empty;
            ReportParameterId = Guid.Empty;
            Value = String.Empty;
            Sequence = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ReportParameterId { get; set; }
        [DataMember(IsRequired = true)]
        public string Value { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public string TextValue { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateValue { get; set; }
        [DataMember(IsRequired = true)]
        public Guid GuidValue { get; set; }
        [DataMember(IsRequired = true)]
        public bool BoolValue { get; set; }
        [DataMember(IsRequired = true)]
        public PaymentMethod PayMethod { get; set; }
        [DataMember(IsRequired = true)]
        public int EnumValue { get; set; }
    }
}
