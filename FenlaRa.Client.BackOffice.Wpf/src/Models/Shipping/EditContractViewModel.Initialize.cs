/*
 * Builds the contract editor's commands. Toolbar actions are appended to Actions in a fixed order.
 * Each action's canExecute predicate combines ContractEditingEnabled with the tab currently shown
 * and whether a row is selected or the contract is saved. The search commands and the all-pictures
 * command go into their own properties instead of Actions. A Closed handler is registered that
 * clears the server-side session and then notifies every invoice in
 * ContractHeadData.FullInvoiceList.
 */
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  // ViewModel: EditContractViewModel
  public partial class EditContractViewModel : IdentifiableViewModel
  {
    /// <summary>
    /// Each call appends another full set of actions to Actions and subscribes one more Closed
    /// handler, so running it twice would duplicate toolbar buttons and session clearing.
    /// </summary>
    private void InitializeComponents()
    {
      // This save button runs RecalculateContractValues rather than a save. It is enabled only
      // while the contract tab is shown.
      var saveAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CommandSave), execute: (a, o) => RecalculateContractValues(),
         canExecute: (a, o) => ContractEditingEnabled && OnContractTab, brushResourceKey: "CODE.Framework-Icon-Sync");
      Actions.Add(saveAction);
      // SalesOrderIsPrint is read once here. If it is false now, the print button is never added.
      // If it is true now and turns false later, the repeated check in canExecute disables the
      // button.
      if (ComputerSettings.SalesOrderIsPrint)
      {
        var printAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FormPrint), execute: (a, o) => PrintContract(),
          canExecute: (a, o) => ComputerSettings.SalesOrderIsPrint && OnContractTab, brushResourceKey: "CODE.Framework-Icon-Print");
        Actions.Add(printAction);
      } // if

      // SelectedInvoice.Id is read only when the command executes. The null check exists only in
      // canExecute, which the UI evaluates first.
      var recalculateAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CommandCalculate),
        execute: (a, o) => BeginRecalculateInvoice(SelectedInvoice.Id), canExecute: (a, o) => ContractEditingEnabled && InvoiceTabIsSelected && SelectedInvoice != null, brushResourceKey: "CODE.Framework-Icon-Edit");
      Actions.Add(recalculateAction);

      var updtInvhAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CommandUpdateInvoiceHead), execute: (a, o) => AdjustInvoice(),
        canExecute: (a, o) => ContractEditingEnabled && InvoiceTabIsSelected && SelectedInvoice != null, brushResourceKey: "CODE.Framework-Icon-Edit");
      Actions.Add(updtInvhAction);

      var printInvAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CommandPrintInvoice), execute: (a, o) => PrintInvoice(SelectedInvoice.Id),
        canExecute: (a, o) => ContractEditingEnabled && InvoiceTabIsSelected && SelectedInvoice != null, brushResourceKey: "CODE.Framework-Icon-Print");
      Actions.Add(printInvAction);

      var voidInvAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CommandVoidInvoice), execute: (a, o) => VoidInvoice(),
        canExecute: (a, o) => ContractEditingEnabled && InvoiceTabIsSelected && SelectedInvoice != null, brushResourceKey: "CODE.Framework-Icon-No");
      Actions.Add(voidInvAction);

      // Untransfer also needs the selected invoice to be marked IsTransferred, so it stays
      // disabled for invoices that were never transferred.
      var unxferInvAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CommandUnTransferInvoice), execute: (a, o) => UntransferInvoice(),
        canExecute: (a, o) => ContractEditingEnabled && InvoiceTabIsSelected && SelectedInvoice != null && SelectedInvoice.IsTransferred, brushResourceKey: "CODE.Framework-Icon-Undo");
      Actions.Add(unxferInvAction);

      // Unlike edit and details, this depends on IsShipmentChecked rather than on
      // SelectedShipment.
      var changeShipCont = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ShipmentChangeContract), execute: (a, o) => ChangeShipmentContract(),
        canExecute: (a, o) => ContractEditingEnabled && ShipmentTabIsSelected && IsShipmentChecked, brushResourceKey: "CODE.Framework-Icon-Switch");
      Actions.Add(changeShipCont);

      // Requires ContractHeadData.IsSaved, so shipments can only be added once the contract head
      // has been saved.
      var addShipment = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FormAdd), execute: (a, o) => AddShipment(),
        canExecute: (a, o) => ContractEditingEnabled && ShipmentTabIsSelected && ContractHeadData.IsSaved, brushResourceKey: "CODE.Framework-Icon-Add");
      Actions.Add(addShipment);

      var editShipment = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FormEdit), execute: (a, o) => EditShipment(),
        canExecute: (a, o) => ContractEditingEnabled && ShipmentTabIsSelected && SelectedShipment != null, brushResourceKey: "CODE.Framework-Icon-Edit");
      Actions.Add(editShipment);

      var getPackingDetails = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ShipmentGetDetails), execute: (a, o) => GetShipmentDetails(),
        canExecute: (a, o) => ContractEditingEnabled && ShipmentTabIsSelected && SelectedShipment != null, brushResourceKey: "CODE.Framework-Icon-ShowBcc");
      Actions.Add(getPackingDetails);

      // Enabled only if at least one shipment lacks an InvoiceHeadId. With three shipments that
      // all carry one, or with no shipments at all, Any returns false and the button is disabled.
      var shipInvoice = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ShipmentInvoiceShipment), execute: (a, o) => InvoiceShipments(),
        canExecute: (a, o) => ContractEditingEnabled && ShipmentTabIsSelected && ContractHeadData.ShipmentsDataList.Any(ships => !ships.InvoiceHeadId.HasValue) && IsShipmentChecked, brushResourceKey: "CODE.Framework-Icon-Yes");
      Actions.Add(shipInvoice);

      // Same pattern as printing: the setting decides at this point whether the button exists, and
      // canExecute checks it again.
      if (ComputerSettings.AllowSellPictureAccess)
      {
        var viewShipPicture = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PicturesCaption), execute: (a, o) => ViewShipmentPicture(),
          canExecute: (a, o) => ContractEditingEnabled && ComputerSettings.AllowSellPictureAccess && ShipmentTabIsSelected && SelectedShipment != null,
          brushResourceKey: "CODE.Framework-Icon-Pictures");
        Actions.Add(viewShipPicture);
      } // if

      // Like adding a shipment, a new packing list needs a saved contract head.
      var addPacklist = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PacklistNew), execute: (a, o) => AddPackList(),
        canExecute: (a, o) => ContractEditingEnabled && PackListTabIsSelected && ContractHeadData.IsSaved, brushResourceKey: "CODE.Framework-Icon-Add");
      Actions.Add(addPacklist);

      var editPacklist = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FormEdit), execute: (a, o) => EditPackList(),
        canExecute: (a, o) => ContractEditingEnabled && PackListTabIsSelected && SelectedPackList != null, brushResourceKey: "CODE.Framework-Icon-Edit");
      Actions.Add(editPacklist);

      // The selected material must itself be saved, and the material tab must be highlighted.
      var editMaterial = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SalesOrderMaterialEditCaption), execute: (a, o) => EditMaterial(),
        canExecute: (a, o) => ContractEditingEnabled && SelectedMaterial != null && SelectedMaterial.IsSaved && MaterialTabHighlighted, brushResourceKey: "CODE.Framework-Icon-Edit");
      Actions.Add(editMaterial);

      var freightRate = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FreightNewCaption), execute: (a, o) => AddFreightRate(),
        canExecute: (a, o) => ContractEditingEnabled && OnFreightTab, brushResourceKey: "CODE.Framework-Icon-Add");
      Actions.Add(freightRate);

      // This button does not check ContractEditingEnabled, so email lists stay reachable on the
      // contract tab even when editing is off.
      var emailAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PowOrderEmailLists), execute: (a, o) => EditEmailLists(),
        canExecute: (a, o) => OnContractTab, brushResourceKey: "CODE.Framework-Icon-Mail");
      Actions.Add(emailAction);

      // Save and close goes through PreSave, and its only condition is ContractEditingEnabled.
      var saveAndClose = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CommandSaveAndClose), execute: (a, o) => PreSave(),
          canExecute: (a, o) => ContractEditingEnabled, brushResourceKey: "CODE.Framework-Icon-Save");
      Actions.Add(saveAndClose);

      // No canExecute predicate is supplied for closing the view.
      var closeAction = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FormClose), execute: (a, o) => Controller.CloseViewForModel(this),
          brushResourceKey: "CODE.Framework-Icon-ClosePane");
      Actions.Add(closeAction);

      // These four search commands are not placed in Actions. They are exposed through properties
      // for the view to bind to, and none of them has a canExecute predicate.
      ShipToCustomerSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FormSearch), execute: (a, o) => GetSellToCustomer());
      BillToCustomerSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FormSearch), execute: (a, o) => GetBillToCustomer());
      ShipToCustomerAddressSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContractAddresses), execute: (a, o) => GetSellToAddress());
      BillToCustomerAddressSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContractAddresses), execute: (a, o) => GetBillToAddress());
      ViewAllShipmentPicturesCommand = new ViewAction(execute: (a, o) => ViewAllShipmentPictures());
      // Runs when the view closes, however it was closed.
      Closed += (sender, args) =>
        {
          var req = new SaveContractRequest();
          // The session and its ItemIds are processed into the request before the clear call,
          // which then uses the same session's ModelId and SessionId.
          req.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
          SessionHelper.PostServiceClearSession(req, CurrentSession.ModelId, CurrentSession.SessionId);
          // Invoices are told about the close only after the session-clearing call. An empty
          // invoice list raises nothing.
          ContractHeadData.FullInvoiceList.ForEach(x => x.RaiseClosingEvent());
        };
    }
  }
}
