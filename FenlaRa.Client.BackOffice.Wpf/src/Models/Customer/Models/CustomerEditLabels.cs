/*
 * Supplies display text for four edit-form labels: bar code, currency, amount and expiration. Each
 * getter looks its text up through Helper.GetTextOptionsText by a TextBindingName key on every
 * read, so nothing is cached here.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer.Models
{
    public class CustomerEditLabels
    {
        public string BarCodeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GiftCertificate_BarCode); }
        }

        public string CurrencyLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.General_Currency); }
        }

        public string ValueLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.General_Amount); }
        }

        public string ExpirationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GiftCertificate_Expiration); }
        }
    }
}
