/*
 * Unit of measure with a code and description, plus NtepCode and a decimal NtepLbConv factor.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.UnitOfMeasure
{
    public class ApiUnitOfMeasure
    {
        public Guid Id { get; set; }
        public String Code { get; set; }
        public String Description { get; set; }
        public String NtepCode { get; set; }
        public Decimal NtepLbConv { get; set; }
    }
}
