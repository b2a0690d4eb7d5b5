/*
 * Supplies display text through read-only string properties, each of which passes one
 * TextBindingName key to Helper.GetTextOptionsText and returns whatever that call gives. Nothing
 * is cached, so every read of a property repeats the lookup.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    /// <summary>
    /// The class has no fields and no setters, so it keeps no state of its own, and each property's
    /// value depends only on its key and the helper call.
    /// </summary>
    public class TicketsByCustomerLabels
    {
        /// <summary>
        /// Property names do not always match their keys: this one reads TicketsByCustomerTitle, so
        /// when tracing where a text comes from, search by the key rather than by the property
        /// name.
        /// </summary>
        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TicketsByCustomerTitle);
            }
        }

        /// <summary>
        /// Reads the key SaveScansButtonLabel, which has a Button part that the property name
        /// lacks.
        /// </summary>
        public string SaveScansLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SaveScansButtonLabel);
            }
        }

        /// <summary>
        /// Reads the key PaySelectedButtonLabel, which likewise has a Button part that the property
        /// name lacks.
        /// </summary>
        public string PaySelectedLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.PaySelectedButtonLabel);
            }
        }
        
        public string ClearLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ClearLabel);
            }
        }

        public string SelectAllLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectAllLabel);
            }
        }

        public string RefreshSearchLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.RefreshSearchLabel);
            }
        }

        public string LookupCustomerLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.LookupCustomerLabel);
            }
        }

        public string LookupYardsLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.LookupYardsLabel);
            }
        }

        public string ManyYardsLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ManyYardsLabel);
            }
        }

        public string SelectCurrencyLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectCurrencyLabel);
            }
        }

        public string SelectCustomerLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectCustomerLabel);
            }
        }

        public string SelectYardLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectYardLabel);
            }
        }

        public string UnlockLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.UnlockLabel);
            }
        }

        /// <summary>
        /// Reads the key LoackedTransactionWarningLabel, whose spelling and wording both differ
        /// from this property's name.
        /// </summary>
        public string LockedPaymentWarning
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.LoackedTransactionWarningLabel);
            }
        }

        /// <summary>
        /// Reads the key RemitanceAdviceLabel, which is spelled differently from the property.
        /// </summary>
        public string RemittanceAdviceLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.RemitanceAdviceLabel);
            }
        }

        public string SaveSettlementLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SaveSettlementLabel);
            }
        }
    }
}
