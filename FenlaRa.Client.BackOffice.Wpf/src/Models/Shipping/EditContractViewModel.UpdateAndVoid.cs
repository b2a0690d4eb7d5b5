/*
 * Builds the contract save request from the bound ContractHeadData and sends it, checks freight
 * rates, opens shipment pictures, and voids the contract or the selected invoice. UpdateContract
 * flattens the head, items, notes, freight rates, shipments and pack lists into a
 * SaveContractRequest on a background worker. On success it marks the data saved and reloads the
 * contract. VoidContract and VoidInvoice build a VoidReferenceDataModel and hand it, with a
 * follow-up action and the target data, to VoidRequestHelperViewModel. The contract path's
 * follow-up is UpdateContract itself, and the invoice path's follow-up is
 * VoidInvoiceImplementation, which saves the invoice.
 */
using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;
using Mapper = CODE.Framework.Core.Utilities.Mapper;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Bindable Model to Save Contract View Model
    /// </summary>
    public partial class EditContractViewModel : IdentifiableViewModel
    {
        #region Private Methods

        private void UpdateContract()
        {
            // The first lambda builds and sends the request off the UI thread, and its return
            // value is passed to the second lambda as response. Passing bindableStatus: this ties
            // the worker's busy state to this view model.
            AsyncWorker.Execute(
                                () =>
                                {
                                    // The session is processed with the ids in
                                    // CurrentSession.ItemIds, so any ids added there beforehand go
                                    // out with the request.
                                    var request = new SaveContractRequest()
                                                      {
                                                          CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
                                                      };
                                    // Each item's OrderWeight is converted from the item's own
                                    // UnitOfMeasure to the contract's UnitOfMeasure, then summed.
                                    // Both unit strings must be ConversionWeight member names, or
                                    // Enum.Parse throws. With no items, the total is 0. The total
                                    // is set before the head is mapped so the request carries it.
                                    ContractHeadData.TotalOrderWeight = ContractHeadData.ContractItems.Select(item => new
                                        {
                                            item,
                                            fromWeight = (ConversionWeight)Enum.Parse(
                                                                        typeof(ConversionWeight), item.UnitOfMeasure)
                                        }).Select(a => new
                                        {
                                            a,
                                            toWeight = (ConversionWeight)Enum.Parse(
                                                            typeof(ConversionWeight), ContractHeadData.UnitOfMeasure)
                                        })
                                        .Select(a => UnitConverter.ConvertToUnit(a.a.item.OrderWeight, a.a.fromWeight, a.toWeight)).Sum();

                                    // This copies the head's fields onto request.Contract. The
                                    // child collections are then rebuilt element by element, each
                                    // into a freshly created service type.
                                    Mapper.Map(ContractHeadData, request.Contract);
                                    foreach (var contractItem in ContractHeadData.ContractItems)
                                    {
                                        var dataContractItemInformation = new ContractItemInformation();
                                        Mapper.Map(contractItem, dataContractItemInformation);
                                        request.Contract.ContractItems.Add(dataContractItemInformation);
                                    }
                                    foreach (var contractNote in ContractHeadData.ContractNotes)
                                    {
                                        var dataContractItemInformation = new ContractNotesInformation();
                                        Mapper.Map(contractNote, dataContractItemInformation);
                                        request.Contract.ContractNotes.Add(dataContractItemInformation);
                                    }

                                    foreach (var freight in ContractHeadData.FreightRateList)
                                    {
                                        var freightInformation = new FreightRateExpandedInformation();
                                        Mapper.Map(freight, freightInformation);
                                        request.Contract.FreightRates.Add(freightInformation);
                                    }

                                    // Shipments and pack lists are added to the request itself,
                                    // not to request.Contract. Each head is mapped first, and then
                                    // its items are mapped one by one into the head's own list.
                                    foreach (var shipment in ContractHeadData.ShipmentsDataList)
                                    {
                                        var shipmentItemInformation = new ShipmentHeadInformation();
                                        Mapper.Map(shipment, shipmentItemInformation);
                                        foreach (var shipmentItem in shipment.ShipmentItems)
                                        {
                                            var shipmentInfo = new ShipmentItemInformation();
                                            Mapper.Map(shipmentItem, shipmentInfo);
                                            shipmentItemInformation.ShipmentItems.Add(shipmentInfo);
                                        }
                                        request.Shipments.Add(shipmentItemInformation);
                                    }

                                    foreach (var packList in ContractHeadData.PackListDataList)
                                    {
                                        var packListItemInformation = new PackListHeadInformation();
                                        Mapper.Map(packList, packListItemInformation);

                                        foreach (var packListItem in packList.Items)
                                        {
                                            var packInformation = new PackListItemInformation();
                                            Mapper.Map(packListItem, packInformation);
                                            // The nested PackInfo gets its own Map call into
                                            // packInformation.PackInfo, in addition to the
                                            // item-level Map above it.
                                            Mapper.Map(packListItem.PackInfo, packInformation.PackInfo);
                                            packListItemInformation.Items.Add(packInformation);
                                        }
                                        request.PackLists.Add(packListItemInformation);
                                    }

                                    // A void reason is sent only when one is set and the mapped
                                    // status is Void. The status is cast to the service's ContractStatus
                                    // enum for the comparison.
                                    if (ContractHeadData.VoidReason != null && (ContractStatus)request.Contract.ContractStatus == ContractStatus.Void)
                                    {
                                        // ConvertToType turns the client VoidReasonDataModel into
                                        // the service's VoidReasonInformation.
                                        request.Contract.VoidReason = ContractHeadData.VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();

                                    }

                                    return SaveContract(request);
                                },
                                response =>
                                {
                                    
                                     // On success the data is flagged saved, and its Id is stored
                                     // in _contractId before RefreshContract reloads it. A
                                     // confirmation text is then shown.
                                     if(response.Success)
                                     {
                                         ContractHeadData.IsSaved = true;
                                         _contractId = ContractHeadData.Id;

                                         RefreshContract();
                                         StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.CONTRACT_SAVE_SUCCESSFUL));
                                     }
                                     else
                                     {
                                         // A failure is shown as an error box unless the response
                                         // asks for the message to be suppressed.
                                         if (response.SuppressMessage == false)
                                         {
                                             MessageBoxHelper.ShowError(response.FailureInformation);
                                         }
                                     }
                                     
                                }, bindableStatus: this);
        }


        #endregion
        #region Private Methods

        /// <summary>
        /// Runs Validate on each freight rate in order and returns the first non-empty message. If
        /// none fails, it returns the last rate's result, which is empty or null. An empty list
        /// returns string.Empty.
        /// </summary>
        private string ValidateViewModels()
        {
            var message = string.Empty;
            foreach (var item in ContractHeadData.FreightRateList)
            {
               message = item.Validate();
                if (!string.IsNullOrEmpty(message))
                {
                    return message;
                }
            }
            return message;
        }

        /// <summary>
        /// View Shipment Pictures
        /// </summary>
        private void ViewAllShipmentPictures()
        {
            // Collects the Id of every shipment on the contract into one list. With no shipments,
            // an empty list is passed.
            Jpegger.ViewPicturesByShipmentId(this.ContractHeadData.ShipmentsDataList.Select(item => item.Id).ToList());
        }

        /// <summary>
        /// View Shipment Pictures
        /// </summary>
        private void ViewShipmentPicture()
        {
            {
                // With no shipment selected, nothing is opened. Otherwise the picture is looked up
                // by shipment number together with its YardId.
                if (SelectedShipment == null)
                    return;
                Jpegger.ViewPictureByShipmentNumber(SelectedShipment.ShipmentNumber, SelectedShipment.YardId);
            }
        }

        /// <summary>
        /// Void Contract
        /// </summary>
        private void VoidContract()
        {
            // Describes the contract to void, with its number as text, the ContractHead void type
            // and the Void_Contract role.
            var voidReferenceModel = new VoidReferenceDataModel
            {
                Id = ContractHeadData.Id,
                ReferenceNumber = ContractHeadData.ContractNumber.ToString(),
                ReferenceType = VoidType.ContractHead,
                RoleIdentifier = RoleType.Void_Contract
            };

            // UpdateContract is given as the action to run, so a contract void goes through the
            // normal save path with ContractHeadData as the target.
            VoidRequestHelperViewModel.VoidRequest(voidReferenceModel, UpdateContract, ContractHeadData);
        }

        /// <summary>
        /// Void Invoice
        /// </summary>
        private void VoidInvoice()
        {
            // Same shape as the contract void, but for SelectedInvoice, with the InvoiceHead type
            // and the Void_Invoice role.
            var voidReferenceModel = new VoidReferenceDataModel
            {
                Id = SelectedInvoice.Id,
                ReferenceNumber = SelectedInvoice.InvoiceNumber.ToString(),
                ReferenceType = VoidType.InvoiceHead,
                RoleIdentifier = RoleType.Void_Invoice
            };
            // VoidInvoiceImplementation is passed as the follow-up action, together with the
            // selected invoice.
            VoidRequestHelperViewModel.VoidRequest(voidReferenceModel, VoidInvoiceImplementation, SelectedInvoice);
        }


        /// <summary>
        /// Void Invoice
        /// </summary>
        private void VoidInvoiceImplementation()
        {
            // The Void status is set before mapping so that request.Invoice carries it.
            SelectedInvoice.InvoiceStatus = (int)InvoiceStatus.Void;
            // The invoice Id is added to the session's item ids before ProcessSession runs, so the
            // processed session includes it.
            CurrentSession.ItemIds.Add(SelectedInvoice.Id);
            var request = new SaveInvoiceRequest()
                {
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
                };
            // Unlike UpdateContract, this request is built on the calling thread, and only
            // SaveInvoice runs on the worker.
            Mapper.Map(SelectedInvoice, request.Invoice);
            if (SelectedInvoice.VoidReason != null)
            {
                // The void reason is attached only when the invoice has one.
                request.Invoice.VoidReason = SelectedInvoice.VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
            }
            AsyncWorker.Execute(() => SaveInvoice(request),
                             response =>
                             {
                                 // On success the whole contract is reloaded so the invoice list
                                 // shows the new status. No status message is shown, unlike after
                                 // a contract save.
                                 if (response.Success)
                                 {
                                     RefreshContract();
                                 }
                                 else
                                 {
                                     // A failure shows the error unless the response asks for the
                                     // message to be suppressed.
                                     if (response.SuppressMessage == false)
                                     {
                                         MessageBoxHelper.ShowError(response.FailureInformation);
                                     }
                                 }

                             }, bindableStatus: this);
        }
        #endregion
    }
}
