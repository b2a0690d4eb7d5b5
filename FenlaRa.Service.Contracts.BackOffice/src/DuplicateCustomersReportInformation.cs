/*
 * Lists the fields a duplicate-customers report shows for each customer: number, first and last
 * name, company, phone and first address line. All are required strings that start empty, so a row
 * built in code never holds null for them. The class has no id field, so rows differ only by these
 * values.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class DuplicateCustomersReportInformation
    {
        public DuplicateCustomersReportInformation()
        {
            CustomerNumber = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Company = string.Empty;
            Phone = string.Empty;
            Address1 = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
    }
}
