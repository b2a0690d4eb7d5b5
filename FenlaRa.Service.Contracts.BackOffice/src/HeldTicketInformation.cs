/*
 * Describes one held ticket for display: the yard name, the person's first and last name, customer
 * name, two descriptions, the gross weight and when it was created.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class HeldTicketInformation
    {
        public HeldTicketInformation()
        {
            YardName = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            // TicketNumber is a long and stays 0 until it is filled.
            TicketNumber = 0;
            CustomerName = string.Empty;
            Description = string.Empty;
            PrintDescription = string.Empty;
            GrossWeight = 0.0M;
            // DateCreated is stamped from DateHelper.Now() when the object is built, so an
            // instance never filled from data shows its construction time rather than a ticket's.
            DateCreated = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
    }
}
