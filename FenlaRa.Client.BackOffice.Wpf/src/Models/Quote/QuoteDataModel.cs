/*
 * Holds one quote for binding: its customer, yard, expiry, description, active state and the
 * commodity lines in Commodities. The constructor sets the defaults: a new Id, the configured
 * yard, the current user as creator, an expiry three days ahead and an active state. It then
 * subscribes to the collection's changes. Whenever the lines change, the handler selects the first
 * line and raises notices for Commodities and IsQuoteCommodity.
 */
using CODE.Framework.Wpf.Mvvm;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using FenlaRa.Client.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Quote
{
    public class QuoteDataModel : StandardViewModel
    {
        private string _company;
        private QuoteCommodityDataModel _selectedQuoteCommodity;
        private bool _isActive;
        private bool _isDisabled;
        private DateTime _expiration;

        public QuoteDataModel()
        {
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            Company = string.Empty;
            YardId = YardOptions.YardId;
            Commodities = new ObservableCollection<QuoteCommodityDataModel>();
            Description = string.Empty;
            // Local time three days ahead, keeping the current time of day.
            Expiration = DateTime.Now.AddDays(3);
            QuoteNumber = 0;
            CreatedByUserId = Models.User.FenlaRaPrincipal.CurrentUserId;
            IsReviewed = false;
            // Setting IsDisabled to false also sets the active flag, so a new quote starts active
            // and InactiveVisible is Collapsed.
            IsDisabled = false;
            // Subscribed after the collection is created empty, so the handler fires only for
            // lines added later.
            Commodities.CollectionChanged += CommoditiesCollectionChanged;
        }
        /// <summary>
        /// IsActive and IsDisabled share two backing fields that are kept as opposites, and each
        /// setter writes both fields.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                _isDisabled = !value;
                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }
        }
        /// <summary>
        /// Visible only while the quote is inactive, for example after IsActive is set to false,
        /// and IsActive's setter raises this notice.
        /// </summary>
        public Visibility InactiveVisible
        {
            get
            {
                if (!IsActive)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set 
            { 
                _isDisabled = value;
                _isActive = !value;
                NotifyChanged("IsDisabled");
            }
        }
        public bool IsReviewed { get; set; }
        public string Company
        {
            get { return _company; }
            set
            {
                _company = value;
                NotifyChanged("Company");
            }
        }
        public Guid CreatedByUserId { get; set; }
        public Guid CustomerId { get; set; }
        public string Description { get; set; }
        public DateTime Expiration
        {
            get { return _expiration; }
            set
            {
                _expiration = value;
                NotifyChanged("Expiration");
            }
        }
        public Guid Id { get; set; }
        public long QuoteNumber { get; set; }
        public Guid YardId { get; set; }
        public ObservableCollection<QuoteCommodityDataModel> Commodities { get; set; }
        public QuoteCommodityDataModel SelectedQuoteCommodity
        {
            get { return _selectedQuoteCommodity; }
            set
            {
                _selectedQuoteCommodity = value;
                NotifyChanged("SelectedQuoteCommodity");
            }
        }
        /// <summary>
        /// True once at least one line exists; the collection handler raises its change notice.
        /// </summary>
        public bool IsQuoteCommodity
        {
            get { return Commodities.Any(); }
        }
        #region Event Handlers

        /// <summary>
        /// Runs on any add, remove, replace, move or reset in the collection created by the
        /// constructor, and the selection moves to the first line, or to null once the list is
        /// empty.
        /// </summary>
        private void CommoditiesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Commodities = Commodities;
            SelectedQuoteCommodity = Commodities.FirstOrDefault();
            NotifyChanged("Commodities");
            NotifyChanged("IsQuoteCommodity");
        }

        #endregion

    }
}
