/*
 * Carries one commodity line for a test report: code, print description, scale price, shrink and a
 * taxable flag. Strings start empty, decimals at zero and Taxable at false, and all five members
 * must be present when the object is deserialized.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class IxnoliaTestReportInformation
    {
        public IxnoliaTestReportInformation()
        {
            Code = string.Empty;
            PrintDescription = string.Empty;
            ScalePrice = 0;
            Shrink = 0;
            Taxable = false;    
        }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Shrink { get; set; }
        [DataMember(IsRequired = true)]
        public bool Taxable { get; set; }
    }
}
