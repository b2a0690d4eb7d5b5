/*
 * Saves an edited shipment through the back-office service and reacts to the outcome, and also
 * handles voiding, ship-to copying, weight refreshes, picture viewing and work-order lookup
 * results. UpdateShipment syncs the matching shipment item's weights from the header, maps the
 * view model into a SaveShipmentRequest and then branches on the resulting status. Voiding is a
 * chain: VoidShipment hands VoidShipmentImplementation to the void helper, and that method marks
 * the header and every item Void before calling PreSave. All these methods read and write the same
 * view-model state, mainly ShipmentStatus, ShipmentItems and the weight and ship-to properties.
 */
#region Using Statements

using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    [DataContract(IsReference = true)]
    public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        /// The first delegate builds and sends the request and returns its response, and the second
        /// delegate acts on that response; voidTicket is passed through as VoidExistingTicket, and
        /// skipfreight skips freight-ticket generation for closed shipments.
        /// </summary>
        private void UpdateShipment(bool voidTicket = false, bool skipfreight = false)
        {
            JpeggerFetch();
            AsyncWorker.Execute(() =>
            {
                var request = new SaveShipmentRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this) };
                // Only the item whose ContractItemId matches the header's gets its totals
                // replaced, and only for the Shipment type; other items keep their own weights.
                var shipmentItem = ShipmentItems.FirstOrDefault(sitem => sitem.ContractItemId == ContractItemId);
                if ((shipmentItem != null) && (ShipmentType == ContractShipmentType.Shipment))
                {
                    shipmentItem.TotalGrossWeight = GrossWeight;
                    shipmentItem.TotalTareWeight = TareWeight;
                    shipmentItem.TotalNetWeight = shipmentItem.TotalGrossWeight - shipmentItem.TotalTareWeight;
                    // Enum.Parse throws if either unit string is not a ConversionWeight name.
                    var selectedUnits = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure);
                    var shipmentItemUnits = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), shipmentItem.UnitOfMeasure);
                    // Header weights are converted into the item's units, and net is taken after
                    // conversion so it stays in item units, e.g. gross 1000 and tare 200 give net
                    // 800.
                    shipmentItem.TotalGrossWeight = UnitConverter.ConvertToUnit(GrossWeight, selectedUnits, shipmentItemUnits);
                    shipmentItem.TotalTareWeight = UnitConverter.ConvertToUnit(TareWeight, selectedUnits, shipmentItemUnits);
                    shipmentItem.TotalNetWeight = shipmentItem.TotalGrossWeight - shipmentItem.TotalTareWeight;
                }
                // Only the prefix is trimmed, so a prefix of " S " and number 1234 give "S1234".
                InternalShipmentNumber = YardOptions.CustomerNumberPrefix.Trim() + ShipmentNumber;
                // Mapping runs after the weight and number updates so they reach the request; the
                // recovery defaulting below acts on the mapped items, so a 0 is sent as 100.
                Mapper.Map(this, request.Shipment);
                // Handle RecoveryPercentages
                request.Shipment.ShipmentItems?.ForEach(s => { if (s.RecoveryPercentage == 0) s.RecoveryPercentage = 100; });
                request.VoidExistingTicket = voidTicket;
                // The reason is converted and attached only when one is set and the mapped status
                // is Void.
                if (VoidReason != null && request.Shipment.ShipmentStatus == (int)ShipmentStatus.Void)
                {
                    request.Shipment.VoidReason = VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
                }
                return SaveShipment(request);
            }, response =>
            {
                if (response.Success)
                {
                    UpdateJpeggerPictureData();
                    if (YardOptions.InventoryUpdate)
                        UpdateInventory();
                    // A closed shipment that still needs freight returns after the ticket is
                    // generated, so neither the post-close step nor the view close runs here.
                    if (!skipfreight && ShipmentStatus == ShipmentStatus.Closed)
                    {
                        GenerateFreightRateTicket();
                        return;
                    }
                    // Reached for Closed only when skipfreight is true; any status other than
                    // Closed or AwaitingFinalFreight closes the view.
                    if (ShipmentStatus == ShipmentStatus.Closed || ShipmentStatus == ShipmentStatus.AwaitingFinalFreight)
                    {
                        PostUpdateOnCloseShipmentProcess();
                    }
                    else
                    {
                        Controller.CloseViewForModel(this);
                    }
                }
                else
                {
                    // On failure the view stays open, and the error is shown only when the
                    // response does not ask for silence.
                    if (!response.SuppressMessage)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                    }
                }
            }, this, ModelStatus.Saving);
        }

        /// <summary>
        /// A null result, or one that is not this response type, is replaced by a populated null
        /// response, so callers never receive null.
        /// </summary>
        private static UpdateShipmentHeadFreightCostResponse UpdateShipmentHeadFreightCost(UpdateShipmentHeadFreightCostRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateShipmentHeadFreightCost(request)) as UpdateShipmentHeadFreightCostResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateShipmentHeadFreightCostResponse>();
            return response;
        }

        private void UpdateShipToCustomer(CustomerListDataViewModel updatedCustomer)
        {
            // Falls back to "First Last" when the company is null or empty, e.g. "Ann" and "Lee"
            // give "Ann Lee".
            ShipToCompany = string.IsNullOrEmpty(updatedCustomer.Company)
                ? (updatedCustomer.FirstName + " " + updatedCustomer.LastName)
                : updatedCustomer.Company;
            ShipToAddress1 = updatedCustomer.Address1;
            ShipToAddress2 = updatedCustomer.Address2;
            ShipToCity = updatedCustomer.City;
            ShipToState = updatedCustomer.State;
            ShipToZip = updatedCustomer.Zip;
            ShipToCountry = updatedCustomer.Country;
            // Raised once, after every ship-to field is assigned.
            NotifyShipTo();
        }

        private void UpdateShipWeights()
        {
            NotifyChanged("NetWeight");
            NotifyChanged("ShipmentGrossWeightDisplay");
            NotifyChanged("ShipmentTareWeightDisplay");
            NotifyChanged("ShipmentNetWeightDisplay");
            // Balances are recomputed after the display notifications are raised.
            SetBalanceWeights();
        }
        private void ViewPix()
        {
            try
            {
                // Any exception from the picture viewer is swallowed and turned into a
                // notification.
                Jpegger.ViewPictureByShipmentNumber(ShipmentNumber, YardId);
            }
            catch (Exception)
            {
                Controller.Notification("View Pix unavailable.");
            }
        }

        private void VoidShipment()
        {
            // The number is formatted with the invariant culture, so it carries no group
            // separators whatever the user's locale.
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
            {
                Id = Id,
                ReferenceNumber = ShipmentNumber.ToString(CultureInfo.InvariantCulture),
                ReferenceType = VoidType.ShipmentHead,
                RoleIdentifier = RoleType.OpenShipmentChangeAfterExportFile
            }, VoidShipmentImplementation, this);
        }

        private void VoidShipmentImplementation()
        {
            // Status is set before PreSave so the save sees the shipment as Void.
            ShipmentStatus = ShipmentStatus.Void;
            VoidedByUserId = FenlaRaPrincipal.CurrentUserId;
            ShipmentItems.ForEach(item => item.ShipmentItemStatus = (int)ShipmentItemStatus.Void);
            PreSave();
        }

        private void WorkOrderLookupClosed(object sender, ViewResultEventArgs args)
        {
            var selectedWorkOrder = args.ViewResult.Model as LookupWorkOrderForBuyViewModel;
            // A cancelled lookup or a result of another model type leaves the related work order
            // unchanged.
            if (selectedWorkOrder == null || selectedWorkOrder.IsCancel)
                return;
            RelatedWorkOrderId = selectedWorkOrder.SelectedWorkOrder?.Id;
            // With no selected work order the Id becomes null and the number becomes an empty
            // string, because null + "" is "".
            RelatedWorkOrderNumber = selectedWorkOrder.SelectedWorkOrder?.WorkOrderNumber + "" ?? string.Empty;
        }
    }
}
