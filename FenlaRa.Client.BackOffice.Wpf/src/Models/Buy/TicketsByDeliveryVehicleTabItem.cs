/*
 * Holds the state of one tab in the tickets-by-delivery-vehicle view. Each tab has a kind (search
 * or tickets), a caption and a tooltip. Each setter calls NotifyChanged with its property name so
 * bound controls refresh. Text1 and ToolTipText skip the notification when the value is unchanged.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class TicketsByDeliveryVehicleTabItem : ViewModelLite
    {
        /// <summary>
        /// Search and Tickets are the only kinds of tab.
        /// </summary>
        public enum TicketsByDeliveryVehicleTabType{
            Search,
            Tickets
        }

        private TicketsByDeliveryVehicleTabType _tabType;
        public TicketsByDeliveryVehicleTabType TabType
        {
            get { return _tabType; }
            set
            {
                // Unlike the other setters, this one has no equality guard, so assigning the same
                // TabType still raises a notification.
                _tabType = value;
                NotifyChanged("TabType");
            }
        }

        private string _text1;
        public string Text1
        {
            get { return _text1; }
            set
            {
                // Returning early on an equal value means bindings are not refreshed when nothing
                // changed.
                if (_text1 == value) return;
                _text1 = value;
                NotifyChanged("Text1");
            }
        }

        private string _toolTipText;
        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                if (_toolTipText == value) return;
                _toolTipText = value;
                NotifyChanged("ToolTipText");
            }
        }
    }
}
