/*
 * Carries one parameter definition of a report together with its current value, and can copy
 * itself. ReportParameterOptions lists the allowed choices. Separate slots hold text, date, second
 * date, Guid, bool and untyped values beside an integer EnumValue. Clone produces a shallow copy
 * through MemberwiseClone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ReportParameterInformation : ICloneable
    {
        /// <summary>
        /// DataContractSerializer bypasses this constructor, so these defaults hold only for
        /// instances created in code.
        /// </summary>
        public ReportParameterInformation()
        {
            Id = Guid.Empty;
            ReportId = Guid.Empty;
            ParameterName = String.Empty;
            Caption = String.Empty;
            // A new parameter is typed as StartDate until a caller sets ParameterType.
            ParameterType = ReportParameterControlTypes.StartDate;
            // EnumValue starts at -1 rather than 0, so 0 can be a real enum value while -1 means
            // none has been assigned.
            EnumValue = -1;
            DefaultValue = String.Empty;
            IsOptional = false;
            Sequence = 0;
            IsFilter = false;
            Caption2 = string.Empty;
            Caption3 = string.Empty;
            TextValue = string.Empty;

            ReportParameterOptions = new List<ReportParameterOptionInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }
        [DataMember(IsRequired = true)]
        public string ParameterName { get; set; }
        [DataMember(IsRequired = true)]
        public string Caption { get; set; }
        [DataMember(IsRequired = true)]
        public ReportParameterControlTypes ParameterType { get; set; }
        [DataMember(IsRequired = true)]
        public string DefaultValue { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsOptional { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsFilter { get; set; }
        [DataMember(IsRequired = true)]
        public List<ReportParameterOptionInformation> ReportParameterOptions { get; set; }
        [DataMember(IsRequired = true)]
        public int EnumValue { get; set; }
        [DataMember(IsRequired = true)]
        public string TextValue { get; set; }
        /// <summary>
        /// DateValue and SecondaryDateValue are not set by the constructor and start at
        /// DateTime.MinValue.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateValue { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime SecondaryDateValue { get; set; }
        [DataMember(IsRequired = true)]
        public Guid GuidValue { get; set; }
        [DataMember(IsRequired = true)]
        public bool BoolValue { get; set; }
        /// <summary>
        /// GenericValue is declared as object. A value of a non-primitive type needs that type
        /// registered as a known type before DataContractSerializer can write or read it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public object GenericValue { get; set; }
        [DataMember(IsRequired = true)]
        public string Caption2 { get; set; }
        [DataMember(IsRequired = true)]
        public string Caption3 { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone and the original share one
        /// ReportParameterOptions list and one GenericValue object. Adding an option through either
        /// one shows in both. Strings, Guids, dates and enums need no deeper copy.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
