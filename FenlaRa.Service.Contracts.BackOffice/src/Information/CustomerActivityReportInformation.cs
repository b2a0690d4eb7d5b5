/*
 * Carries one customer's activity totals for a yard, namely extended amount and net weight, with
 * the yard and company names, between service and client. The constructor sets every member to
 * Guid.Empty, an empty string or zero, so a new instance has no nulls.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class CustomerActivityReportInformation
    {
        //Default Constructor
        public CustomerActivityReportInformation()
        {
            CustomerId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            Company = string.Empty;
            // Both totals start at zero for a row with nothing summed into it yet.
            ExtendedAmount = decimal.Zero;
            NetWeight = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
    }
}
