/*
 * Builds the command set of the buy ticket screen. Menu actions are appended to the inherited
 * Actions collection, while ticket, scale and navigation commands are stored in their own command
 * properties. Which menu actions exist is decided once, from ComputerSettings, YardOptions and the
 * _isModal and _canCreateFreightTicket fields as they are when LoadActions runs. Whether an
 * existing action is enabled is decided each time its availability lambda is evaluated, often from
 * _onMenu and IsScaleBeingUsed. Each execute lambda is a single call into a method of this class
 * or into Controller, and a Closed handler saves and processes the session when the view closes.
 */
using System;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Class BuyViewModel.
    /// </summary>
    public partial class BuyViewModel : TouchActionViewModel,
                                           IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Initializes all the actions the view.
        /// Actions are the view's way of providing commands that can be performed. Actions determine whether
        /// they are enabled/available and also carry the logic that is called when they are invoked. In some
        /// cases, the same action (command) is exposed to the UI in multiple ways (for example, from both a
        /// tool bar button and a context menu on a list item).
        /// </summary>
        private void LoadActions()
        {
            // The availability lambda is evaluated whenever availability is queried, not once
            // here. The action therefore stays in the list but is disabled unless _onMenu is true
            // and the scale is idle. For example, _onMenu true with IsScaleBeingUsed true gives
            // false. The next menu actions repeat the same guard, so a change to either flag
            // affects them together.
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Change Customer", false, (a, o) => ChangeCustomer(), (a, o) => (_onMenu && !IsScaleBeingUsed),
                                                                      string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                      null, "CODE.Framework-Icon-ContactInfo"));

            // ShowVehicleInfoView gets three fixed flags on this path. The action shares the
            // menu/scale guard above.
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Delivery Vehicle", false, (a, o) =>  ShowVehicleInfoView(true, false, true), (a, o) => (_onMenu && !IsScaleBeingUsed),
                                                              string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                             null, "Icon-Car"));
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Customer Address", false, (a, o) => EditCustomerAddress(), (a, o) => (_onMenu && !IsScaleBeingUsed),
                                                              string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                             null, "CODE.Framework-Icon-ContactInfo"));

            // The picture actions are added only when AllowBuyPictureAccess is set at the time
            // LoadActions runs. Turning the setting on later does not add them, and their
            // availability lambdas do not check it again.
            if (ComputerSettings.AllowBuyPictureAccess)
            {
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("View Pix", false, (a, o) => DisplayPix(), (a, o) => (_onMenu && !IsScaleBeingUsed),
                                                                    string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                  null, "CODE.Framework-Icon-Pictures"));
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Take Manual Pix", false, (a, o) => ManualPictures(), (a, o) => (_onMenu && !IsScaleBeingUsed),
                                                              string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                              null, "CODE.Framework-Icon-Photo"));
            }
            if (ComputerSettings.MobilePicturesEnabled && !string.IsNullOrEmpty(ComputerSettings.MobilePicturesCamera))
            {
                // Unlike the picture actions above, this availability lambda repeats the settings
                // test from the enclosing if. The action becomes disabled if MobilePicturesEnabled
                // is cleared or the camera name becomes empty after registration, and also when
                // the menu/scale guard fails.
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Upload Pix", false, (a, o) => UploadPix(), (a, o) => ComputerSettings.MobilePicturesEnabled && !string.IsNullOrEmpty(ComputerSettings.MobilePicturesCamera) && (_onMenu && !IsScaleBeingUsed),
                                                             string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                             null, "CODE.Framework-Icon-Photo"));
            }

            // In a modal buy view none of the VIN, quote, purchase order, freight, work order,
            // advance or inventory actions are registered. The remaining actions and all command
            // properties below are created in both cases.
            if (!_isModal)
            {
                // VIN Edit depends on ShowVinEdit rather than _onMenu, so it can be available
                // outside the menu state as long as the scale is idle.
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("VIN Edit", false, (a, o) => VinEdit(), (a, o) => ShowVinEdit && !IsScaleBeingUsed,
                                                                   string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                   null, "CODE.Framework-Icon-Edit"));

                // Needs at least one VIN entry. With ShowVinEdit true but VinViewModelList empty,
                // Any() returns false and the action is disabled.
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Clear VIN", false, (a, o) => ClearVins(), (a, o) => ShowVinEdit && VinViewModelList.Any() && !IsScaleBeingUsed,
                                                                   string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                   null, "CODE.Framework-Icon-Edit"));

                // Quote and purchase order availability come from ShowQuotesOption and
                // ShowPurchaseOrdersOption, which are called on every availability check.
                // ApplyPurchaseOrders is passed true on this menu path.
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Apply Quote", false, (a, o) => ApplyQuotesPrompt(), (a, o) => ShowQuotesOption() && !IsScaleBeingUsed,
                                                                   string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                   null, "CODE.Framework-Icon-Favorite"));

                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Apply PO", false, (a, o) => ApplyPurchaseOrders(true), (a, o) => ShowPurchaseOrdersOption() && !IsScaleBeingUsed,
                                                                   string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                   null, "CODE.Framework-Icon-OpenFile"));

                // _canCreateFreightTicket both gates registration here and is read again by the
                // availability lambda. Clearing it later disables the action without removing it.
                if (_canCreateFreightTicket)
                {
                    // The caption comes from the configurable text options rather than a literal.
                    // TicketInfo.Id is read when the action is invoked, not when it is created, so
                    // it uses whatever ticket is current at that moment.
                    Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.FreightTicketCommand), false, (a, o) => CreateFreightTicket(TicketInfo.Id, true), (a, o) => (_canCreateFreightTicket && !IsScaleBeingUsed),
                                                                      string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                      null, "CODE.Framework-Icon-Link"));
                }

                if (ComputerSettings.CreateTicketsByWorkOrder)
                {
                    // This is the only action in the list given null in place of an availability
                    // lambda, so nothing here ties it to _onMenu or the scale state.
                    Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.WorkOrder), false, (a, o) => CreateWorkOrderType(),null,
                                                                    string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                    null, "CODE.Framework-Icon-Link"));
                }

                // Edit freight and edit advance are always registered in a non-modal view. They
                // become available only once FreightExist or AdvanceExist is true, on top of the
                // menu/scale guard.
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.EditFreightTicket), false, (a, o) => EditFreightTicket(),(a, o) => (FreightExist && (_onMenu && !IsScaleBeingUsed)),
                                                                  string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                  null, "CODE.Framework-Icon-Edit"));
                Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.EditAdvanceTicket), false, (a, o) => EditAdvanceTicket(), (a, o) => (AdvanceExist && (_onMenu && !IsScaleBeingUsed)),
                                                                 string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                 null, "CODE.Framework-Icon-Edit"));
                // FirstOrDefault yields null when no license entry has the Inventory software
                // type, which is why the next test checks for null before reading HasLicense. All
                // three conditions must hold. For example, the feature enabled with an entry whose
                // HasLicense is false adds nothing.
                var licenseInfo = YardOptions.LicenseList.FirstOrDefault(x => x.SoftwareType == SoftwareModule.Inventory);
                // Once registered, the inventory action is further gated at run time by
                // _canAddToInventory together with the menu/scale guard.
                if (ComputerSettings.EnableInventoryFeature && licenseInfo != null && licenseInfo.HasLicense)
                {
                    Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Inventory), false, (a, o) => AutoAddToInventory(), (a, o) => _canAddToInventory && (_onMenu && !IsScaleBeingUsed),
                                                                        string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal,
                                                                        null, "CODE.Framework-Icon-Document"));
                }
            }
            // From here on, commands go into dedicated properties instead of Actions. They are not
            // part of the action list built above and are reached only through these properties.
            // These use the shorter constructor overload with three empty strings. Hold Ticket is
            // always available.
            HoldTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Hold Ticket", false,
                                                            (a, o) => GetHoldTicketDescription(), (a, o) => true, string.Empty, string.Empty, string.Empty);

            // Quantity, gross, tare and deduction entry share one guard. Each is disabled while a
            // voided line is selected or while the ticket is a truck-percent ticket. GetScaleInput
            // is one method told which reading to take by the ScaleStyle value.
            QuanityCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Quantity", false,
                                                                (a, o) => GetScaleInput(ScaleStyle.Quantity), (a, o) => (!_isVoidLineSelected && !TicketInfo.IsTruckPercent),
                                                                string.Empty, string.Empty, string.Empty);

            GrossWeightCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Gross Weight", false,
                                                            (a, o) => GetScaleInput(ScaleStyle.Gross_Weight), (a, o) => (!_isVoidLineSelected && !TicketInfo.IsTruckPercent),
                                                            string.Empty, string.Empty, string.Empty);

            TareWeightCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Tare Weight", false,
                                                            (a, o) => GetScaleInput(ScaleStyle.Tare_Weight), (a, o) => (!_isVoidLineSelected && !TicketInfo.IsTruckPercent),
                                                            string.Empty, string.Empty, string.Empty);
            DeductCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Deductions", false,
                                                                (a, o) => GetDeductionInput(), (a, o) => (!_isVoidLineSelected && !TicketInfo.IsTruckPercent),
                                                                string.Empty, string.Empty, string.Empty);
            // Truck weight has no such guard. It stays available on truck-percent tickets and with
            // a voided line selected.
            TruckWeightCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Truck Weight", false,
                                                                (a, o) => ViewTruckWeight(ScaleStyle.Truck_weight), (a, o) => true,
                                                                string.Empty, string.Empty, string.Empty);
            // Whether payment is available is left entirely to CanExecutePay.
            PayTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Pay Ticket", false,
                                                                  (a, o) => PayTicket(), (a, o) => CanExecutePay(),
                                                               string.Empty, string.Empty, string.Empty);
            CloseTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Close Ticket", false,
                                                                       (a, o) => CloseTicket(), (a, o) => true,
                                                                       string.Empty, string.Empty, string.Empty);
            // Manual price override needs all four conditions: prices shown on the display, no
            // voided line selected, manual price entry allowed by the computer settings, and the
            // _canChangePrices permission. Any single false disables it.
            PriceCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Price", false,
                                                              (a, o) => GetPriceOverride(), (a, o) => (!ComputerSettings.HidePriceOnDisplay && !_isVoidLineSelected && ComputerSettings.AllowManualPriceEntry && _canChangePrices),
                                                              string.Empty, string.Empty, string.Empty);
            EditDetailsCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Edit Details", false,
                                                                (a, o) => ViewEditDetails(), (a, o) => true,
                                                                string.Empty, string.Empty, string.Empty);
            // Price lookup goes to the Buy controller's PriceLookUp action rather than a local
            // method. It is disabled by the same HidePriceOnDisplay setting that blocks Price.
            PriceLookupCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Price Lookup", false,
                                                                (a, o) => Controller.Action("Buy", "PriceLookUp"), (a, o) => (!ComputerSettings.HidePriceOnDisplay),
                                                                string.Empty, string.Empty, string.Empty);
            HomeCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Home", false,
                                                             (a, o) => LoadHomeMenu(true), (a, o) => true,
                                                             string.Empty, string.Empty, string.Empty);
            TicketInfoCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Ticket Info", false,
                                                             (a, o) => ViewTicketInfo(), (a, o) => true,
                                                             string.Empty, string.Empty, string.Empty);
            // Quick Ticket and Customer Ticket share _canCreateNewTicket as their only guard.
            QuickTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Quick Ticket", false,
                                                                (a, o) => ApplyQuickTicketBuyLayout(), (a, o) => _canCreateNewTicket,
                                                                string.Empty, string.Empty, string.Empty);
            VoidTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.VoidTicket), false,
                                                                     (a, o) => VoidTicket(), (a, o) => true,
                                                                     string.Empty, string.Empty, string.Empty);
            // Exit closes this view through the controller rather than through a method of the
            // view model.
            ExitProgramCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Exit Program", false,
                                                                     (a, o) => Controller.CloseViewForModel(this), (a, o) => true,
                                                                     string.Empty, string.Empty, string.Empty);
            CustomerTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Customer Ticket", false,
                                                                    (a, o) => AddCustomer(), (a, o) => _canCreateNewTicket,
                                                                    string.Empty, string.Empty, string.Empty);
            UnvoidCommodityCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Unvoid line item", false,
                                                                   (a, o) => UnVoidTicketItem(), (a, o) => true,
                                                                   string.Empty, string.Empty, string.Empty);
            RemoveCommodityCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Remove line item", false,
                                                                    (a, o) => RemoveCommodity(), (a, o) => true,
                                                                    string.Empty, string.Empty, string.Empty);
            ViewHeldTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("View Held", false,
                                                                        (a, o) => ViewHeldTicket(), (a, o) => true,
                                                                        string.Empty, string.Empty, string.Empty);
            ViewClosedTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("View Closed", false,
                                                                         (a, o) => ViewClosedTicket(), (a, o) => true,
                                                                         string.Empty, string.Empty, string.Empty);
            // Of the held, closed and paid ticket lists, only the paid list is gated, by
            // _canViewPaidTicket.
            ViewPaidTicketCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("View Paid", false,
                                                                       (a, o) => ViewPaidTicket(), (a, o) => _canViewPaidTicket,
                                                                       string.Empty, string.Empty, string.Empty);
            CloseWeightOnlyCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Close Weight Only", false,
                                                                        (a, o) => CloseWeightOnly(), (a, o) => true,
                                                                        string.Empty, string.Empty, string.Empty);
            EditCustomerCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Edit Customer", false,
                                                                       (a, o) => EditCustomer(), (a, o) => true,
                                                                       string.Empty, string.Empty, string.Empty);
            ExitNoChangeCmd = new CODE.Framework.Wpf.Mvvm.ViewAction("Exit No Change", false,
                                                                      (a, o) => ExitNoChange(), (a, o) => true,
                                                                      string.Empty, string.Empty, string.Empty);
            // The shipment and transfer commands get empty captions, so any label for them has to
            // come from elsewhere. All five are always available.
            OpenAvailableTransfersCommand = new CODE.Framework.Wpf.Mvvm.ViewAction(string.Empty, false,
                                                                                   (a, o) => OpenAvailableTransfers(), (a, o) => true,
                                                                                   string.Empty, string.Empty, string.Empty);
            OpenClosedShipmentsCommand = new CODE.Framework.Wpf.Mvvm.ViewAction(string.Empty, false,
                                                                                (a, o) => OpenClosedShipments(), (a, o) => true,
                                                                                string.Empty, string.Empty, string.Empty);
            OpenHeldShipmentsCommand = new CODE.Framework.Wpf.Mvvm.ViewAction(string.Empty, false,
                                                                                (a, o) => OpenHeldShipments(), (a, o) => true,
                                                                                string.Empty, string.Empty, string.Empty);
            OpenNewShipmentsCommand = new CODE.Framework.Wpf.Mvvm.ViewAction(string.Empty, false,
                                                                             (a, o) => OpenNewShipments(), (a, o) => true,
                                                                             string.Empty, string.Empty, string.Empty);
            OpenTransfersCommand = new CODE.Framework.Wpf.Mvvm.ViewAction(string.Empty, false,
                                                                          (a, o) => OpenTransfers(), (a, o) => true,
                                                                          string.Empty, string.Empty, string.Empty);
            LookupCommodityCmd = new CODE.Framework.Wpf.Mvvm.ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LookupCommodity), false,
                                                                        (a, o) => LookupCommodity(), (a, o) => true,
                                                                        string.Empty, string.Empty, string.Empty);

            // AddFreightCommand uses ViewActionLite, whose execute and availability delegates each
            // take a single argument. It is enabled only while HasFreightCommodity is true.
            AddFreightCommand = new ViewActionLite((a) => CreateFreight(), (o) => (HasFreightCommodity), "Add Freight");


            // The lambda is attached to this view model's Closed event and runs each time that
            // event is raised.
            Closed += (sender, args) =>
            {
                // The current session is passed through SessionHelper.ProcessSession together with
                // its item ids and this view model. The result becomes the session carried by a
                // SaveTicketRequest.
                var request = new SaveTicketRequest
                    {
                        CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, 0)
                    };

                // The request is posted with the ModelId and SessionId read from CurrentSession,
                // after the processed session has been placed in the request.
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
            };
        }
    }
}
