/*
 * Supplies display strings for a screen's labels, each read-only property returning the text that
 * Helper.GetTextOptionsText gives for one TextBindingName key. Nothing is cached: every read of a
 * property calls the helper again, so the result reflects whatever the helper returns at that
 * moment. The class raises no property-change notifications, so a bound control that has already
 * read a label does not see a later change until it reads the property again.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Instances hold no fields, so all text comes from the helper calls below.
    /// </summary>
    public class RetroPricingLabels
    {
        /// <summary>
        /// Except RepriceAllLabel, each property name matches the TextBindingName member it passes,
        /// so a binding path names both the property and its text key.
        /// </summary>
        public string AdjustmentPrice
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AdjustmentPrice); }
        }

        public string ApplyToAccounts
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ApplyToAccounts); }
        }

        public string Approve
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Approve); }
        }

        public string ApproveSelected
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ApproveSelected); }
        }

        public string AvailableCommodities
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AvailableCommodities); }
        }

        public string CustomerName
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CustomerName); }
        }

        public string CustomerNumber
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CustomerNumber); }
        }

        public string DateRange
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DateRange); }
        }

        public string EndDate
        {
            get { return Helper.GetTextOptionsText(TextBindingName.EndDate); }
        }

        /// <summary>
        /// GetAvailableCommodities, GetRepricedTickets and GetTickets are label texts like the
        /// rest, not methods that fetch data.
        /// </summary>
        public string GetAvailableCommodities
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GetAvailableCommodities); }
        }

        public string GetRepricedTickets
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GetRepricedTickets); }
        }

        public string GetTickets
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GetTickets); }
        }

        public string Parameters
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Parameters); }
        }

        public string PopupTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PopupTitle); }
        }

        public string QuickDate
        {
            get { return Helper.GetTextOptionsText(TextBindingName.QuickDate); }
        }

        public string RepriceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RepriceLabel); }
        }

        /// <summary>
        /// This property passes TextBindingName.RepriceAll rather than a key named after itself,
        /// unlike RepriceLabel just above.
        /// </summary>
        public string RepriceAllLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RepriceAll); }
        }

        public string RepriceTicketPrices
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RepriceTicketPrices); }
        }

        public string SelectAccountType
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SelectAccountType); }
        }

        public string SelectAccountTypesLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SelectAccountTypesLabel); }
        }

        public string StartDate
        {
            get { return Helper.GetTextOptionsText(TextBindingName.StartDate); }
        }

        public string TicketNumber
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TicketNumber); }
        }

        public string TicketPrice
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TicketPrice); }
        }

        public string Tickets
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Tickets); }
        }

        public string Title
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Title); }
        }

        /// <summary>
        /// Like every property here, this getter returns whatever the helper gives for its key,
        /// including any null or empty result, with no fallback text.
        /// </summary>
        public string Yards
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Yards); }
        }
    }
}
