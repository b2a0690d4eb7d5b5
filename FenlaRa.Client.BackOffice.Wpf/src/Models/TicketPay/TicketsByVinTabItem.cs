/*
 * Describes one tab in a tickets-by-VIN view: its kind, its caption text and its tooltip. Each
 * setter stores the value and calls NotifyChanged with the property's name. Text1 and ToolTipText
 * skip the notification when the value is unchanged, while TabType notifies on every assignment.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class TicketsByVinTabItem : ViewModelLite
    {
        #region Vars

        private TicketsByVinTabType _tabType;
        private string _text1;
        private string _toolTipText;

        #endregion

        #region Enums

        /// <summary>
        /// Search is the first member (0), so a new tab's TabType is Search until it is set.
        /// </summary>
        public enum TicketsByVinTabType
        {
            Search,
            Tickets
        }

        #endregion

        #region Properties

        public TicketsByVinTabType TabType
        {
            get => _tabType;
            set
            {
                _tabType = value;
                NotifyChanged("TabType");
            }
        }

        public string Text1
        {
            get => _text1;
            set
            {
                // String == compares by value, so assigning equal text raises no notification.
                if (_text1 == value)
                    return;
                _text1 = value;
                NotifyChanged("Text1");
            }
        }

        public string ToolTipText
        {
            get => _toolTipText;
            set
            {
                if (_toolTipText == value)
                    return;
                _toolTipText = value;
                NotifyChanged("ToolTipText");
            }
        }

        #endregion
    }
}
