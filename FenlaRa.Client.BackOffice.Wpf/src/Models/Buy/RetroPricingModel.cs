/*
 * Holds bindable state for choosing a date range, a quick date, accounts, commodities and yards,
 * and for listing ticket heads with price overrides. Each setter stores its value and raises a
 * change notification through NotifyChanged from ViewModelLite; the date, quick-date and toggle
 * setters also call SendAlert with an AlertType first, letting listeners react to those changes.
 * Start and end dates are normalized to the first and last tick of their days, so the range covers
 * whole days. ApprovalRequired is derived from the ticket heads on each read rather than stored.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class RetroPricingModel : ViewModelLite
    {
        #region Fields

        private ObservableCollection<AccountTile> _accountTiles;

        private List<BasicYardInformation> _basicYardInformationList;

        private ObservableCollection<CommodityTile> _commodityTiles;

        private DateTime _endDate;

        private ObservableCollection<QuickDateTile> _quickDateList;

        private ObservableCollection<AccountTile> _selectedAccountTiles;

        private QuickDate _selectedQuickDate;

        private DateTime _startDate;

        private ObservableCollection<TicketHeadForPriceOverrideModel> _ticketHeadModelList;

        /// <summary>
        /// Changes only by being inverted in the ToggleAllTickets setter.
        /// </summary>
        private bool _toggleAllTickets;

        private string _yardDisplay;

        #endregion

        #region Constructor

        public RetroPricingModel()
        {
            // Both date setters send a DateChanged alert, so two alerts fire here before the
            // collections below exist; SelectedAccountTiles and SelectedQuickDate stay null.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            AccountTiles = new ObservableCollection<AccountTile>();
            CommodityTiles = new ObservableCollection<CommodityTile>();
            QuickDateList = new ObservableCollection<QuickDateTile>();
            BasicYardInformationList = new List<BasicYardInformation>();
            YardDisplay = string.Empty;
            TicketHeadModelList = new ObservableCollection<TicketHeadForPriceOverrideModel>();
        }

        #endregion

        #region Public Properties

        public ObservableCollection<AccountTile> AccountTiles
        {
            get { return _accountTiles; }
            set
            {
                _accountTiles = value;
                NotifyChanged("AccountTiles");
            }
        }

        /// <summary>
        /// True when at least one ticket head has an adjustment that is not yet approved, false for
        /// an empty list; it is computed on each read and no NotifyChanged is raised for it in this
        /// class.
        /// </summary>
        public bool ApprovalRequired
        {
            get { return TicketHeadModelList.Any(th => th.HasAdjustmentOccurred && !th.Approved); }
        }

        public List<BasicYardInformation> BasicYardInformationList
        {
            get { return _basicYardInformationList; }
            set
            {
                _basicYardInformationList = value;
                NotifyChanged("BasicYardInformationList");
            }
        }

        public ObservableCollection<CommodityTile> CommodityTiles
        {
            get { return _commodityTiles; }
            set
            {
                _commodityTiles = value;
                NotifyChanged("CommodityTiles");
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                // Moves the value to the last tick of its day: 14:30 on the 5th plus one day is
                // 14:30 on the 6th, Date gives midnight on the 6th, and minus one tick gives
                // 23:59:59.9999999 on the 5th. With StartDate at midnight, the range includes both
                // whole days. AddDays throws for a value on the last day DateTime can hold.
                _endDate = value.AddDays(1).Date.AddTicks(-1);
                SendAlert(AlertType.DateChanged);
                NotifyChanged("EndDate");
            }
        }

        public ObservableCollection<QuickDateTile> QuickDateList
        {
            get { return _quickDateList; }
            set
            {
                _quickDateList = value;
                NotifyChanged("QuickDateList");
            }
        }

        public ObservableCollection<AccountTile> SelectedAccountTiles
        {
            get { return _selectedAccountTiles; }
            set
            {
                _selectedAccountTiles = value;
                NotifyChanged("SelectedAccountTiles");
            }
        }

        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                // The value is stored before the alert is sent, so a listener reading
                // SelectedQuickDate sees the new choice.
                _selectedQuickDate = value;
                SendAlert(AlertType.QuickDateChanged);
                NotifyChanged("SelectedQuickDate");
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value.Date;
                SendAlert(AlertType.DateChanged);
                NotifyChanged("StartDate");
            }
        }

        public ObservableCollection<TicketHeadForPriceOverrideModel> TicketHeadModelList
        {
            get { return _ticketHeadModelList; }
            set
            {
                _ticketHeadModelList = value;
                NotifyChanged("TicketHeadModelList");
            }
        }

        public bool ToggleAllTickets
        {
            get { return _toggleAllTickets; }
            set
            {
                // The assigned value is ignored: each assignment inverts the stored flag, so
                // assigning true when it is already true sets it to false, and a Toggle alert is
                // then sent.
                _toggleAllTickets = !_toggleAllTickets;
                SendAlert(AlertType.Toggle);
                NotifyChanged("ToggleAllTickets");
            }
        }

        public string YardDisplay
        {
            get { return _yardDisplay; }
            set
            {
                _yardDisplay = value;
                NotifyChanged("YardDisplay");
            }
        }

        #endregion
    }
}
