/*
 * Holds one customer's name and payable line items, and derives three display strings from them:
 * the name, a count of distinct tickets, and the summed amount due. Text2 and Text3 are recomputed
 * from ApLineItems on every read rather than stored.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class CustomerTicketsDataViewModel : StandardViewModel
    {
        /// <summary>
        /// Starting with an empty collection lets Text2 read "Tickets : 0" and Text3 show a zero
        /// sum before any items are assigned.
        /// </summary>
        public CustomerTicketsDataViewModel()
        {
            CustomerName = string.Empty;
            ApLineItems = new ObservableCollection<ApLineItemPayModel>();
        }

        private ObservableCollection<ApLineItemPayModel> _apLineItems;
        public ObservableCollection<ApLineItemPayModel> ApLineItems
        {
            get { return _apLineItems; }
            set
            {
                _apLineItems = value;
                NotifyChanged("ApLineItems");
            }
        }

        private string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                _customerName = value;
                NotifyChanged("CustomerName");
            }
        }

        public string Text1
        {
            get { return CustomerName; }
        }

        public string Text2
        {
            // Counts distinct TicketHeadId values, so several lines of one ticket count once; for
            // example, heads 5, 5, 7 give "Tickets : 2".
            get { return "Tickets : " + ApLineItems.Select(x => x.TicketHeadId).Distinct().Count(); }
        }

        public string Text3
        {
            // Sums AmountDueInAssignedCurrency over all lines after the EzCashValue caption.
            get { return Helper.GetTextOptionsText(TextBindingName.EzCashValue) + " : " + ApLineItems.Sum(x => x.AmountDueInAssignedCurrency); }
        }
    }
}
