/*
 * Opens general ledger screens: transfer, transfer log, invoice transfer, removal of a transfer
 * status for a log entry, and flat-file template editing. The transfer screens use View, while the
 * status removal and both flat-file template dialogs go through ViewModal.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Location;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class GeneralLedgerController : Controller
    {
        public ActionResult GeneralLedgerTransfer()
        {
            return View(new GeneralLedgerTransferViewModel());
        }

        public ActionResult GeneralLedgerTransferLog()
        {
            return View(new GeneralLedgerTransferLogViewModel());
        }

        public ActionResult GeneralLedgerRemoveTransferStatus(Guid logId)
        {
            return ViewModal(new GeneralLedgerRemoveTransferStatusViewModel(logId));
        }

        public ActionResult GeneralLedgerInvoiceTransfer()
        {
            return View(new GeneralLedgerInvoiceTransferViewModel());
        }

        public ActionResult EditFlatFileTemplate(Guid flatFileTemplateId)
        {
            return ViewModal(new EditFlatFileTemplateViewModel(flatFileTemplateId));
        }

        /// <summary>
        /// Builds AddFlatFileTemplateFieldViewModel with no arguments and passes no view name to
        /// ViewModal.
        /// </summary>
        public ActionResult AddFlatFileFieldViewModel()
        {
            return ViewModal(new AddFlatFileTemplateFieldViewModel());
        }
    }
}
