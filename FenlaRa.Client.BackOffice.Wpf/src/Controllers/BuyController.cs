/*
 * Maps each buy-related action to a new view model and returns it as a view result, so a caller
 * names an action and gets back that screen with its data already built. A fresh view model is
 * created on every call, and the controller keeps no state between calls. Several actions reuse
 * one view under an explicit name, such as TicketList, Buy or VehicleIdentificationNumberEditView,
 * and differ only in constructor arguments or initializer flags. Overload pairs give a short form
 * that fixes a default and a fuller form that lets the caller choose it.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using FenlaRa.Client.BackOffice.Wpf.Models;
    using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
    using FenlaRa.Service.Contracts.BackOffice;

    public class BuyController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult Buy()
        {
            // Calls the parameterless view model constructor; BuyModal shows the same Buy view but
            // for an existing ticket.
            return View(new BuyViewModel());
        }
        
        public CODE.Framework.Wpf.Mvvm.ActionResult BuyModal(Guid ticketId)
        {
            // Reuses the Buy view in modal form for the given ticket, always passing true as the
            // second constructor argument on this path.
            return ViewModal("Buy", new BuyViewModel(ticketId, true));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult TicketList(TicketHeaderStatus ticketStatus)
        {
            return ViewModal(new TicketListViewModel(ticketStatus));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult TicketListCustomerHeld(Guid customerId, TicketHeaderStatus ticketStatus)
        {
            // Same TicketList view as TicketList, but the view model is narrowed by customerId as
            // well as by status.
            return ViewModal("TicketList", new TicketListViewModel(customerId, ticketStatus));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult UnvoidTicket()
        {
            // Fixes the status to Void and uses View rather than ViewModal, so the same TicketList
            // view appears non-modally here.
            return View("TicketList", new TicketListViewModel(TicketHeaderStatus.Void));
        }
        
        public CODE.Framework.Wpf.Mvvm.ActionResult CustomerTicket()
        {
            return View(new CustomerTicketViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult EditPaid(Guid id)
        {
            return ViewModal(new EditPaidViewModel(id));
        }

        /// <summary>
        /// The two EditPaid overloads differ only in isFromUserMenu, which the one-argument form
        /// does not pass at all.
        /// </summary>
        public CODE.Framework.Wpf.Mvvm.ActionResult EditPaid(Guid id, bool isFromUserMenu)
        {
            return ViewModal(new EditPaidViewModel(id, isFromUserMenu));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult EditPaidBackOffice()
        {
            // Lists Closed tickets at base view level with ByPassOpenTicket set.
            // SelectTicketReprint sets ReprintOnly instead, so one TicketList view model serves
            // both screens through its flags.
            return View("TicketList", new TicketListViewModel(TicketHeaderStatus.Closed) { ByPassOpenTicket = true }, CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult SelectTicketReprint()
        {
            return View("TicketList", new TicketListViewModel(TicketHeaderStatus.Closed) { ReprintOnly = true }, CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult EditDetails(EditDetailsDataViewModel editDetails)
        {
            return ViewModal(new EditDetailsViewModel(editDetails));
        }
        
        public CODE.Framework.Wpf.Mvvm.ActionResult TicketInfo(TicketDataViewModel ticket)
        {
            return ViewModal(new TicketInfoViewModel(ticket));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult CommodityPicker()
        {
            return ViewModal(new CommodityPickerViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult DeliveryVehicle(DeliveryVehicleDataViewModel transportationInfo)
        {
            return ViewModal(new DeliveryVehicleViewModel(transportationInfo));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult AddNewVehicle()
        {
            return ViewModal(new AddNewVehicleViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult CustomerVehicleList(List<QuickCustomerVehicleDataViewModel> vehicleList)
        {
            return ViewModal(new CustomerVehicleListViewModel(vehicleList));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult PriceLookUp()
        {
            // PriceLookUpController.LookUp makes this same call, so a change to one should be
            // matched in the other.
            return ViewModal(new PriceLookUpViewModel(), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult MenuList()
        {
            return ViewModal(new MenuListViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult EditVehicle(DeliveryVehicleDataViewModel transportationInfo)
        {
            return ViewModal(new EditVehicleViewModel(transportationInfo));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ReprintTicketSetup(Guid id)
        {
            return ViewModal(new ReprintTicketSetupViewModel(id));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ReprintReceiptSetup(Guid id)
        {
            return ViewModal(new ReprintTicketReceiptSetupViewModel(id));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult Camera()
        {
            // The view name passed is JpeggerTest, not Camera, so a renamed view must match this
            // string.
            return View("JpeggerTest", new JpeggerInterfaceViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult TotalsByScale(Guid id)
        {
            return ViewModal(new TotalsByScaleViewModel(id));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult VinEdit(Guid ticketItemsId, ObservableCollection<VehicleIdentificationNumberDataViewModel> vinList)
        {
            return ViewModal("VehicleIdentificationNumberEditView", new VehicleIdentificationNumberEditViewModel(ticketItemsId, vinList));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult VinEditPaid(Guid ticketItemsId)
        {
            // Same view and view model as VinEdit, but passes null in place of the VIN list.
            return ViewModal("VehicleIdentificationNumberEditView", new VehicleIdentificationNumberEditViewModel(ticketItemsId, null));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult MobileImaging(JpeggerCameraCaptureInformation capturedata)
        {
            return ViewModal(new MobileImagingViewModel(capturedata));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ManualCameraCapture(JpeggerCameraCaptureInformation capturedata)
        {
            // The short overload always passes true for isLiveFeed; use the two-argument form to
            // pass false.
            return ViewModal(new ManualCameraCaptureViewModel(capturedata, true));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ManualCameraCapture(JpeggerCameraCaptureInformation capturedata, bool isLiveFeed)
        {
            return ViewModal(new ManualCameraCaptureViewModel(capturedata, isLiveFeed));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult TicketsByDeliveryVehicle()
        {
            return View(new TicketsByDeliveryVehicleViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult BatchCheckRun()
        {
            return View(new BatchCheckRunViewModel());
        }

        
        public CODE.Framework.Wpf.Mvvm.ActionResult CheckingAccountList(List<Guid> yardIds)
        {
            // Without currencyId the view model is built from the yard ids alone; the overload
            // below also passes a currency.
            return ViewModal(new CheckingAccountListViewModel(yardIds));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult CheckingAccountList(List<Guid> yardIds, Guid currencyId)
        {
            return ViewModal(new CheckingAccountListViewModel(yardIds, currencyId));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult RetroPricing()
        {
            return View(new RetroPricingViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult CreateFreightItem(List<LineItemDataViewModel> lineItems, bool freightExist, Guid carrierId, Guid freightRateId, CommodityListDataViewModel freightDeductionCommodity)
        {
            // All five arguments go to CreateFreightItemViewModel unchanged and in the same order.
            return ViewModal(new CreateFreightItemViewModel(lineItems, freightExist, carrierId, freightRateId, freightDeductionCommodity));
        }
    }
}
