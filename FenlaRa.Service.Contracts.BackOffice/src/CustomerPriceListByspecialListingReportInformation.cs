/*
 * Holds one report row that pairs a customer, given by number, company and city, with a price list
 * name and an integer Sequence.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CustomerPriceListbySpecialListingReportInformation
    {
        /// <summary>
        /// Strings start empty rather than null and Sequence starts at zero; a deserialized
        /// instance skips this constructor.
        /// </summary>
        public CustomerPriceListbySpecialListingReportInformation()
        {
            City = string.Empty;
            Company = string.Empty;
            CustomerNumber = string.Empty;
            PriceList = string.Empty;
            Sequence = 0;
        }
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string PriceList { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }       
    }
}
