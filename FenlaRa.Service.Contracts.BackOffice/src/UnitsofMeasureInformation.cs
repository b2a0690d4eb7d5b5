/*
 * Describes one unit of measure: codes and a description, plus pound and kilogram factors in two
 * sets, one under the NtepCode and one under the UserCode. It also holds flags for default large
 * unit, default small unit and active.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class UnitsofMeasureInformation
    {
        public UnitsofMeasureInformation()
        {
            Id = Guid.NewGuid();
            Code = string.Empty;
            Description = string.Empty;
            NtepCode = string.Empty;
            // All four conversion factors start at zero, so a new unit has no usable factor until
            // one is set.
            NtepLbConv = 0m;
            NtepKgConv = 0m;
            UserCode = string.Empty;
            UserLbConv = 0m;
            UserKgConv = 0m;
            DefaultLarge = false;
            DefaultSmall = false;
            // IsActive starts false, so a new unit is inactive until a caller turns it on; both
            // default flags also start false.
            IsActive = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string NtepCode { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal NtepLbConv { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal NtepKgConv { get; set; }

        [DataMember(IsRequired = true)]
        public string UserCode { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal UserLbConv { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal UserKgConv { get; set; }

        [DataMember(IsRequired = true)]
        public bool DefaultLarge { get; set; }

        [DataMember(IsRequired = true)]
        public bool DefaultSmall { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsActive { get; set; }
    }
}
