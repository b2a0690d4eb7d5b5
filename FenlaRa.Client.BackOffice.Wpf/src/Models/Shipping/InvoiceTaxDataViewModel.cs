/*
 * Holds one tax line of an invoice for binding in a WPF view: its identifiers, tax name, amount
 * and percent, plus selection and override flags. Only IsOverride, IsSelected and TaxAmount raise
 * change notifications through NotifyChanged. The other properties are plain auto-properties, so a
 * bound view sees their new values only when it rereads them.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Security.Policy;
    using System.Windows;
    using CODE.Framework.Services.Client;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;

    /// <summary>
    /// InvoiceTaxDataViewModel data class.
    /// </summary>
    public class InvoiceTaxDataViewModel : ViewModel
    {
        	#region Member Variables

        private bool _isOverride;
        private bool _isSelected;
        private decimal _taxAmount;

        #endregion Member Variables


        #region Constructors

        public InvoiceTaxDataViewModel()
        {
            // Each instance gets a fresh Id, while the invoice and sales tax ids start as
            // Guid.Empty until the caller assigns them.
            Id = Guid.NewGuid();
            InvoiceHeadId = Guid.Empty;
            SalesTaxId = Guid.Empty;
            TaxName = string.Empty;
            TaxAmount = 0M;
            TaxPercent = 0M;
            IsSelected = false;
            IsOverride = false;
        }

        #endregion Constructors

        #region Properties

        public Guid Id { get; set; }


        public Guid InvoiceHeadId { get; set; }


        public bool IsOverride
        {
            get { return _isOverride; }
            set
            {
                _isOverride = value;
                NotifyChanged("IsOverride");
            }
        }


        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyChanged("IsSelected");
            }
        }


        public Guid SalesTaxId { get; set; }


        public decimal TaxAmount 
        { 
            get {return _taxAmount;}
            set {
                _taxAmount = value;
                NotifyChanged("TaxAmount");
            }
        }


        public string TaxName { get; set; }

        public decimal TaxPercent { get; set; }

        public string TaxPercentage
        {
            get
            {
                // Rounds to a whole percent with banker's rounding and the current culture: 7.5
                // gives "8%", 8.5 also gives "8%", and 6.25 gives "6%". The text is worked out on
                // every read, so it follows TaxPercent, but no change notification announces it.
                return Math.Round(TaxPercent, 0).ToString() + "%";
            }
        }

        #endregion Properties


    }
}
