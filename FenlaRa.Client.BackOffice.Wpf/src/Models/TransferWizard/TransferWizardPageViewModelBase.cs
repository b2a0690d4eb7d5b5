/*
 * Sets out what each transfer wizard page supplies: its type, caption, transfer number and related
 * shipment type, plus the validate, skip, update and refresh steps the wizard calls. All pages
 * built from the same info object share it.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    /// <summary>
    ///     Base of the transfer wizard pages: every page shares the wizard's info model.
    /// </summary>
    public abstract class TransferWizardPageViewModelBase : TouchActionViewModel
    {
        private bool _isCurrentPage;

        protected TransferWizardPageViewModelBase(TransferWizardInfoDataModel info)
        {
            Info = info;
        }

        public TransferWizardInfoDataModel Info { get; private set; }

        public bool IsCurrentPage
        {
            get { return _isCurrentPage; }
            set
            {
                // Setting the same value returns early, so no change notice is raised.
                if (value == _isCurrentPage) return;
                _isCurrentPage = value;
                NotifyChanged("IsCurrentPage");
            }
        }

        public abstract WizardPageType PageType { get; }
        public abstract string DisplayName { get; }
        public abstract long TransferNumber { get; }
        internal abstract ContractShipmentType DataRelatedShipmentType { get; }

        internal abstract bool IsValid();
        internal abstract bool CanSkip();
        internal abstract bool Update();
        internal abstract void Refresh();
    }
}
