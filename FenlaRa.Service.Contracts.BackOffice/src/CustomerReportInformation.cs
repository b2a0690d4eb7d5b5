/*
 * Carries a short customer summary for reports: number, company, name, bar code, last activity
 * date and disabled flag. The constructor gives each new instance a fresh Guid as Id and blanks
 * the strings. It leaves LastActive null, so a customer with no recorded activity is not mistaken
 * for one active on some date.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class CustomerReportInformation
    {
        public CustomerReportInformation()
        {
            Id = Guid.NewGuid();
            CustomerNumber = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            BarCode = string.Empty;
            LastActive = null;
            IsDisabled = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [DataMember(IsRequired = true)]
        public string BarCode { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LastActive { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
    }
}
