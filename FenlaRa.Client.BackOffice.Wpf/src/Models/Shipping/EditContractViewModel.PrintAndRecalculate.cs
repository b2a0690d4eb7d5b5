/*
 * Turns service data into data models for the contract editor and runs the editor's print, save,
 * recalculate and untransfer actions. Pack lists and shipments are mapped in number order and
 * appended to ContractHeadData collections. Yards are fetched in the background. The selected tab
 * decides which view is shown. The static service wrappers replace a null result with a populated
 * null response before the background callbacks read Success. Recalculation, untransfer and
 * confirmed shipment details all end in RefreshContract, which empties ContractHeadData's
 * collections and reloads them through LoadData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  /// <summary>
  /// Allows you to view/edit contract item
  /// </summary>
  public partial class EditContractViewModel : IdentifiableViewModel
  {
    #region Private Methods

    /// <summary>
    /// Appends one head model per pack list, ordered by PackListNumber, each holding mapped item
    /// models; nothing is cleared here, so RefreshContract empties PackListDataList first. Any
    /// failure is rethrown with the original as inner exception, and lists added before the failure
    /// stay in the collection.
    /// </summary>
    private void LoadPackLists(IEnumerable<PackListHeadInformation> packLists)
    {
      try
      {
        foreach (PackListHeadInformation onepacklist in packLists.OrderBy(itm => itm.PackListNumber))
        {
          PackListHeadDataModel onePackListHead = new PackListHeadDataModel();
          Mapper.Map(onepacklist, onePackListHead);
          foreach (PackListItemInformation packListItemInformation in onepacklist.Items)
          {
            PackListItemDataModel onePackListItem = new PackListItemDataModel();
            Mapper.Map(packListItemInformation, onePackListItem);
            // PackInfo is mapped on its own into the item's existing PackInfo instance, and
            // PacksInInventory is converted to a new model list.
            Mapper.Map(packListItemInformation.PackInfo, onePackListItem.PackInfo);
            onePackListItem.PacksInInventory = packListItemInformation.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();
            onePackListHead.Items.Add(onePackListItem);
          }
          ContractHeadData.PackListDataList.Add(onePackListHead);
        }
      }
      catch (Exception ex)
      {
        throw new Exception("An error occured while loading the contract pack lists.", ex);
      }
    }

    /// <summary>
    /// Appends shipment models ordered by ShipmentNumber to FullShipmentList without clearing it,
    /// so the caller must clear it first to avoid duplicates.
    /// </summary>
    private void LoadShipments(IEnumerable<ShipmentHeadInformation> shipments)
    {
      try
      {
        foreach (ShipmentHeadInformation shipment in shipments.OrderBy(itm => itm.ShipmentNumber))
        {
          ShipmentHeadDataModel shipmentHeadDataModel = new ShipmentHeadDataModel();
          // Subscribes each head so a shipment's selection-change alert reaches OnAlert and
          // updates IsShipmentChecked.
          shipmentHeadDataModel.Alert += OnAlert;
          Mapper.Map(shipment, shipmentHeadDataModel);
          // The one delivered value fills both the day and the time properties; when DateDelivered
          // is null, both keep their defaults.
          if (shipment.DateDelivered != null)
          {
            DateTime dateValue = (DateTime)shipment.DateDelivered;
            shipmentHeadDataModel.DayDelivered = dateValue;
            shipmentHeadDataModel.TimeDelivered = dateValue;
          }


          foreach (ShipmentItemInformation shipmentItem in shipment.ShipmentItems)
          {
            ShipmentItemDataModel itemData = new ShipmentItemDataModel();
            Mapper.Map(shipmentItem, itemData);
            // First throws when no contract item has this ContractItemId, and the catch below
            // wraps that throw, so contract items must be loaded before shipments.
            itemData.ContractHeadConversionWeight = UnitOfMeasureHelper.GetConversionWeightEnum(ContractHeadData.ContractItems.First(x => x.Id == itemData.ContractItemId).UnitOfMeasure);

            // Only shipments that are not invoiced (Billed) take the current contract price;
            // invoiced shipments keep the price they were saved with.
            if (shipmentHeadDataModel.ShipmentStatus != ShipmentStatus.Billed)
              itemData.Price = ContractHeadData.ContractItems.First(x => x.Id == itemData.ContractItemId).Price;
            shipmentHeadDataModel.ShipmentItems.Add(itemData);
          }
          ContractHeadData.FullShipmentList.Add(shipmentHeadDataModel);
          // Runs after every added shipment, so the filtered list is rebuilt once per shipment.
          ContractHeadData.FilterShipments();
        }
      }
      catch (Exception ex)
      {
        throw new Exception("An error occured while loading the contract shipments.", ex);
      }
    }

    /// <summary>
    /// The list is cleared at once but only refilled in the callback, so it stays empty while the
    /// request runs or if it fails.
    /// </summary>
    private void LoadYardList()
    {
      ContractHeadData.YardList.Clear();

      AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
        response =>
        {
          if (response.Success)
          {
            // Disabled yards are dropped and duplicate Ids keep only their first entry, so two
            // enabled entries with the same Id give one list row.
            foreach (var yard in response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()))
            {
              YardListDataViewModel dataModel = new YardListDataViewModel();
              Mapper.Map(yard, dataModel);
              ContractHeadData.YardList.Add(dataModel);
            }
          }
          else
            MessageBoxHelper.ShowError(response.FailureInformation);
        }, this);
    }

    private void OnAlert(object sender, AlertEventArgs alertEventArgs)
    {
      // Only ShipmentSelectionChanged is handled; other alert types are ignored.
      switch (alertEventArgs.AlertType)
      {
        case AlertType.ShipmentSelectionChanged:
          // True when at least one visible shipment is both marked BillNow and BillEnabled; a
          // shipment marked BillNow but not enabled does not count.
          IsShipmentChecked = ContractHeadData.ShipmentsDataList.Any(s => s.BillNow && s.BillEnabled);
          break;
      }
    }

    private void OnMaterialAdded(object sender, EventArgs e)
    {
      // Selects the last contract item, and does nothing when there is no contract or no item.
      if (ContractHeadData != null && ContractHeadData.ContractItems.Any())
        SelectedMaterial = ContractHeadData.ContractItems.Last();
    }

    private void PreSave()
    {
      string validationText = ValidateViewModels();
      // Any validation text stops the save and shows it as an alert status, so neither void nor
      // update runs.
      if (!string.IsNullOrEmpty(validationText))
      {
        StatusMessageHelper.Show(validationText, ApplicationStatus.Alert, DispatcherPriority.ApplicationIdle);
        return;
      }

      //make sure to clean up any blank material records before we save.
      foreach (ContractItemDataModel item in ContractHeadData.ContractItems.Where(item => item.InventoryId == Guid.Empty).ToList())
      {
        ContractHeadData.ContractItems.Remove(item);
      }

      // A contract in Void status is voided rather than updated.
      if (ContractHeadData.ContractStatus == ContractStatus.Void)
        VoidContract();
      else
        UpdateContract();
    }

    /// <summary>
    /// Needs both a sales-order report id and a printer; if either is missing, a message is shown
    /// and nothing is printed.
    /// </summary>
    private void PrintContract()
    {
      Guid? reportId = ComputerSettings.SalesOrderReportId;
      if (reportId == null)
      {
        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MsgBoxSelectReport2), "");
      }
      else
      {
        string printer = ComputerSettings.SalesOrderPrinter;
        if (string.IsNullOrEmpty(printer))
        {
          MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MsgBoxSelectPrinter2), "");
          return;
        }
        int printCopies = ComputerSettings.SalesOrderPrintCopies;

        List<ReportParameterViewModel> contractParams = new List<ReportParameterViewModel>
        {
          new ReportParameterViewModel { ParameterName = "ContractHeadId", GuidValue = ContractHeadData.Id, IsFilter = true, ParameterType = ReportParameterControlTypes.ContractSelect },
          new ReportParameterViewModel { ParameterName = "Printer", TextValue = printer, Text1 = "contract", ParameterType = ReportParameterControlTypes.HiddenReportHack },
          new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = printCopies == 0 ? "1" : printCopies.ToString(), ParameterType = ReportParameterControlTypes.HiddenReportHack },
          new ReportParameterViewModel { ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.HiddenReportHack }
        };
        Helper.PreviewReportById(reportId.Value, contractParams);
      }
    }

    /// <summary>
    /// Same checks as PrintContract, but it uses the invoice report, printer and copy settings.
    /// </summary>
    private void PrintInvoice(Guid invoiceId)
    {
      Guid? reportId = ComputerSettings.SalesInvoiceReportId;
      if (reportId == null)
      {
        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MsgBoxSelectReport1), "");
      }
      else
      {
        string printer = ComputerSettings.SalesInvoicePrinter;
        if (string.IsNullOrEmpty(printer))
        {
          MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MsgBoxSelectPrinter2), "");
          return;
        }

        int printCopies = ComputerSettings.SalesInvoicePrintCopies;

        List<ReportParameterViewModel> invoiceParams = new List<ReportParameterViewModel>
        {
          new ReportParameterViewModel { ParameterName = "InvoiceHeadId", GuidValue = invoiceId, IsFilter = true, ParameterType = ReportParameterControlTypes.ContractSelect },
          new ReportParameterViewModel { ParameterName = "Printer", TextValue = printer, Text1 = "invoice", ParameterType = ReportParameterControlTypes.HiddenReportHack },
          new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = printCopies == 0 ? "1" : printCopies.ToString(), ParameterType = ReportParameterControlTypes.HiddenReportHack },
          new ReportParameterViewModel { ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.HiddenReportHack }
        };

        Helper.PreviewReportByIdPopUp(reportId.Value, invoiceParams);
        // Runs only after the preview has been opened, so an unset report or printer also skips
        // the email request.
        EmailInvoiceRequest(invoiceId);
      }
    }

    private void RecalculateContractValues()
    {
    }

    private static RecalculateInvoiceResponse RecalculateInvoice(RecalculateInvoiceRequest request)
    {
      // The as cast gives null for a null result, which is then replaced so the callback can read
      // Success.
      RecalculateInvoiceResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.RecalculateInvoice(request)) as RecalculateInvoiceResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<RecalculateInvoiceResponse>();
      return response;
    }

    private void RecalculateInvoiceAsync(RecalculateInvoiceRequest request)
    {
      AsyncWorker.Execute(() => RecalculateInvoice(request),
        response =>
        {
          if (response.Success)
          {
            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MsgBoxInvoiceRepriced), ApplicationStatus.Info, DispatcherPriority.ApplicationIdle);
            RefreshContract();
          }
          else
          {
            // Failures are shown as an Info status message, not a message box.
            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Info, DispatcherPriority.ApplicationIdle);
          }
        });
    }

    private void RefreshContract()
    {
      // Every list the loaders append to is emptied first, so LoadData does not duplicate rows;
      // YardList is left out here because LoadYardList clears it itself.
      ContractHeadData.ContractItems.Clear();
      ContractHeadData.ContractNotes.Clear();
      ContractHeadData.FullShipmentList.Clear();
      ContractHeadData.ShipmentsDataList.Clear();
      ContractHeadData.PackListDataList.Clear();
      ContractHeadData.FullInvoiceList.Clear();
      ContractHeadData.Invoices.Clear();
      ContractHeadData.FreightRateList.Clear();

      LoadData();
    }

    /// <summary>
    /// Resets the tab selection.
    /// </summary>
    private void ResetTabSelection()
    {
      OnContractTab = false;
      OnFreightTab = false;
      MaterialTabHighlighted = false;
      ShipmentTabIsSelected = false;
      PackListTabIsSelected = false;
      InvoiceTabIsSelected = false;
    }

    private static SaveContractResponse SaveContract(SaveContractRequest request)
    {
      SaveContractResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveContract(request)) as SaveContractResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<SaveContractResponse>();
      return response;
    }

    private static SaveInvoiceResponse SaveInvoice(SaveInvoiceRequest request)
    {
      SaveInvoiceResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInvoice(request)) as SaveInvoiceResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<SaveInvoiceResponse>();
      return response;
    }

   

    private void SetAutoSendEmailResponse(bool result)
    {
      AsyncWorker.Execute(() => SetContractAutoSendEmail(new SetContractAutoSendEmailRequest { ContractId = _contractId, AutoSendEmail = result }),
         response =>
         {
           if (response.Success)
           {
             Controller.Notification(Helper.GetTextOptionsText(TextBindingName.MsgBoxAutoSendEmailsSet), "");
             // EmailAtClose changes only after the service succeeds, so a failed call leaves the
             // local flag as it was.
             ContractHeadData.EmailAtClose = result;
           }
           else
           {
             MessageBoxHelper.Show(response.FailureInformation, Helper.GetTextOptionsText(TextBindingName.MessageBoxErrorText));
           }
         }, this);
    }

    private static SetContractAutoSendEmailResponse SetContractAutoSendEmail(SetContractAutoSendEmailRequest request)
    {
      SetContractAutoSendEmailResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.SetContractAutoSendEmail(request)) as SetContractAutoSendEmailResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<SetContractAutoSendEmailResponse>();
      return response;
    }

    /// <summary>
    /// Sets the view.
    /// </summary>
    public void SetView()
    {
      // With no selected tab, the view and all tab flags stay as they are.
      if (SelectedContractTabItem == null)
        return;
      ResetTabSelection();
      switch (SelectedContractTabItem.ContractTabType)
      {
        
        case ContractTabType.General:
          MainView = "EditContract/General";
          OnContractTab = true;
          break;
        case ContractTabType.Materials:
          MainView = "EditContract/Material";
          MaterialTabHighlighted = true;
          break;
        case ContractTabType.Freight:
          OnFreightTab = true;
          MainView = "EditContract/Freight";
          break;
        // Notes and Position set no flag, so every tab flag stays false after the reset.
        case ContractTabType.Notes:
          MainView = "EditContract/Notes";
          break;
        case ContractTabType.Position:
          MainView = "EditContract/Position";
          break;
        case ContractTabType.Shipments:
          MainView = "EditContract/Shipments";
          ShipmentTabIsSelected = true;
          break;
        case ContractTabType.PackLists:
          MainView = "EditContract/PackLists";
          PackListTabIsSelected = true;
          break;
        case ContractTabType.Invoices:
          MainView = "EditContract/Invoices";
          
          InvoiceTabIsSelected = true;
          break;
      }
    }

    private void ShipmentDetailResults(object sender, ViewResultEventArgs args)
    {
      // Refreshes only when the dialog returns shipment details that were not cancelled; any other
      // result leaves the contract as loaded.
      ShipmentDetailsListViewModel model = args.ViewResult.Model as ShipmentDetailsListViewModel;
      if (model == null || model.IsCancel)
        return;

      RefreshContract();
    }

    private void UntransferInvoice()
    {
      // The invoice id goes into the session item list before the worker runs, so ProcessSession
      // sees it when the request is built.
      CurrentSession.ItemIds.Add(SelectedInvoice.Id);
      AsyncWorker.Execute(() =>
      {
        SaveInvoiceRequest request = new SaveInvoiceRequest
        {
          CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, 0)
        };


        Mapper.Map(SelectedInvoice, request.Invoice);
        // The rest of the selected invoice is mapped into the request unchanged; only the
        // transferred flag is cleared before saving.
        request.Invoice.IsTransferred = false;

        return SaveInvoice(request);
      },


        response =>
        {
          if (response.Success)
          {
            RefreshContract();
          }
          else
          {
            // Failures show an error unless the response asks for the message to be suppressed;
            // either way, the contract is not refreshed.
            if (!response.SuppressMessage)
              MessageBoxHelper.ShowError(response.FailureInformation);
          }
        }, this);

    }

    #endregion
  }
}
