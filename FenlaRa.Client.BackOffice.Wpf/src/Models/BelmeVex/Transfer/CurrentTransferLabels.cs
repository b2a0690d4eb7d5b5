/*
 * Supplies the captions for the current-transfer view. Each getter fetches its text from the
 * shared text options by key on every read. Nothing is cached, so a changed text source shows up
 * the next time a binding reads the property.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    /// <summary>
    /// Has no state and raises no change notification, so bindings only pick up new text when they
    /// read the property again.
    /// </summary>
    public class CurrentTransferLabels
    {
        public string CurrentTransferLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TransferCurrent); }
        }

        public string EndDateLabel
        {
            // The two date captions read the PolicesEndDate and PolicesStartDate keys, while the
            // number and date captions below use Transfer-prefixed keys.
            get { return Helper.GetTextOptionsText(TextBindingName.PolicesEndDate); }
        }

        public string EndReceiptNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TransferEndReceiptNumber); }
        }

        public string EndTicketNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TransferEndTicketNumber); }
        }

        public string FilterLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Filter); }
        }

        public string LastTransferLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TransferLast); }
        }

        public string StartDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PolicesStartDate); }
        }

        public string StartReceiptNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TransferStartReceiptNumber); }
        }

        public string StartTicketNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TransferStartTicketNumber); }
        }

        public string TransferDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TransferDate); }
        }

        public string UserLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.User); }
        }

        public string UserNameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Username); }
        }
    }
}
