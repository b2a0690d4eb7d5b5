/*
 * Describes a unit of measure for reports: id, code, description, a user code and an NTEP code,
 * with kilogram and pound conversion factors for each code. Instances can be copied through
 * ICloneable.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ReportUnitConversionInformation : ICloneable
    {
        public ReportUnitConversionInformation()
        {
            Id = Guid.Empty;
            Code = string.Empty;
            Description = string.Empty;
            UserCode = string.Empty;
            NtepCode = string.Empty;
            // All four conversion factors start at decimal.Zero, so an unfilled instance carries
            // no usable factor until real values are set.
            NtepKgConv = decimal.Zero;
            NtepLbConv = decimal.Zero;
            UserKgConv = decimal.Zero;
            UserLbConv = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string UserCode { get; set; }

        [DataMember(IsRequired = true)]
        public string NtepCode { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NtepKgConv { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NtepLbConv { get; set; }

        [DataMember(IsRequired = true)]
        public decimal UserKgConv { get; set; }

        [DataMember(IsRequired = true)]
        public decimal UserLbConv { get; set; }

        public object Clone()
        {
            // A shallow copy is enough here because every member is a Guid, a decimal or an
            // immutable string.
            return MemberwiseClone();
        }
    }
}
