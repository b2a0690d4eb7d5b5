using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    /// <summary>
    /// Class ContractWizardInfoDataModel.
    /// </summary>
    public class ContractWizardInfoDataModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContractWizardInfoDataModel"/> class.
        /// </summary>
        public ContractWizardInfoDataModel()
        {
            // Contract, Shipment and PackList always start as empty instances, so wizard steps can
            // fill them without a null check.
            Contract = new ContractWizardHeadDataModel();
            Shipment = new ContractWizardShipmentHeadDataModel();
            PackList = new PackListHeadDataModel();
            // OpenedPacks starts as null rather than an empty list, so callers must check for null
            // before reading or adding to it.
            OpenedPacks = null;
        }

        /// <summary>
        /// Gets or sets the contract.
        /// </summary>
        /// <value>The contract.</value>
        public ContractWizardHeadDataModel Contract { get; set; }
        /// <summary>
        /// Gets or sets the shipment.
        /// </summary>
        /// <value>The shipment.</value>
        public ContractWizardShipmentHeadDataModel Shipment { get; set; }
        /// <summary>
        /// Gets or sets the pack list.
        /// </summary>
        /// <value>The pack list.</value>
        public PackListHeadDataModel PackList { get; set; }
        /// <summary>
        /// Gets or sets the opened packs.
        /// </summary>
        /// <value>The opened packs.</value>
        public List<PackDataViewModel> OpenedPacks { get; set; }
    }
}
