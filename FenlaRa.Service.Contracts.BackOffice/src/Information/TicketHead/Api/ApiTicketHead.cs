/*
 * Flat ticket header with its line items nested in TicketItemCollection, holding customer and
 * pay-to ids, the ticket number, status, currency, dates and free-form reference fields. The
 * constructor gives ids Guid.Empty, text fields empty strings and the item list an empty List, so
 * callers can add items without a null check.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api
{
    public class ApiTicketHead
    {
        public ApiTicketHead()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;

            CustomerId = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Company = string.Empty;
            PayToId = Guid.Empty;

            TicketNumber = 0;
            Status = 0;
            CurrencyId = Guid.Empty;

            DateClosed = null;
            // DateCreated is stamped from DateHelper.Now() at construction, while DateClosed and
            // CustomerShipDate start null.
            DateCreated = DateHelper.Now();

            JobNumber = string.Empty;
            BolNumber = string.Empty;
            PurchaseOrderNumber = string.Empty;
            CustomerReferenceNumber = string.Empty;
            CustomerShipDate = null;

            TicketItemCollection = new List<ApiTicketItem>();
        }

        public Guid Id { get; set; }
        public Guid YardId { get; set; }

        public System.Guid CustomerId { get; set; }
        public string FirstName { get; set; }
        public String LastName { get; set; }
        public String Company { get; set; }
        public System.Guid PayToId { get; set; }

        public long TicketNumber { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// BalanceDue, VoidDate, Description, VoidedByUserId and UserId are not set in the
        /// constructor, so a new instance holds 0, null, null, null and Guid.Empty in them.
        /// </summary>
        public decimal BalanceDue { get; set; }
        public Guid CurrencyId { get; set; }
        public DateTime? VoidDate { get; set; }
        public string Description { get; set; }
        public Guid? VoidedByUserId { get; set; }
        public Guid UserId { get; set; }

        public DateTime? DateClosed { get; set; }

        public DateTime DateCreated { get; set; }

        public string JobNumber { get; set; }
        public string BolNumber { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string CustomerReferenceNumber { get; set; }
        public DateTime? CustomerShipDate { get; set; }
        public List<ApiTicketItem> TicketItemCollection { get; set; }
    }

   
}
