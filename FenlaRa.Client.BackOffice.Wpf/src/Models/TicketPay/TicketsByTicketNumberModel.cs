/*
 * Supplies display data for a view that lists tickets by ticket number.
 * TicketsByTicketNumberLabels exposes localized captions, and each getter asks
 * Helper.GetTextOptionsText for its text on every read. TicketListDataViewModel holds one ticket
 * row, and its Text1–Text5 overrides build labelled summary lines from the row's fields.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Globalization;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class TicketsByTicketNumberLabels
    {
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.TicketsByTicketNumberViewTitle); } }
        public string SaveScansLabel { get { return Helper.GetTextOptionsText(TextBindingName.TicketsByTicketNumberViewSaveScansLabel); } }
        public string PaySelectedLabel { get { return Helper.GetTextOptionsText(TextBindingName.TicketsByTicketNumberViewPaySelectedLabel); } }
        public string ClearLabel { get { return Helper.GetTextOptionsText(TextBindingName.Clear); } }
        public string SelectAllLabel { get { return Helper.GetTextOptionsText(TextBindingName.SelectAll); } }
        public string SelectCurrencyLabel { get { return Helper.GetTextOptionsText(TextBindingName.TicketsPageViewSelectCurrencyLabel); } }
        public string UnlockLabel { get { return Helper.GetTextOptionsText(TextBindingName.UnlockLabel); } }
        public string RemittanceAdviceLabel { get { return Helper.GetTextOptionsText(TextBindingName.RemittanceAdviceCaption); } }
    }

    public class TicketListDataViewModel : StandardViewModel
    {
        /// <summary>
        /// The constructor leaves CurrencyCode and CurrencyId null, so Text4 shows only its label
        /// until a currency is assigned.
        /// </summary>
        public TicketListDataViewModel()
        {
            Id = Guid.Empty;
            TicketNumber = 0;
            TicketHeaderStatus = TicketHeaderStatus.Unpaid;
            // DateCreated defaults to the current local time, not a fixed date.
            DateCreated = DateTime.Now;
            Amount = 0;
        }

        public Guid Id { get; set; }

        public long TicketNumber { get; set; }

        public TicketHeaderStatus TicketHeaderStatus { get; set; }

        public DateTime DateCreated { get; set; }

        public decimal Amount { get; set; }

        public string CurrencyCode { get; set; }

        public Guid? CurrencyId { get; set; }

        /// <summary>
        /// The invariant culture keeps the number's format fixed, so 1234 renders as "1234" after
        /// the localized label.
        /// </summary>
        public override string Text1 { get { return $"{Helper.GetTextOptionsText(TextBindingName.Ticket)}: {TicketNumber.ToString(CultureInfo.InvariantCulture)}"; } }
        /// <summary>
        /// Uses the current culture's short date pattern, so the shown date format varies by
        /// machine.
        /// </summary>
        public override string Text2 { get { return $"{Helper.GetTextOptionsText(TextBindingName.Date)}: {DateCreated.ToShortDateString()}"; } }
        /// <summary>
        /// The enum name is shown as is, for example "Unpaid", and is not localized like the label.
        /// </summary>
        public override string Text3 { get { return $"{Helper.GetTextOptionsText(TextBindingName.Status)}: {TicketHeaderStatus}"; } }
        public override string Text4 { get { return $"{Helper.GetTextOptionsText(TextBindingName.Currency)}: {CurrencyCode}"; } }
        /// <summary>
        /// Amount uses default decimal formatting with no currency symbol; 12.50m keeps its scale
        /// and shows "12.50" with the culture's decimal separator.
        /// </summary>
        public override string Text5 { get { return $"{Helper.GetTextOptionsText(TextBindingName.Amount)}: {Amount}"; } }
    }
}
