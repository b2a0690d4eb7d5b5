/*
 * Validates a shipment before it is saved or closed and carries out the follow-up work that comes
 * after saving. PreSave runs the checks in a fixed order and stops at the first one that fails; a
 * passing Open shipment goes on to CheckTareWeight, and any other status goes to
 * CheckInventoryItemOnShipment. The static wrappers send requests through ServiceHelper and return
 * a populated substitute when no response of the expected type comes back. Scale results are
 * copied into the gross or tare fields, and the dependent display properties and balance weights
 * are then refreshed. Container status and inventory adjustments run on AsyncWorker, and failures
 * are shown in message boxes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.UnitsOfMeasure;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        /// The container status update is only queued on AsyncWorker, so DocumentPrint(false) runs
        /// without waiting for it to finish.
        /// </summary>
        private void PostUpdateOnCloseShipmentProcess()
        {
            UpdateContainerStatus();

            DocumentPrint(false);
        }

        /// <summary>
        /// Each failed check shows one message and returns, so the user sees one problem per
        /// attempt. Ship-to and bill-to are checked for every status, but the weight checks apply
        /// only to Open shipments. All other statuses skip straight to
        /// CheckInventoryItemOnShipment.
        /// </summary>
        private void PreSave()
        {
            if (ShipToId == Guid.Empty)
            {
                // The configured text may contain "<br>" markers, which are turned into line
                // breaks for the message box.
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorNoVendor).Replace("<br>", Environment.NewLine));
                return;
            }

            if (BillToId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorNoCompany).Replace("<br>", Environment.NewLine));
                return;
            }

            if (ShipmentStatus == ShipmentStatus.Open)
            {
                if (ShipmentType == ContractShipmentType.Truckload)
                {
                    // A truckload needs a pack list header before the tolerance check can run.
                    if (PackListHeadId == null)
                    {
                        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorNoPack));
                        return;
                    }

                    //  Check item must meet tolerances before closing
                    var response = Helper.CheckTolerances(new InventoryToleranceDataModel { ShipmentItems = ShipmentItems, ShipmentNetWeight = NetWeight, UnitOfMeasure = UnitOfMeasure });
                    // A failed tolerance call ends here without a message from this method.
                    if (!response.Success) return;
                    if (response.MeetsTolerance == false)
                    {
                        // The "<value>" placeholder becomes the offset followed by the unit; for
                        // example, an offset of 120 with unit LB reads "120 LB".
                        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorTolerance).Replace("<br>", Environment.NewLine).Replace("<value>", response.ShipmentOffBy + " " + UnitOfMeasure));
                        return;
                    }

                    if (GrossWeight == 0)
                    {
                        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorNoWeight));
                        return;
                    }

                    // The truckload path never reaches the item-count, net-weight or
                    // contract-balance checks below.
                    CheckTareWeight();
                    return;
                }

                if (ShipmentItems.Any() == false)
                {
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorNoItem));
                    return;
                }

                if (NetWeight < 0)
                {
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.CloseYard_Invalid));
                    return;
                }

                // A negative balance means this shipment goes over the contract weight, so the
                // user is asked whether to continue. The method returns at once and the rest of
                // the work moves into the callback. A Yes repeats the gross-weight check before
                // CheckTareWeight, and a No ends with nothing saved.
                if (BalanceWeight < 0)
                {
                    MessageBoxHelper.ShowWarning("This shipment will exceed the contract weight.  Would you like to continue?", "Contract Weight Exceeded", MessageBoxButtons.YesNo, a =>
                    {
                        if (a.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            if (GrossWeight == 0)
                            {
                                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorNoWeight));
                                return;
                            }

                            CheckTareWeight();
                        }
                    });
                    return;
                }

                if (GrossWeight == 0)
                {
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.VpShipload_ErrorNoWeight));
                    return;
                }

                CheckTareWeight();
                return;
            }

            // Statuses other than Open are not weight-checked here.
            CheckInventoryItemOnShipment();
        }

        private static SaveInventoryAdjustmentFromShippingItemResponse SaveInventoryAdjustmentFromShippingItem(SaveInventoryAdjustmentFromShippingItemRequest request)
        {
            // "as" gives null if the call returns something else, and PopulateNullResponse then
            // supplies an object. Callers can therefore read Success without checking for null.
            var response = new ServiceHelper().Call(service => service.SaveInventoryAdjustmentFromShippingItem(request)) as SaveInventoryAdjustmentFromShippingItemResponse ?? ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentFromShippingItemResponse>();
            return response;
        }

        /// <summary>
        /// Saves the shipment.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>SaveShipmentResponse.</returns>
        private static SaveShipmentResponse SaveShipment(SaveShipmentRequest request)
        {
            var response = new ServiceHelper().Call(service => service.SaveShipment(request)) as SaveShipmentResponse ?? ServiceHelper.PopulateNullResponse<SaveShipmentResponse>();
            return response;
        }

        private void ScaleCallback(IViewModelExtended viewModel)
        {
            // Callbacks from any view model other than a scale are ignored.
            if (!(viewModel is ScaleViewModel updatedScale)) return;

            SetScaleInput(updatedScale);
        }

        private void SelectFreightRate()
        {
            if (!Rates.Any())
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.Error_NoFreightRates), "", MessageBoxButtons.Ok, MessageBoxImages.Information);
                return;
            }

            // With several rates, the user picks one in the SelectRate view, and
            // GetFreightRateResults handles the choice when that view closes. With exactly one
            // rate, it is mapped and used for the ticket directly.
            if (Rates.Count > 1)
            {
                var sinks = new ViewResultEventSinks();
                sinks.ViewClosed += GetFreightRateResults;
                
                Controller.Action("Shipping", "SelectRate", new { Rates }, sinks);

                return;
            }

            var freightRate = Rates.First();
            var model = new FreightRateDataModel();
            Mapper.Map(freightRate, model);
            var commodity = GetFreightRateCommodity(freightRate);
            FreightTicket(model, commodity);
        }

        private void SetBalanceWeights()
        {
            // When no order weights are loaded, the current OrderWeight and ShippedWeight are
            // kept.
            if (OrderWeights == null) return;
            var item = OrderWeights.FirstOrDefault(i => i.ContractItemId == ContractItemId);
            // If the current contract item has no entry, both weights are set to zero so the
            // values of a previously selected item do not remain.
            if (item != null)
            {
                OrderWeight = item.OrderWeight;
                ShippedWeight = item.ShippedWeight;
            }
            else
            {
                OrderWeight = 0;
                ShippedWeight = 0;
            }

            // The formatted display properties are raised by name so that bindings re-read them
            // after the raw weights change.
            NotifyChanged("OrderWeightDisplay");
            NotifyChanged("ShippedWeightDisplay");
            NotifyChanged("BalanceWeightDisplay");
        }

        private void SetMaterial()
        {
        }

        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            // Each scale style updates only its own side, so reading gross leaves the tare as it
            // was and the reverse. For less-than-truckload shipments, only the first item gets the
            // weights; for example, gross 30000 with tare 10000 gives that item a net of 20000.
            if (scaleViewModel.ScaleStyle == ScaleStyle.Gross_Weight)
            {
                UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                ScaleGrossWeight = scaleViewModel.ScaleWeight;
                GrossWeight = scaleViewModel.TotalWeight;
                
                if (ShipmentType == ContractShipmentType.LessThanTruckload && ShipmentItems.Any())
                {
                    ShipmentItems.First().TotalGrossWeight = GrossWeight;
                    ShipmentItems.First().TotalNetWeight = GrossWeight - TareWeight;
                }
            }

            if (scaleViewModel.ScaleStyle == ScaleStyle.Tare_Weight)
            {
                UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                ScaleTareWeight = scaleViewModel.ScaleWeight;
                TareWeight = scaleViewModel.TotalWeight;
                
                if (ShipmentType == ContractShipmentType.LessThanTruckload && ShipmentItems.Any())
                {
                    ShipmentItems.First().TotalTareWeight = TareWeight;
                    ShipmentItems.First().TotalNetWeight = GrossWeight - TareWeight;
                }
            }

            // Both refresh steps run whatever the scale style, including a style that matches
            // neither branch.
            UpdateScaleWeights();
            UpdateShipWeights();
        }

        private void ShipmentPrintingViewClosed(object sender, ViewResultEventArgs viewResultEventArgs)
        {
            // The edit view closes once the printing view it opened has closed.
            Controller.CloseViewForModel(this);
        }

        private void UnlockShipment()
        {
            LockServices.UnlockShipment(Id);
        }

        private void UpdateCarrierCustomer(CustomerListDataViewModel updatedCustomer)
        {
            // When the customer has no company name, the carrier name becomes the first and last
            // names joined by a single space.
            CarrierCompany = string.IsNullOrEmpty(updatedCustomer.Company) ? updatedCustomer.FirstName + " " + updatedCustomer.LastName : updatedCustomer.Company;
            CarrierAddress1 = updatedCustomer.Address1;
            CarrierAddress2 = updatedCustomer.Address2;
            CarrierCity = updatedCustomer.City;
            CarrierState = updatedCustomer.State;
            CarrierZip = updatedCustomer.Zip;
            CarrierCountry = updatedCustomer.Country;
            NotifyCarrier();
        }

        private static UpdateContainerStatusResponse UpdateContainerStatus(UpdateContainerStatusRequest request)
        {
            var response = new ServiceHelper().Call(service => service.UpdateContainerStatus(request)) as UpdateContainerStatusResponse ?? ServiceHelper.PopulateNullResponse<UpdateContainerStatusResponse>();
            return response;
        }

        private void UpdateContainerStatus()
        {
            // A shipment without a container has no container status to update.
            if (ContainerId == null) return;

            // Closed maps to Shipped and Open maps to Tolled; every other status leaves the
            // default of Placed.
            var status = FenlaRa.Service.Contracts.BackOffice.ContainerStatus.Placed;
            if (ShipmentStatus == ShipmentStatus.Closed) status = FenlaRa.Service.Contracts.BackOffice.ContainerStatus.Shipped;
            if (ShipmentStatus == ShipmentStatus.Open) status = FenlaRa.Service.Contracts.BackOffice.ContainerStatus.Tolled;

            AsyncWorker.Execute(() => UpdateContainerStatus(new UpdateContainerStatusRequest { ContainerId = (Guid)ContainerId, ContainerStatus = status }),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                });
        }

        private void UpdateInventory()
        {
            // A closed shipment with no ship date produces no inventory adjustment.
            if (ShipmentStatus == ShipmentStatus.Closed)
                if (DateShipped == null) return;

            // Shipments on hold never touch inventory.
            if (ShipmentStatus == ShipmentStatus.Held) return;
            bool voidExisting;
            // Existing adjustments are voided for a closed shipment that has a ship date and for a
            // void shipment; for other statuses, such as Open, VoidExisting is false.
            if (ShipmentStatus == ShipmentStatus.Closed && DateShipped != null)
            {
                voidExisting = true;
            }
            else
            {
                voidExisting = ShipmentStatus == ShipmentStatus.Void;
            }

            AsyncWorker.Execute(() => SaveInventoryAdjustmentFromShippingItem(new SaveInventoryAdjustmentFromShippingItemRequest
            {
                ShippingItemIds = ShipmentItems.Select(item => item.Id).ToList(),
                VoidExisting = voidExisting
            }),
            response =>
                {
                    // A message also appears when Success is true but failure text is present. "#"
                    // separators in that text become line breaks.
                    if (!response.Success || !string.IsNullOrEmpty(response.FailureInformation))
                    {
                        MessageBoxHelper.Show(response.FailureInformation.Replace("#", "\r\n"), "", MessageBoxButtons.Ok, MessageBoxImages.Information);
                    }
                });
        }

        private void UpdateJpeggerPictureData()
        {
            // An empty Jpegger address in the yard options turns the picture update off.
            if (YardOptions.JpeggerIpAddress == string.Empty) return;
            // The call runs synchronously on the calling thread, not through AsyncWorker.
            var response = Jpegger.JpeggerUpdateShipmentPictures(new JpeggerUpdateShipmentPicturesRequest
            {
                Location = YardOptions.JpeggerLocationCode,
                TicketNumber = ShipmentNumber.ToStringSafe(),
                ContainerNumber = ContainerNumber,
                ContractNumber = ContractNumber.ToString(CultureInfo.InvariantCulture),
                CustomerName = ShipToCompany,
                CustomerNumber = ShipToCustomerNumber,
                BookingNumber = BookingNumber,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerInternalIpPort
            });

            if (!response.Success)
            {
                MessageBoxHelper.Show("Error updating jpegger shipment data", "", MessageBoxButtons.Ok, MessageBoxImages.Information);
            }
        }

        private void UpdateScaleWeights()
        {
            NotifyChanged("NetWeight");
            NotifyChanged("ScaleGrossWeightDisplay");
            NotifyChanged("ScaleTareWeightDisplay");
            NotifyChanged("ScaleNetWeightDisplay");
            // Balance weights are recalculated after the notifications so their display properties
            // reflect the new scale values.
            SetBalanceWeights();
        }

        private void UpdateShipFromCustomer(CustomerListDataViewModel updatedCustomer)
        {
            // Uses the same naming rule as the carrier: the company name, or the first and last
            // names when there is no company.
            ShipFromCompany = string.IsNullOrEmpty(updatedCustomer.Company) ? updatedCustomer.FirstName + " " + updatedCustomer.LastName : updatedCustomer.Company;
            ShipFromAddress1 = updatedCustomer.Address1;
            ShipFromAddress2 = updatedCustomer.Address2;
            ShipFromCity = updatedCustomer.City;
            ShipFromState = updatedCustomer.State;
            ShipFromZip = updatedCustomer.Zip;
            ShipFromCountry = updatedCustomer.Country;
            NotifyShipFrom();
        }
    }
}
