/*
 * Holds the data for editing one ticket: its line items, reward figures and the truck's gross and
 * tare weight. EditDetailsDataViewModel is a plain holder whose setters raise no notifications.
 * WeightInformation notifies bound views through ViewModelLite and works out its net weight.
 */
using System;
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice
{
    public class EditDetailsDataViewModel
    {
        #region Constructors
        /// <summary>
        /// Starts with empty IDs, an empty line-item collection and zero totals. TruckWeight stays
        /// null until something assigns it.
        /// </summary>
        public EditDetailsDataViewModel()
        {
            TicketId = Guid.Empty;
            CustomerId = Guid.Empty;            
            RewardLevel = 0;
            Company = string.Empty;
            TicketRewardTotal = 0m;
            LineItems = new ObservableCollection<LineItemDataViewModel>();
        }
        #endregion

        #region Public Properties
        public decimal BalanceToApply { get; set; }
        public string Company { get; set; }
        public Guid CustomerId { get; set; }
        public bool IsPercent { get; set; }
        public ObservableCollection<LineItemDataViewModel> LineItems { get; set; }
        public int RewardLevel { get; set; }
        public Guid TicketId { get; set; }
        public long TicketNumber { get; set; }
        public decimal TicketRewardTotal { get; set; }
        public WeightInformation TruckWeight { get; set; }
        public Guid SelectedItemId { get; set; }
        #endregion
    }

    #region Classes
    public class WeightInformation : Wpf.Classes.ViewModelLite
    {
        private decimal _gross;
        private decimal _tare;
        public decimal Gross
        {
            get { return _gross; }
            set { _gross = value; NotifyChanged("Gross"); NotifyChanged("Net"); }
        }
        public decimal Tare
        {
            get { return _tare; }
            set { _tare = value; NotifyChanged("Tare"); NotifyChanged("Net"); }
        }
        /// <summary>
        /// Worked out on every read and never stored, which is why both setters above also notify
        /// "Net". Gross 1500 and Tare 400 give 1100, and a tare above the gross gives a negative
        /// value.
        /// </summary>
        public decimal Net
        {
            get
            {
                return Gross - Tare;
            }
        }
    }
    #endregion
}
