using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A defualt contract used to pass us PriceListCustomerReport
    /// </summary>
    [DataContract]
    public class PriceListCustomerReportInformation
    {
        /// <summary>
        /// Contstructor of our price list item for report
        /// </summary>
        public PriceListCustomerReportInformation()
        {
            // All text fields start empty rather than null, so report rows always serialize these
            // required members.
            Name = string.Empty;
            City = string.Empty;
            Company = string.Empty;
            CustomerNumber = string.Empty;
            Zip = string.Empty;
            // Ranking is nullable but starts at zero; null is only seen when a row is set that
            // way, for example from a query with no ranking.
            Ranking = ServiceConstants.Zero;
        }

        ///<summary>Gets or sets a customer name</summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        ///<summary>Gets or sets a customer city</summary>
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        ///<summary>Gets or sets a customer Company</summary>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        ///<summary>Gets or sets a customer customer number</summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        ///<summary>Gets or sets a customer zip</summary>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        ///<summary>Gets or sets a ranking</summary>
        [DataMember(IsRequired = true)]
        public int? Ranking { get; set; }
    }
}
