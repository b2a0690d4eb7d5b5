/*
 * Opens modal dialogs for a shipping contract and applies their results when each one closes. Most
 * actions build a ViewResultEventSinks whose ViewClosed handler checks the returned model's type
 * and IsCancel, then call Controller.Action with the dialog name and its parameters. Accepted
 * results usually call RefreshContract, or copy the chosen values into ContractHeadData and raise
 * a change notification. All actions share ContractHeadData, _contractId and the current
 * selections (material, pack list, shipment), so these must be set before the actions run. Invoice
 * creation and invoice emailing go through message boxes before GetTaxes or the server email call.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Email;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
    public partial class EditContractViewModel : IdentifiableViewModel {
        /// <summary>
        /// Only shipments that are both BillEnabled and BillNow count as selected. A shipment with
        /// BillEnabled true but BillNow false is left out, and if none qualify an error status is
        /// shown and no dialog opens.
        /// </summary>
        private void ChangeShipmentContract() {
            var bolList = ContractHeadData.ShipmentsDataList.Where(shipment => shipment.BillEnabled && shipment.BillNow).Select(shipment => shipment.Id).ToList();
            if (!bolList.Any()) {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoBolSelected), ApplicationStatus.Error);

                return;
            }
            // The handler does nothing unless the closed dialog returns a
            // ChangeShipmentContractViewModel that was not cancelled.
            var results = new ViewResultEventSinks { ViewClosed = (sender, args) => {
                 if (args.ViewResult.Model is ChangeShipmentContractViewModel model && !model.IsCancel) {
                    HandleChangeShipmentContractModel(model);
                }
            }};
            Controller.Action("Shipping", "ChangeShipmentContract", new { currentContractId = ContractHeadData.Id, shipmentIdCollection = bolList.ToList() }, results);
        }

        /// <summary>
        /// With no currencies only a notice is shown. With one currency GetTaxes runs at once. With
        /// two or more, the user picks one from a message box that has one button per currency code
        /// plus Cancel.
        /// </summary>
        private void CreateInvoiceImplementation() {
            var currencies = AvailableCurrencies();
            if (!currencies.Any()) {
                MessageBoxHelper.Show("No available currencies at this time.");
            }
            else if (currencies.Count > 1) {
                var buttons = new List<IViewAction>();
                foreach (var currency in currencies) {
                    // Each button's lambda captures the Id of its own currency, so clicking a code
                    // passes that currency's Id to GetTaxes.
                    var currencyId = currency.Id;
                    buttons.Add(new MessageBoxViewAction(currency.Code, false, (a, o) => GetTaxes(currencyId)));
                }
                // Cancel closes the box without calling GetTaxes.
                buttons.Add(new MessageBoxViewAction("Cancel", false, (a, o) => {}));
                MessageBoxHelper.Show("Select Invoice Currency", "Invoice", MessageBoxButtons.OK, MessageBoxImages.Question, null, 15, buttons);
            }
            else {
                GetTaxes(currencies.First().Id);
            }
        }

        /// <summary>
        /// Opens a multi-select email list lookup for this contract; EditEmailListsClosed handles
        /// the result.
        /// </summary>
        private void EditEmailLists() {
            var results = new ViewResultEventSinks();
            results.ViewClosed += EditEmailListsClosed;
            Controller.Action("Email", "EmailListLookup", new { id = _contractId, type = EmailListXLinkType.Contract, isMultiSelect = true }, results);
        }

        private void EditEmailListsClosed(object sender, ViewResultEventArgs e) {
           // The cast runs only when a model was returned; a non-null model of another type would
           // throw InvalidCastException.
           EmailListLookupViewModel model = null;
            if (e.ViewResult.Model != null) {
                model = (EmailListLookupViewModel)e.ViewResult.Model;
            }

            if (model != null && !model.IsCancel) {
                // Saves the links from the contract to the chosen email lists. A failure is shown
                // in a message box, and a success gives no message.
                AsyncWorker.Execute(
                    () => AddEmailListsXLink(new AddEmailListsXLinkRequest {
                        RefId = _contractId,
                        Type = EmailListXLinkType.Contract,
                        EmailListIdList = model.SelectedEmailLists.Select(sel => sel.Id).ToList()
                    }),
                    (response) => {
                        if (!response.Success) {
                            MessageBoxHelper.Show(response.FailureInformation, Helper.GetTextOptionsText(TextBindingName.Error));
                        }
                    },
                    this,
                    ModelStatus.Saving
                );

                // Saves the chosen reports as links on the contract in the same way; both saves
                // use ModelStatus.Saving.
                AsyncWorker.Execute(
                    () => AddReportToEntityXLink(new AddReportToEntityXLinkRequest {
                        RefId = _contractId,
                        ReportIdList = model.SelectedReportItemsList.Select(sel => sel.ReportId).ToList()
                    }),
                    response => {
                        if (!response.Success) {
                            MessageBoxHelper.Show(response.FailureInformation, Helper.GetTextOptionsText(TextBindingName.Error));
                        }
                    },
                    this,
                    ModelStatus.Saving
                );

                // The auto-send question is asked only when the contract has no previous emails
                // and at least one list was chosen. Choosing no lists turns auto-send off. If
                // previous emails exist and lists were chosen, the auto-send setting is left as it
                // is.
                if (!HasPreviousEmails(_contractId) && model.SelectedEmailLists.Any()) {
                    MessageBoxHelper.Show("Auto send email when closing shipments?", "Email", MessageBoxButtons.YesNo, MessageBoxImages.Question, m => SetAutoSendEmailResponse(m.ModelMessageBox.Result == MessageBoxResults.Yes));
                }
                else if (!model.SelectedEmailLists.Any()) {
                    SetAutoSendEmailResponse(false);
                }
            }
        }

        /// <summary>
        /// Reloads the contract only when an invoice edit was accepted.
        /// </summary>
        private void EditInvoiceResults(object sender, ViewResultEventArgs args) {
            if (args.ViewResult.Model is EditInvoiceViewModel model && !model.IsCancel) {
                RefreshContract();
            }
        }

        /// <summary>
        /// With no contract head or no shipments, both full and partial editing are turned on for
        /// the selected material and for the view model.
        /// </summary>
        private void EditMaterial() {
            if (ContractHeadData == null || !ContractHeadData.ShipmentsDataList.Any()) {
                SelectedMaterial.MaterialEditOn = true;
                MaterialEditOn = true;
                SelectedMaterial.IsMaterialPartialEditOn = true;
                IsMaterialPartialEditOn = true;
            }
            else {
                // True when any shipment has no items at all, or has an item whose ContractItemId
                // is the selected material. For example, a single shipment with an empty item list
                // makes this true whatever the material is.
                var anyShipmentClosed = ContractHeadData.ShipmentsDataList.Any(s => s.ShipmentItems.Any() ? s.ShipmentItems.Any(i => i.ContractItemId == SelectedMaterial.Id) : true);
            
                // Full editing is blocked when the check above is true, while partial editing
                // stays on in every case.
                SelectedMaterial.MaterialEditOn = !anyShipmentClosed;
                MaterialEditOn = !anyShipmentClosed;
                SelectedMaterial.IsMaterialPartialEditOn = true;
                IsMaterialPartialEditOn = true;

                if (anyShipmentClosed) {
                    // Shows the notice with a Ready status, not an error, because editing still
                    // goes on in partial mode.
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.LabelContractMaterialMayNotBeEdited), ApplicationStatus.Ready);
                }
            }
        }

        private void EditPackList()
        {
            // Builds one entry for each contract item at the current yard (YardOptions.YardId) to
            // pass to the pack list dialog.
            var salePackList = new List<PackListContractItemInfo>();
            // For each item, GrossFromPack and TareFromPack add up the pack lines that reference
            // it, each converted from its own pack unit to the contract's unit. PackListUnits
            // counts those lines. For example, two lines of 1000 and 500 already in the contract's
            // unit give a GrossFromPack of 1500 and PackListUnits of 2. Enum.Parse throws if a
            // unit string is not a ConversionWeight name.
            ContractHeadData.ContractItems.Where(itm => itm.YardId == YardOptions.YardId).ToList().ForEach(item => {
                salePackList.Add(new PackListContractItemInfo {
                    ContractItemId = item.Id,
                    UnitOfMeasureId = item.UnitOfMeasureId,
                    UnitOfMeasure = item.UnitOfMeasure,
                    OrderWeight = item.OrderWeightDefault,
                    ShippedWeight = item.ShipWeightDefault,
                    Balance = item.BalanceWeightDefault,
                    InventoryId = item.InventoryId,
                    InventoryCode = item.MaterialDisplay,
                    Description = item.Description,
                    Sequence = item.Sequence,
                    GrossFromPack = ContractHeadData.PackListDataList.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).Sum(pl => UnitConverter.ConvertToUnit(pl.PackInfo.GrossWeight, (ConversionWeight) Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure), (ConversionWeight) Enum.Parse(typeof(ConversionWeight), ContractHeadData.UnitOfMeasure), false)),
                    TareFromPack = ContractHeadData.PackListDataList.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).Sum(pl => UnitConverter.ConvertToUnit(pl.PackInfo.TareWeight, (ConversionWeight) Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure), (ConversionWeight) Enum.Parse(typeof(ConversionWeight), ContractHeadData.UnitOfMeasure), false)),
                    PackListUnits = ContractHeadData.PackListDataList.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).Count()
                });
            });

            // Reloads when the dialog was accepted, or when it set ForceReload even though it was
            // cancelled.
            var results = new ViewResultEventSinks { ViewClosed = (sender, args) => {
                if (args.ViewResult.Model is EditPackListViewModel model) {
                    if (!model.IsCancel || model.ForceReload) {
                        RefreshContract();
                    }
                }
            }};

            // SelectedPackList.Id chooses which pack list opens, and AllowAdditionalItems passes
            // on whether the contract allows extra materials.
            Controller.Action("Shipping", "EditPackListModal", new { id = SelectedPackList.Id, contractInfo = new PackListContractInfo {
                ContractId = ContractHeadData.Id,
                UnitOfMeasure = ContractHeadData.UnitOfMeasure,
                UnitOfMeasureId = ContractHeadData.UnitOfMeasureId,
                ContractItems = salePackList,
                AllowAdditionalItems = ContractHeadData.AllowAddMaterials,
                YardId = ContractHeadData.YardId
            } }, results);
        }

        /// <summary>
        /// Applies the same reload rule as the inline handler in EditPackList: reload on accept or
        /// on ForceReload.
        /// </summary>
        private void EditPackResults(object sender, ViewResultEventArgs args) {
            if (args.ViewResult.Model is EditPackListViewModel model) {
                if (!model.IsCancel || model.ForceReload) {
                    RefreshContract();
                }
            }
        }

        private void EditShipment() {
            // Reloads the contract only when the shipment edit was accepted.
            var results = new ViewResultEventSinks { ViewClosed = (sender, args) => {
                if (args.ViewResult.Model is EditShipmentViewModel model && !model.IsCancel) {
                    RefreshContract();
                }
            }};
            // This call goes through FenlaRaController and passes this view model, unlike the
            // other dialogs here, which use Controller.
            FenlaRaController.Action("Shipping", "EditShipmentModal", new { id = SelectedShipment.Id, contractId = ContractHeadData.Id }, results, this);
        }

        /// <summary>
        /// Applies the same accept-only reload rule as the handler in EditShipment.
        /// </summary>
        private void EditShipmentResults(object sender, ViewResultEventArgs args) {
            if (args.ViewResult.Model is EditShipmentViewModel model && !model.IsCancel) {
                RefreshContract();
            }
        }

        private void EmailInvoiceRequest(Guid invoiceId)
        {
	        // Asks about emailing only when the contract has a report link whose ReportId matches
	        // ComputerSettings.SalesInvoiceReportId. Otherwise nothing happens.
	        if (_contractId != null) {
                var xLinkList = Helper.GetReportToEntityXLinkInformationList(_contractId);
                var reportXLink = xLinkList.FirstOrDefault(r => r.ReportId == ComputerSettings.SalesInvoiceReportId);
                if (reportXLink != null) {
                    MessageBoxHelper.Show("Email Invoice to assigned recipients?", "Email", MessageBoxButtons.YesNo, MessageBoxImages.Question, m => EmailInvoiceResult(m, reportXLink, invoiceId));
                }
            }
        }

        /// <summary>Emails the invoice result.</summary>
        /// <param name="m">The ViewResult message box result</param>
        /// <param name="reportXLink">The information about the report used for the email</param>
        /// <param name="invoiceId">The id of the invoice.</param>
        private void EmailInvoiceResult(MessageBoxResult m, ReportToEntityXLinkInformation reportXLink, Guid invoiceId) {
            // Any answer other than Yes ends here without saving or sending anything.
            if (m.ModelMessageBox.Result == MessageBoxResults.Yes) {
                var attachments = new List<string>();
                // The pattern gives month, day, year, 12-hour hour, minutes, seconds and four
                // fractional-second digits, so invoices saved at different moments get different
                // file names.
                var timeStamp = DateTime.Now.ToString("MMddyyyyhhmmssffff");
                var report = Helper.GetReportQuickInformation(reportXLink.ReportId);
                // If the report cannot be found, no PDF is made and no email is sent.
                if (report != null) {
                    var invoiceFileName = $"Invoice_{timeStamp}.pdf";
                    // SAVEPDF and FILENAME make the report write a PDF under invoiceFileName, and
                    // InvoiceHeadId filters the report to this invoice.
                    var filters = new List<ReportParameterViewModel> {
                        new ReportParameterViewModel {ParameterName = "InvoiceHeadId", GuidValue = invoiceId, IsFilter = true, ParameterType = ReportParameterControlTypes.AdHocControl},
                        new ReportParameterViewModel {ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.TextBox},
                        new ReportParameterViewModel {ParameterName = "SAVEPDF", BoolValue = true, ParameterType = ReportParameterControlTypes.CheckBox},
                        new ReportParameterViewModel {ParameterName = "FILENAME", TextValue = invoiceFileName, ParameterType = ReportParameterControlTypes.TextBox}
                    };

                    // The report must be saved before the file is copied to the server temp area.
                    // That copy is found by the same name, which is then attached by name in the
                    // email sent with the contract as its reference.
                    Helper.SaveReport(report, filters);
                    Helper.SaveFileToServerTemp(invoiceFileName);
                    attachments.Add(invoiceFileName);

                    var response = EmailHelper.SendEmailFromServer(new EmailSendInformation {AttachmentFileNameList = attachments, HasAttachments = true, HasReferenceId = true, ReferenceId = _contractId, Subject = "Invoice Document", Body = "Please see the attached document."});
                }
            }
        }

        /// <summary>Gets the bill to address.</summary>
        private void GetBillToAddress() {
            // Without a bill-to customer there is nothing to look up addresses for, so no dialog
            // opens.
            if (ContractHeadData.BillToId == Guid.Empty) {
                return;
            }
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetBillToAddressResults;
            Controller.Action("Customer", "CustomerAddressLookup", new { customerId = ContractHeadData.BillToId, company = ContractHeadData.BillToCompany }, results);
        }

        /// <summary>Bills to customer address results.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void GetBillToAddressResults(object sender, ViewResultEventArgs args) {
            // Copies the address only when one was selected and the lookup was not cancelled.
            if (args.ViewResult.Model is CustomerAddressLookupViewModel model && model.SelectedAddress != null && !model.IsCancel) {
                // An empty company on the selected address keeps the current bill-to company
                // instead of clearing it.
                if (model.SelectedAddress.Company != string.Empty) {
                    ContractHeadData.BillToCompany = model.SelectedAddress.Company;
                }
                ContractHeadData.BillToAddressId = model.SelectedAddress.Id;
                ContractHeadData.BillToAddress1 = model.SelectedAddress.Address1;
                ContractHeadData.BillToAddress2 = model.SelectedAddress.Address2;
                ContractHeadData.BillToCity = model.SelectedAddress.City;
                ContractHeadData.BillToState = model.SelectedAddress.State;
                ContractHeadData.BillToZip = model.SelectedAddress.Zip;
                ContractHeadData.BillToCountry = model.SelectedAddress.Country;
                // Raises one notification for the whole ContractHeadData so bindings pick up all
                // the changed bill-to fields.
                NotifyChanged("ContractHeadData");
            }
        }

        /// <summary>Gets the bill to customer.</summary>
        private void GetBillToCustomer() {
            // Opens the active-only customer lookup with ContactLookupType.CompanyOnly;
            // GetBillToCustomerResults handles the dialog when it closes.
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetBillToCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new bg<ContactLookupType>(ContactLookupType.CompanyOnly), results);
        }
	}
}
