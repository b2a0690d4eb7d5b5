/*
 * Holds a ticket tab's type and one text value as bindable properties, where each setter stores
 * the value and then calls the inherited NotifyChanged with that property's name.
 */
using System.Security.Policy;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class TicketTabItem : ViewModelLite
    {
        private TicketTabType _ticketTabTypee;
        public TicketTabType TicketTabType
        {
            get { return _ticketTabTypee; }
            set
            {
                _ticketTabTypee = value;
                // Raised on every set, even when the value is unchanged, and the string must match
                // the property name exactly.
                NotifyChanged("TicketTabType");
            }
        }

        private string _text1;
        public string Text1
        {
            get { return _text1; }
            set
            {
                _text1 = value;
                NotifyChanged("Text1");
            }
        }
    }
}
