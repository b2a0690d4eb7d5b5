/*
 * Maps three actions to views: one opens the BelmeVex transfer screen with a new view model, and
 * two open the same BelmeVexServiceLogItems popup, fed either from a parent log view model or from
 * a list of transactions.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class BelmeVexController : Controller
    {
        public ActionResult BelmeVexTransfer()
        {
            BelmeVexTransferViewModel viewModel = new BelmeVexTransferViewModel();
            return View("BelmeVexTransfer", viewModel);
        }

        public ActionResult ShowLogItems( BelmeVexServiceLogViewModel parent)
        {
            return View("BelmeVexServiceLogItems", new BelmeVexServiceLogItemsViewModel(parent), ViewLevel.Popup);
        }

        /// <summary>
        /// Reuses the BelmeVexServiceLogItems view name, so this popup differs from ShowLogItems
        /// only in which view model constructor runs.
        /// </summary>
        public ActionResult ShowTesting(List<TransactionDataModel> transactions)
        {
            return View("BelmeVexServiceLogItems", new BelmeVexServiceLogItemsViewModel(transactions), ViewLevel.Popup);
        }

    }
}
