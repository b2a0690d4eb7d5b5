/*
 * Builds the shipment editor's commands and empty lists, captures document scans, sends Jpegger
 * fetch requests, and loads carrier and ship-to details in the background. InitializeComponents
 * binds each command to a handler in the rest of the partial class, and creates the editing and
 * lookup commands only when the view is editable. LoadCarrierData fetches the carrier and copies
 * its own address, or calls LoadAddress when a specific address is chosen. It then moves on to
 * LoadShipFromData when a ship-from party is set. The callbacks write the view model's address
 * properties and raise change notifications, and any failed call shows the service's failure text.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using Telerik.Reporting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

// ReSharper disable PossibleInvalidOperationException

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    ///     EditShipmentViewModel view model.
    /// </summary>
    public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        ///     Initializes any custom components.
        /// </summary>
        private void InitializeComponents()
        {
            // The view-pictures command is created in every mode, while the commands below are
            // assigned here only when _isViewOnly is false.
            ViewPixCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ShipmentEditViewPixText), execute: (a, o) => ViewPix());

            if (!_isViewOnly)
            {
                HoldCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ToggleHoldText), execute: (a, o) =>
                {
                    // The status is set before PreSave so that the save path sees the new Held
                    // status; Close below follows the same order.
                    ShipmentStatus = ShipmentStatus.Held;
                    PreSave();
                });

                CloseCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ToggleCloseText), execute: (a, o) =>
                {
                    ShipmentStatus = ShipmentStatus.Closed;
                    PreSave();
                });

                // Voiding is enabled only while no invoice head is linked (InvoiceHeadId is null).
                VoidCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.VoidCopyText), canExecute: (a, o) => !InvoiceHeadId.HasValue, execute: (a, o) => VoidShipment());
                // Reprint is enabled only for Closed or Out shipments and passes true to
                // DocumentPrint.
                ReprintCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.RePrintText), canExecute: (a, o) => ShipmentStatus == ShipmentStatus.Closed || ShipmentStatus == ShipmentStatus.Out, execute: (a, o) => DocumentPrint(true));

                // Passing recreate true makes JpeggerFetch send even when a fetch was already sent
                // or the booking number is empty, as long as JpeggerUseFetch keeps the command
                // enabled.
                FetchCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FetchText), canExecute: (a, o) => YardOptions.JpeggerUseFetch, execute: (a, o) => JpeggerFetch(true));

                ShipFromInfoCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Info), execute: (a, o) => GetShipFromInfo());
                MaterialLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.LookupText), execute: (a, o) => MaterialLookup());
                CarrierCustomerSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerSearchText), execute: (a, o) => GetCarrierCustomer());
                ShipFromCustomerSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerSearchText), execute: (a, o) => GetShipFromCustomer());
                ShipToCustomerSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerSearchText), execute: (a, o) => GetShipToCustomer());
                // Each edit command reads its party id when it runs, not when it is created, and
                // passes the matching ShipCustomerType.
                EditCarrierCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerEditText), execute: (a, o) => EditCustomer(CarrierId, ShipCustomerType.Carrier));
                EditShipFromCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerEditText), execute: (a, o) => EditCustomer(ShipFromId, ShipCustomerType.ShipFrom));
                EditShipToCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerEditText), execute: (a, o) => EditCustomer(ShipToId, ShipCustomerType.ShipTo));
                ContainerSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContainerSearchText), execute: (a, o) => GetContainer());
                BookingSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.BookingSearchText), execute: (a, o) => GetBooking());
                GrossWeightCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.WeighGrossText), execute: (a, o) => GetScaleInput(ScaleStyle.Gross_Weight));
                TareWeightCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.WeighTareText), execute: (a, o) => GetScaleInput(ScaleStyle.Tare_Weight));
                ShipToCustomerAddressSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerAddressSearchText), execute: (a, o) => GetSellToAddress());
                CarrierAddressSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerAddressSearchText), execute: (a, o) => GetCarrierAddress());
                WorkOrderSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.WorkOrderSearchText), execute: (a, o) => LookupWorkOrder());
            }

            // The scan action is added to Actions only when a document camera is configured, and
            // its canExecute repeats the same test each time it is queried.
            if (!string.IsNullOrEmpty(ComputerSettings.DocumentCamera))
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ShipmentEditSaveDocScansText), canExecute: (a, o) => !string.IsNullOrEmpty(ComputerSettings.DocumentCamera),
                    execute: (a, o) => SaveDocScans(), brushResourceKey: "CODE.Framework-Icon-OpenFile"));
            }

            // Cancel is added after the optional scan action, so it comes last in Actions.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelText), execute: (a, o) => this.Cancel(null), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        ///     Initializes the data.
        /// </summary>
        private void InitializeData()
        {
            #region Object Initialization

            _unitList = new List<UserDefinedComboListViewModel>();

            // The combo lists are observable collections, so bound controls see items that are
            // added later; _unitList is a plain List.
            FreightTermsList = new ObservableCollection<UserDefinedComboListViewModel>();
            FreightOnBoardList = new ObservableCollection<UserDefinedComboListViewModel>();
            ShipViaList = new ObservableCollection<UserDefinedComboListViewModel>();

            BillOfLadingList = new ObservableCollection<UserDefinedComboListViewModel>();

            // The contract shipment type choices are built from the ContractShipmentType enum
            // values.
            ContractShipmentTypeList = EnumSupport.GetEnumForBinding<ContractShipmentType>();

            ShipmentItems = new List<ShipmentItemInformation>();
            Rates = new List<FreightRateInformation>();

            #endregion
        }

        /// <summary>
        ///     Captures document scans for the shipment.
        /// </summary>
        private void SaveDocScans()
        {
            // The capture is tied to this shipment through its Id and the "Shipments" table name,
            // with the shipment number sent as text. A false result only shows a message and
            // changes no state.
            if (!Jpegger.JpeggerCamera(new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Shipments",
                ReferenceId = Id,
                CameraName = ComputerSettings.DocumentCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = ShipmentNumber.ToString(),
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "DOCUMENT SCAN",
                CustomerName = ShipToCompany
            }))
            {
                MessageBoxHelper.Show("Jpegger Camera Capture failed.", "");
            }
        }

        /// <summary>
        ///     Fetches a visual from Jpegger.
        /// </summary>
        /// <param name="recreate">Set to <see langword="true" /> to force re-creation of the Fetch, or <see langword="false" /> to respect the flags.</param>
        private void JpeggerFetch(bool recreate = false)
        {
            // There are three cases. If a fetch was already sent and the shipment is now Void, a
            // void fetch is sent whatever recreate and JpeggerUseFetch are. If fetch is off,
            // already sent, has no fetch location or has no booking number, the method returns
            // unless recreate is true. Otherwise a normal fetch is sent. Example: fetch is on, a
            // location is set, the booking is "B1" and nothing was sent yet, so the request goes
            // out with IsVoid false and the flag is set. A later call without recreate then
            // returns early.
            var isVoid = false;
            if (JpeggerFetchSent && ShipmentStatus == ShipmentStatus.Void)
                isVoid = true;
            else if (!YardOptions.JpeggerUseFetch || JpeggerFetchSent || string.IsNullOrEmpty(YardOptions.JpeggerFetchLocation) || string.IsNullOrEmpty(BookingNumber))
            {
                if (!recreate)
                    return;
            }

            if (!Jpegger.GoFetch(new GoFetchRequest
            {
                FetchId = YardOptions.JpeggerFetchLocation,
                Location = YardOptions.JpeggerLocationCode,
                ShipmentNumber = ShipmentNumber,
                ContainerNumber = ContainerNumber,
                ContractNumber = ContractNumber,
                CustomerName = ShipToCompany,
                CustomerNumber = ShipToCustomerNumber,
                BookingNumber = BookingNumber,
                IsVoid = isVoid
            }))
            {
                // On failure JpeggerFetchSent is left unchanged, so a later call tries again under
                // the same rules.
                MessageBoxHelper.Show("Error sending Jpegger Query", "");
                return;
            }

            // This flag blocks repeat fetches and enables the void-fetch case once the shipment is
            // voided.
            JpeggerFetchSent = true;
        }

        /// <summary>
        ///     Gets the address of the specified customer type.
        /// </summary>
        /// <param name="customerType">The type of customer.</param>
        /// <param name="id">The identifier.</param>
        private void LoadAddress(ShippingContactType customerType, Guid id)
        {
            // The address request runs through AsyncWorker, and the callback fills one address
            // group. Any customerType other than ShipTo fills the carrier fields.
            AsyncWorker.Execute(() => GetCustomerAddress(new GetCustomerAddressRequest { Id = id }),
                response =>
                {
                    if (response.Success)
                    {
                        if (customerType == ShippingContactType.ShipTo)
                        {
                            // An empty company in the response keeps the current company, but the
                            // other address fields are overwritten even when they are empty.
                            ShipToCompany = string.IsNullOrEmpty(response.Address.Company) ? ShipToCompany : response.Address.Company;
                            ShipToAddress1 = response.Address.Address1;
                            ShipToAddress2 = response.Address.Address2;
                            ShipToCity = response.Address.City;
                            ShipToState = response.Address.State;
                            ShipToZip = response.Address.Zip;
                            ShipToCountry = response.Address.Country;

                            // The properties are set first and the group notification is raised
                            // afterwards, so bound fields refresh together.
                            NotifyShipTo();
                        }
                        else
                        {
                            CarrierCompany = string.IsNullOrEmpty(response.Address.Company) ? CarrierCompany : response.Address.Company;
                            CarrierAddress1 = response.Address.Address1;
                            CarrierAddress2 = response.Address.Address2;
                            CarrierCity = response.Address.City;
                            CarrierState = response.Address.State;
                            CarrierZip = response.Address.Zip;
                            CarrierCountry = response.Address.Country;

                            NotifyCarrier();
                        }
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                }, this);
        }

        /// <summary>
        ///     Loads the carrier data.
        /// </summary>
        private void LoadCarrierData()
        {
            // CarrierId.Value throws InvalidOperationException when CarrierId is null, so a
            // carrier must be chosen before this is called. Only active customers are requested.
            AsyncWorker.Execute(() => GetCustomerListInformation(new GetCustomerListInformationRequest { Id = CarrierId.Value, IsActiveOnly = true }),
                response =>
                {
                    if (response.Success)
                    {
                        CarrierId = response.Customer.Id;
                        // When the customer has no company name, the first and last names are
                        // joined with a space. Example: FirstName "A" and LastName "B" give "A B".
                        CarrierCompany = string.IsNullOrEmpty(response.Customer.Company) ? $"{response.Customer.FirstName} {response.Customer.LastName}" : response.Customer.Company;
                        CarrierCustomerNumber = response.Customer.CustomerNumber;

                        // Without a chosen carrier address, the customer's own address fields are
                        // used. Otherwise LoadAddress fills the carrier address in a later
                        // callback, after this one has finished.
                        if (!CarrierAddressId.HasValue)
                        {
                            CarrierAddress1 = response.Customer.Address1;
                            CarrierAddress2 = response.Customer.Address2;
                            CarrierCity = response.Customer.City;
                            CarrierState = response.Customer.State;
                            CarrierZip = response.Customer.Zip;
                            CarrierCountry = response.Customer.Country;

                            NotifyCarrier();
                        }
                        else
                            LoadAddress(ShippingContactType.Carrier, CarrierAddressId.Value);

                        // With a ship-from party set, loading goes on to LoadShipFromData.
                        // Otherwise NotifyChanged is called here.
                        if (ShipFromId != null)
                            LoadShipFromData();
                        else
                            NotifyChanged();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                }, this);
        }
    }
}
