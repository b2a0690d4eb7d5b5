/*
 * Builds the data for a ticket receipt report: a header object and a list of line items. The
 * constructor creates both containers and then fills them. The two getter methods return those
 * same instances to whatever renders the report. All header fields and both line items are set
 * from literal values, except the three timestamps, which use the time of construction.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class TicketReceiptReportModel : ViewModel
    {
        /// <summary>
        /// The two containers must be created before LoadData runs, because LoadData writes
        /// straight into them. Reversing the order would throw a NullReferenceException on the
        /// first assignment.
        /// </summary>
        public TicketReceiptReportModel(System.Guid ticketId)
        {
            //Initialize all propeties & collections
            TicketDataSource = new TicketReprintDataViewModel();
            TicketLineItemDataSource = new List<TicketReprintDataLineItem>();

            LoadData(ticketId);
        }

        public TicketReprintDataViewModel TicketDataSource { get; set; }
        public Guid TicketId { get; set; }
        public List<TicketReprintDataLineItem> TicketLineItemDataSource { get; set; }

        /// <summary>
        /// Returns the stored instance itself, so any change a caller makes to it also changes this
        /// model's TicketDataSource.
        /// </summary>
        public TicketReprintDataViewModel GetTicketHeaderData()
        {
            return TicketDataSource;
        }

        public List<TicketReprintDataLineItem> GetTicketLineItemData()
        {
            return TicketLineItemDataSource;
        }

        /// <summary>
        /// Only the constructor calls this. Each call appends to TicketLineItemDataSource rather
        /// than replacing it, so a second call would leave four line items instead of two.
        /// </summary>
        private void LoadData(Guid ticketId)
        {
            TicketDataSource.YardName = "SUPERYARD";
            TicketDataSource.YardPrivateName = "WEST COAST";
            TicketDataSource.YardAddress1 = "100 Sample Rd";
            TicketDataSource.YardAddress2 = "APT 13455";
            TicketDataSource.YardCity = "Anytown";
            TicketDataSource.YardState = "TX";
            TicketDataSource.YardZip = "00000";
            TicketDataSource.YardPhone = "555-555-0100";
            TicketDataSource.YardFax = "555-555-0101";
            TicketDataSource.ReceiptNumber = "09645238";
            TicketDataSource.CustomerNumber = "12567";
            TicketDataSource.DateCreated = DateTime.Now;
            TicketDataSource.TicketNumber = "96457";
            TicketDataSource.WeighIn = DateTime.Now;
            TicketDataSource.WeighOut = DateTime.Now;
            // These amounts are assigned separately, not computed: BalanceDue 150 matches
            // TicketTotal 250 minus ThisPayment 100, and TotalPaid equals ThisPayment.
            TicketDataSource.TicketTotal = 250M;
            TicketDataSource.ThisPayment = 100M;
            TicketDataSource.BalanceDue = 150M;
            TicketDataSource.TotalPaid = 100M;
            TicketDataSource.PaymentValue = "CASH";

            // List keeps insertion order, so "Incomplete Cars" comes before "Cans" for any
            // consumer that enumerates GetTicketLineItemData.
            TicketLineItemDataSource.Add(
                new TicketReprintDataLineItem
                    {
                        PrintDescription = "Incomplete Cars",
                        GrossWeight = 200,
                        TareWeight = 100,
                        Price = 1.4M,
                        ExtendedAmount = 23
                    });

            TicketLineItemDataSource.Add(
                new TicketReprintDataLineItem
                    {
                        PrintDescription = "Cans",
                        GrossWeight = 400,
                        TareWeight = 150,
                        Price = 2.4M,
                        ExtendedAmount = 50
                    });
        }
    }
}
