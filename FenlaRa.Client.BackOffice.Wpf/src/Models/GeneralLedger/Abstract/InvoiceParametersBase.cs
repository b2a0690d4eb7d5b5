/*
 * Abstract base for invoice filter parameters: yard, currency, whether to filter by invoice date,
 * and a date range that a QuickDate can fill in. Every setter stores its value and raises
 * NotifyChanged. Yard, currency and the dates send their alert first and then the notification, so
 * alert handlers run before bindings refresh. All public properties carry XmlIgnore, so an
 * XmlSerializer writes none of them.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    public abstract class InvoiceParametersBase: ViewModelLite, IInvoiceParameters
    {
        private Guid _yardId;
        private Guid _currencyId;
        private bool _isByInvoiceDate;
        private DateTime _startDate;
        private DateTime _endDate;

        [System.Xml.Serialization.XmlIgnore]
        private QuickDate _quickDate;

        /// <summary>
        /// Protected, so only derived classes construct it; setting the dates through the setters
        /// normalizes them and fires the date alerts during construction.
        /// </summary>
        protected InvoiceParametersBase()
        {
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
        }

        [System.Xml.Serialization.XmlIgnore]
        public Guid YardId
        {
            get { return _yardId; }
            set { _yardId = value; 
                SendAlert(AlertType.SelectedYardChanged);
                NotifyChanged("YardId");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Guid CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                SendAlert(AlertType.CurrencyChanged);
                NotifyChanged("CurrencyId");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsByInvoiceDate
        {
            get { return _isByInvoiceDate; }
            set
            {
                _isByInvoiceDate = value;
                NotifyChanged("IsByInvoiceDate");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public QuickDate QuickDate
        {
            get { return _quickDate; }
            set
            {
                _quickDate = value;
                NotifyChanged("QuickDate");
                // Copies both dates through their setters, start first, so each is normalized and
                // alerted separately.
                StartDate = _quickDate.StartDate;
                EndDate = _quickDate.EndDate;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // The stored value comes from GetStartOfDay, and EndDate stores GetEndOfDay, so
                // reading back can differ from what was assigned.
                _startDate = value.GetStartOfDay();
                SendAlert(AlertType.StartDateChanged);
                NotifyChanged("StartDate");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value.GetEndOfDay();
                SendAlert(AlertType.EndDateChanged);
                NotifyChanged("EndDate");
            }
        }

    }
}
