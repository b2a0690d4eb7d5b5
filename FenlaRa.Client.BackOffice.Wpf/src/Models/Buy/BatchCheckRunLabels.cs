/*
 * Supplies the display text for the batch check run screen as read-only string properties, one per
 * caption. Each getter asks Helper.GetTextOptionsText for the text tied to a TextBindingName key
 * on every read, so nothing is cached and the class keeps no state. It does not derive from
 * ViewModelLite and raises no change notifications.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class BatchCheckRunLabels
    {
        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BatchCheckRun); }
        }

        public string AccountTypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AccountType); }
        }

        public string DateOptionsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DateOptions); }
        }

        public string OnOrBeforeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.OnOrBefore); }
        }

        public string DueDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DueDate); }
        }

        public string HoldUntilLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.HoldUntil); }
        }

        public string PaymentOptionsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PaymentOptions); }
        }

        public string ChecksOnlyLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ChecksOnly); }
        }

        public string AllPaymentsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AllPayments); }
        }

        public string YardsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Yards); }
        }

        public string CustomerNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CustomerNumber); }
        }

        public string CompanyLabel
        {
            // The key differs from the property name here: CompanyLabel reads the CompanyName
            // entry.
            get { return Helper.GetTextOptionsText(TextBindingName.CompanyName); }
        }

        public string ItemCountLabel
        {
            // ItemCountLabel reads the Items entry rather than a key named after the property.
            get { return Helper.GetTextOptionsText(TextBindingName.Items); }
        }

        public string CheckAmountLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CheckAmount); }
        }

        public string PayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Pay); }
        }

        public string SelectCurrencyLabel
        {
            // A new caption needs only a new property and a TextBindingName key; no table in this
            // class lists them.
            get { return Helper.GetTextOptionsText(TextBindingName.SelectCurrency); }
        }
    }
}
