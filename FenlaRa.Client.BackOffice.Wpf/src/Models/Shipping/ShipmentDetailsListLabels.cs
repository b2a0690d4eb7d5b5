/*
 * Supplies captions for a shipment details list. Each property looks up the text for one
 * TextBindingName through Helper.GetTextOptionsText every time it is read. Nothing is cached and
 * no change is ever notified, so a caption reflects the text options at the moment a binding reads
 * it. InvoiceNumberLabel is the only caption that adds a literal suffix to the looked-up text.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// The class holds no fields, so its output depends only on the text options.
    /// </summary>
    public class ShipmentDetailsListLabels
    {
        public string DeliveryDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DeliveryDate); }
        }

        public string DescriptionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }

        public string DeliveredValueLabel
        {
            // DeliveredValueLabel is backed by the SendValueAmount text entry.
            get { return Helper.GetTextOptionsText(TextBindingName.SendValueAmount); }
        }

        public string InvoiceDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InvoiceDate); }
        }

        public string InvoiceNumberLabel
        {
            // Appends " #" to the invoice text, so "Invoice" becomes "Invoice #".
            get { return Helper.GetTextOptionsText(TextBindingName.Invoice) + " #"; }
        }

        public string MaterialLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Material); }
        }

        public string MillGrossLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MillGross); }
        }

        public string MillNetLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MillNet); }
        }

        public string MillTareLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MillTare); }
        }

        public string MillTicketLabel
        {
            // Backed by the MillTicketNumber entry.
            get { return Helper.GetTextOptionsText(TextBindingName.MillTicketNumber); }
        }

        public string PackListDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PackListDate); }
        }

        public string PackListNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PackList); }
        }

        public string ProfitLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Profit); }
        }


        public string RecoveryPercentageLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RecoveryPercent); }
        }

        public string ShipDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ShipDate); }
        }

        public string ShipmentNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ShipmentNumber); }
        }

        public string MaterialCostLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MaterialCost); }
        }

        public string UnitsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Units); }
        }

        public string ViewTitle
        {
            // Returns the ShipmentDetailsForShipmentNumber text unchanged, with no shipment number
            // filled in here.
            get { return Helper.GetTextOptionsText(TextBindingName.ShipmentDetailsForShipmentNumber); }
        }

        public string WeightLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Weight); }
        }
    }
}
