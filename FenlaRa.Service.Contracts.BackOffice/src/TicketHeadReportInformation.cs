/*
 * Carries one ticket head for a report as a data contract: its ticket number, the customer's
 * number, company, names and identification, the creation and out times, and its line items, each
 * a TicketItemReportInformation. The constructor gives a fresh TicketHeadId, empty strings, an
 * empty line-item list, and both times from DateHelper.Now().
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    // ReSharper disable once InconsistentNaming
    public class TicketHeadReportInformation
    {
        public TicketHeadReportInformation()
        {
            TicketHeadId = System.Guid.NewGuid();
            // TicketNumber here is an int, so copying a long TicketNumber from
            // TicketHeadInformation needs an explicit narrowing cast.
            TicketNumber = 0;
            CustomerNumber = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            IdNumber = string.Empty;
            IdState = string.Empty;
            DateCreated = DateHelper.Now();
            // DateOut comes from its own DateHelper.Now() call, so a new instance has an out time
            // before anything else assigns one.
            DateOut = DateHelper.Now();
            // LineItems starts as an empty list, not null, so a ticket with no items can still be
            // iterated and counted as zero.
            LineItems = new List<TicketItemReportInformation>();
        }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int TicketNumber { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Company { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string IdNumber { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string IdState { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime DateOut { get; set; }


        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public List<TicketItemReportInformation> LineItems { get; set; }

    }
}
