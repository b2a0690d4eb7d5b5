/*
 * Holds one customer's number, name and postal address as seven string properties, with nothing
 * computed or checked on them.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class MailingLabelReportInformation
    {
        /// <summary>
        /// Starts every property as an empty string rather than null, so a new instance has no null
        /// text fields until a caller sets them.
        /// </summary>
        public MailingLabelReportInformation()
        {
            CustomerNumber = string.Empty;
            CustomerName = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        /// <summary>
        /// Address2 is empty by default and stays empty unless a caller sets it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
    }
}
