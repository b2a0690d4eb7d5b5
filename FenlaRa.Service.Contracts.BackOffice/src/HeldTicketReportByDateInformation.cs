/*
 * Flattened row for a held-ticket report by date: header labels for yard and customer, ticket
 * title, number and head Guid, company and person names, descriptions, gross, tare and net
 * weights, the yard, and the report's date range. Dates meant for display (TicketDate,
 * DisplayDate, StartDate, EndDate) are strings, while DateCreated is the only DateTime.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class HeldTicketReportByDateInformation
    {
        public HeldTicketReportByDateInformation()
        {
            // The header fields hold label text that sits alongside the row values they describe,
            // such as YardNameHeader next to YardName.
            YardNameHeader = string.Empty;
            YardName = string.Empty;
            TicketTitle = string.Empty;
            CustomerNameHeader = string.Empty;
            TicketNumber = 0;
            // TicketHeadId and YardId start as Guid.Empty and must be filled from data.
            TicketHeadId = Guid.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            CustomerName = string.Empty;
            Description = string.Empty;
            PrintDescription = string.Empty;
            // Gross, tare and net weights each start at 0 and are set independently; nothing here
            // derives NetWeight from the other two.
            GrossWeight = 0.0M;
            TareWeight = 0.0M;
            NetWeight = 0.0M;
            // DateCreated is stamped from DateHelper.Now() at construction, so an unfilled row
            // shows when it was built.
            DateCreated = DateHelper.Now();
            YardId = Guid.Empty;
            // These dates are held as strings, so any formatting happens before they are set and
            // nothing here parses them.
            DisplayDate = string.Empty;
            StartDate = string.Empty;
            EndDate = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketTitle { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNameHeader { get; set; }

        /// <summary>
        /// HoldDescription, ItemDescription, TicketDate and Name are not set by the constructor, so
        /// they stay null until filled, unlike the other string fields, which start empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string HoldDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// TicketDate is a string, separate from the DateTime DateCreated; the two are not kept in
        /// step here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string TicketDate { get; set; }

        [DataMember(IsRequired = true)]
        public string YardNameHeader { get; set; }

        /// <summary>
        /// Name is kept apart from FirstName, LastName and CustomerName, and starts null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string DisplayDate { get; set; }

        [DataMember(IsRequired = true)]
        public string StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public string EndDate { get; set; }
    }
}
