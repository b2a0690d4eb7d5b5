/*
 * Carries one customer's name, address and identity-document data, including the raw bytes of an
 * ID image, as a WCF data contract; every member is marked required, so DataContractSerializer
 * rejects a message that lacks any of them.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService
{
    [DataContract]
    public class BelmeVexServiceTransactionCustomerInformation
    {
        /// <summary>
        /// Only CustomerId and FirstName get defaults here; the other strings and IdImage start as
        /// null. DataContractSerializer does not run this constructor when it reads a message, so
        /// these defaults apply only to objects built in code.
        /// </summary>
        public BelmeVexServiceTransactionCustomerInformation()
        {
            CustomerId = Guid.Empty;
            FirstName = string.Empty;
        }

        #region Properties
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string MiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public string Suffix { get; set; }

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

        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string IdIssueState { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] IdImage { get; set; }
        #endregion
    }
}
