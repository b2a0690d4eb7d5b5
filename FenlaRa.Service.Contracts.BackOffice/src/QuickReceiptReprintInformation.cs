using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Data contract to hold all the Quick Receipt Reprint Infromation with line list
    /// </summary>
    [DataContract]
    public class QuickReceiptReprintInformation
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public QuickReceiptReprintInformation()
        {
            // Each new instance gets its own fresh Guid, unlike the other contracts here, which
            // start at Guid.Empty. The DataContractSerializer does not run this constructor when
            // it deserializes, so a received object carries only the Id that was sent.
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            // Receipt and check numbers start at zero until they are filled from the stored
            // payment. A zero check number therefore means no number has been assigned on this
            // instance.
            ReceiptNumber = 0;
            CheckNumber = 0;
            Company = string.Empty;
            PayToCompany = string.Empty;
            // The paid date is stamped when the object is built. Any reprint must overwrite it
            // with the actual paid date, or the reprint shows the time of construction.
            PaidDate = DateHelper.Now();
            CustomerNumber = string.Empty;
            // The line list starts empty rather than null, so callers can add lines without a null
            // check. Every member is IsRequired, so an incoming message that omits LineItems fails
            // deserialization instead of arriving as null.
            LineItems = new List<QuickReceiptLineItemInformation>();
        }
        /// <summary>
        /// Refers to the MEMO Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Refers to Customer number (PayTo)
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CustomerNumber { get; set; }
        /// <summary>
        /// Refers to date check was printed
        /// </summary>
        [DataMember(IsRequired=true)]
        public DateTime PaidDate { get; set; }
        /// <summary>
        /// Refers to PayTo Company
        /// </summary>
        [DataMember(IsRequired=true)]
        public string PayToCompany { get; set; }
        /// <summary>
        /// Refers to Company is Customer
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Company { get; set; }
        /// <summary>
        /// Refers to Check number that is reprinting
        /// </summary>
        [DataMember(IsRequired=true)]
        public long CheckNumber { get; set; }
        /// <summary>
        /// Refers to the Receipt Number (Batch Number) used in the database
        /// </summary>
        [DataMember(IsRequired=true)]
        public int ReceiptNumber { get; set; }
        /// <summary>
        /// Refers to customers last name
        /// </summary>
        [DataMember(IsRequired=true)]
        public string LastName { get; set; }
        /// <summary>
        /// Refers Customers First name
        /// </summary>
        [DataMember(IsRequired=true)]
        public string FirstName { get; set; }
        /// <summary>
        /// Refers to customer id (payto)
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CustomerId { get; set; }
        /// <summary>
        ///  Line Items to the receipt reprint
        /// </summary>
        [DataMember(IsRequired=true)]
        public List<QuickReceiptLineItemInformation> LineItems { get; set; }
    }
}
