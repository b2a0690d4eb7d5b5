using System.Collections.Generic;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// This object represents one sales tax type
    /// </summary>
    public class SalesTaxTypeForCustomerDataModel
    {
        /// <summary>
        /// Backing field for the tax eligible flag.
        /// </summary>
        private bool _isTaxEligible;
        /// <summary>
        /// Gets or sets the override tax rate.
        /// </summary>
        /// <value>The override tax rate.</value>
        public decimal _overrideTaxRate;

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesTaxTypeForCustomerDataModel"/> class.
        /// </summary>
        /// <param name="availableTaxes">The available taxes.</param>
        /// <param name="isBuy">if set to <c>true</c> [is buy].</param>
        public SalesTaxTypeForCustomerDataModel(List<SalesTaxInformation> availableTaxes, bool isBuy)
        {
            // IsBuy and SalesTaxType are copied into every entry SetCustomerSalesTax creates, so
            // set them before calling it.
            IsBuy = isBuy;
            AvailableTaxes = availableTaxes;
            // Starts with an empty tax type rather than null so the filters below can read
            // SalesTaxType.Id without a null check.
            SalesTaxType = new SalesTaxTypeInformation();
            CustomerSalesTaxes = new List<CustomerSalesTaxInformation>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is buy].
        /// </summary>
        /// <value><c>true</c> if [is buy]; otherwise, <c>false</c>.</value>
        public bool IsBuy { get; set; }

        /// <summary>
        /// Gets or sets the type of the sales tax.
        /// </summary>
        /// <value>The type of the sales tax.</value>
        public SalesTaxTypeInformation SalesTaxType { get; set; }

        /// <summary>
        /// Gets or sets the available taxes.
        /// </summary>
        /// <value>The available taxes.</value>
        public List<SalesTaxInformation> AvailableTaxes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tax eligible.
        /// </summary>
        /// <value><c>true</c> if this instance is tax eligible; otherwise, <c>false</c>.</value>
        public bool IsTaxEligible
        {
            get
            {
                return _isTaxEligible;
            }
            set
            {
                _isTaxEligible = value;
                // Pushes the flag down to every customer tax of this tax type; entries of other
                // types keep their own value. Entries added later by SetCustomerSalesTax do not
                // get it until the flag is set again.
                CustomerSalesTaxes.Where(i => i.SalesTaxTypeId == SalesTaxType.Id).ToList().ForEach(i => i.IsTaxEligible = _isTaxEligible);
            }
        }

        /// <summary>
        /// Gets or sets the override tax rate.
        /// </summary>
        /// <value>The override tax rate.</value>
        public decimal OverrideTaxRate
        {
            get
            {
                return _overrideTaxRate;
            }
            set
            {
                _overrideTaxRate = value;
                // Same fan-out as IsTaxEligible: a rate of 2.5 set here becomes 2.5 on each
                // matching customer tax entry.
                CustomerSalesTaxes.Where(i => i.SalesTaxTypeId == SalesTaxType.Id).ToList().ForEach(i => i.OverrideTaxRate = _overrideTaxRate);
            }
        }

        /// <summary>
        /// Gets or sets the customer sales taxes.
        /// </summary>
        /// <value>The customer sales taxes.</value>
        public List<CustomerSalesTaxInformation> CustomerSalesTaxes { get; set; }

        /// <summary>Sets the customer sales tax.
        /// </summary>
        public void SetCustomerSalesTax()
        {
            // Adds one customer tax per available tax of this type that the customer does not
            // already hold, matched by SalesTaxId, so repeated calls never create duplicates.
            // Throws if AvailableTaxes is null.
            foreach (var taxInfo in AvailableTaxes.Where(i => i.SalesTaxTypeId == SalesTaxType.Id && !CustomerSalesTaxes.Select(j => j.SalesTaxId).Contains(i.Id)))
            {
                // Each new entry gets a fresh Guid and a snapshot of the tax's percent, name and
                // yard; later changes to AvailableTaxes do not reach it.
                CustomerSalesTaxes.Add(new CustomerSalesTaxInformation
                                         {
                                             Id = System.Guid.NewGuid(),
                                             SalesTaxId = taxInfo.Id,
                                             TaxPercent = taxInfo.TaxPercent,
                                             TaxName = taxInfo.TaxName,
                                             Yard = taxInfo.Yard,
                                             YardId = taxInfo.YardId,
                                             IsBuySide = IsBuy,
                                             SalesTaxTypeId = SalesTaxType.Id
                                         });
            }
        }
    }
}
