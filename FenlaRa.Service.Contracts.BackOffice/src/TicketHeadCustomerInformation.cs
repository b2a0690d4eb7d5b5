/*
 * Carries the customer and the pay-to party of one ticket head side by side as a data contract.
 * For each it holds an id, number, company, first and last name and a note, and for the customer
 * alone an identification number and state. The constructor starts both ids at Guid.Empty and
 * every string at empty.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    public class TicketHeadCustomerInformation
    {
        public TicketHeadCustomerInformation()
        {
            // The contract has no Id of its own. Both links start as Guid.Empty, so a new instance
            // refers to no customer or pay-to party until they are assigned.
            CustomerId = System.Guid.Empty;
            PayToId = System.Guid.Empty;
            CustomerNumber = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            PayToNumber = string.Empty;
            PayToCompany = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            CustomerNote = string.Empty;
            // The pay-to note property is spelled PaytoNote, with a lower-case t, and serializes
            // under that exact name. Code and messages must use that spelling.
            PaytoNote = string.Empty;
            IdNumber = string.Empty;
            IdState = string.Empty;
        }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        /// <summary>
        /// IdNumber and IdState belong to the customer only and have no pay-to counterparts.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string IdState { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CustomerNote { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Company { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToNumber { get; set; }

        /// <summary>
        /// The pay-to fields mirror the customer's company, names and note but are kept separate,
        /// and nothing here copies one set into the other.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PaytoNote { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToFirstName { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToLastName { get; set; }
    }
}
