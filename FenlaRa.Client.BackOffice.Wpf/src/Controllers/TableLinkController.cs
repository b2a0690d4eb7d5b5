/*
 * Opens the table-link editor as a modal view at ViewLevel.Level1, passing the base table, base
 * column and target table straight to the view model.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.TableLink;

    public class TableLinkController : Controller
    {
        public ActionResult EditTableLink(string baseTable, string baseColumn, string toTable)
        {
            var modal = new EditTableLinkViewModel(baseTable, baseColumn, toTable);
            return this.ViewModal(modal, ViewLevel.Level1);
        }
    }
}
