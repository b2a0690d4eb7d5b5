/*
 * Supplies label text for ticket information screens. Each property asks Helper.GetTextOptionsText
 * for the configured text of one TextBindingName key on every read. Nothing is cached, so changed
 * text options appear the next time a binding reads a property. Several labels append a fixed " $"
 * or " #" suffix, and QuantityDisplay returns a constant. The class is not a view model and raises
 * no change notifications, so views only see new text when they read again.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class TicketInfoLabels
    {
        /// <summary>
        /// Each getter makes a fresh helper call. A view that reads the same label many times
        /// repeats the lookup each time.
        /// </summary>
        public String CustomerNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CustomerNumber); } }
        public String CustomerDisplay { get { return Helper.GetTextOptionsText(TextBindingName.TicketInformationCustomerName); } }
        public String PayToDisplay { get { return Helper.GetTextOptionsText(TextBindingName.PayToName); } }
        public String CarrierDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Carrier); } }
        public String LastNameDisplay { get { return Helper.GetTextOptionsText(TextBindingName.LastName); } }
        public String FirstNameDisplay { get { return Helper.GetTextOptionsText(TextBindingName.FirstName); } }
        public String CompanyDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Company); } }
        public String OperatorDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Operator); } }
        public String DateInDisplay { get { return Helper.GetTextOptionsText(TextBindingName.DateIn); } }
        public String TimeInDisplay { get { return Helper.GetTextOptionsText(TextBindingName.TimeIn); } }
        public String DateOutDisplay { get { return Helper.GetTextOptionsText(TextBindingName.DateOut); } }
        public String TimeOutDisplay { get { return Helper.GetTextOptionsText(TextBindingName.TimeOut); } }
        public String GrossDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Gross); } }
        public String TareDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Tare); } }
        public String NetDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Net); } }
        public String CurrencyDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Currency); } }
        public String CommodityDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Commodity); } }
        /// <summary>
        /// Appends " $" after the configured text, so if the helper returns "Tax" the label reads
        /// "Tax $". If the helper returns "" or null, concatenation still gives " $" on its own.
        /// </summary>
        public String TaxDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Tax) + " $"; } }
        public String TotalDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Total) + " $"; } }
        /// <summary>
        /// Total and Paid use the same " $" suffix as Tax.
        /// </summary>
        public String PaidDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Paid) + " $"; } }               
        public String DescriptionDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Description); } }
        public String ColorDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Color); } }
        public String MakeDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Make); } }
        public String ModelDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Model); } }
        public String YearDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Year); } }
        public String PlateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Plate); } }
        public String PassengersDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Passengers); } }
        public String NumberOfCarsDisplay { get { return Helper.GetTextOptionsText(TextBindingName.NumberOfCars); } }
        public String TiresDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Tires); } }
        public String ContainerDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Container); } }
        /// <summary>
        /// Number-style labels get " #" appended, so a configured "PO" would read "PO #". As with "
        /// $", an empty or null result leaves just " #".
        /// </summary>
        public String PurchaseOrderNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.PurchaseOrderNumber) + " #"; } }
        public String ContractDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Contract); } }
        public String EnterDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Enter); } }
        public String RewardPointsDisplay { get { return Helper.GetTextOptionsText(TextBindingName.RewardPoints); } }
        /// <summary>
        /// Freight ticket, shipment, work order and transfer labels follow the same " #" rule.
        /// </summary>
        public String FreightTicketNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.FreightTicketNumber) + " #"; } }
        public String ShipmentNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.ShipmentNumber) + " #"; } }
        public String WorkOrderNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.WorkOrderNumber) + " #"; } }
        public String TransferSentNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.TransferSentNumber) + " #"; } }
        /// <summary>
        /// Material takes the " $" suffix, not " #".
        /// </summary>
        public String MaterialDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Material) + " $"; } }
        public String SequenceDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Sequence); } }
        /// <summary>
        /// Skips the helper and always returns "#", so text options cannot change this label.
        /// </summary>
        public String QuantityDisplay { get { return "#"; } }
        /// <summary>
        /// The status label is looked up like the others and has no suffix.
        /// </summary>
        public String StatusDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Status); } }
    }
}
