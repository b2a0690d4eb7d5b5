/*
 * Drives the edit screen for a sent transfer. It loads yards first, then units and bill-of-lading
 * names, then the transfer itself when an id was given, and puts the data into the Transfer model
 * the view binds to. Toolbar actions from Initialize read Transfer, CanEdit, _placeOnHold and the
 * constructor id, and each assignment to CanEdit or Transfer re-checks them. Full saves go through
 * SaveData, whose arguments decide whether the view closes with a summary, stays open as a
 * template or records a held copy. A held copy is built from the template by
 * ApplyTemplateToTransfer and passes a date entry screen before it is saved. Closing the view
 * releases the lock and clears the session.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Represents the Transfer view model.
    /// </summary>
    public class EditTransferSentViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// Constructs the Transfer view model.
        /// </summary>
        public EditTransferSentViewModel(Guid? id, bool placeOnHold = false)
        {
            // _placeOnHold is stored first and does not change for the life of the view. It
            // switches the toolbar between Save and Place On Hold. Once a Held transfer loads, it
            // also decides whether that transfer is moved to Template status so it can be edited.
            _placeOnHold = placeOnHold;

            // The Transfer model must exist before any load starts, because the yard callback
            // writes Transfer.YardId and the combo callback fills its unit list.
            // LoadedTransferSentHeadId keeps the requested id so that LoadComboLists can later
            // choose between loading that transfer and starting a new one.
            Transfer = new TransferSentHeadDataModel(true)
            {
                LoadedTransferSentHeadId = id
            };

            // Role rights are read before the actions are registered. LoadRolePermissions ends
            // with InvalidateAllActions, so any actions already present are checked again.
            LoadRolePermissions();
            // Starts the asynchronous load chain. Yards come first; the combo lists and then the
            // transfer are loaded from the yard callback.
            LoadYardList();
            
            // Initialize registers the toolbar actions and the close handler. Their conditions
            // capture id, so whether the screen was opened on an existing transfer stays fixed,
            // even after a new transfer is saved and gets an Id.
            Initialize(id);
        }

        private bool _placeOnHold;

        /// <summary>
        /// Receives the Unlock_Transfer permission from LoadRolePermissions. It keeps its false
        /// default unless that role comes back from the service.
        /// </summary>
        private bool _canUnlockTransfer;
        
        /// <summary>
        /// The label properties below store nothing. Each one looks up its text by binding code on
        /// every get.
        /// </summary>
        public string AutoCreateFreightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AutoCreateFreightButton); }
        }

        public string TotalOnHandDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TotalOnHand); }
        }

        public string TotalPackedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TotalPacked); }
        }

        public string TemplateDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Template); }
        }

        public string CostDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Cost); }
        }

        public string AllowAddtionalMaterialsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AllowAdditionalMaterials); }
        }

        public string AverageCostDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AverageCost); }
        }

        public string FinishedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Finish); }
        }

        public string FactorFreightChargeDisplay
        {
            // From here on, labels use Enumerable.First on TextOptions.TextList, which throws
            // InvalidOperationException when no entry has the binding code. Every code used below
            // therefore needs a text entry.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FactorFreightCharge).Text; }
        }

        public string InventoryTagsPrintDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryTagsPrint).Text; }
        }

        public string RateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Rate).Text; }
        }

        public string FreightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Freight).Text; }
        }

        public string CustomerDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Customer).Text; }
        }

        public string CarrierDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Carrier).Text; }
        }

        public string BillOfLadingDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillOfLading).Text; }
        }

        public string ShipmentTypeDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentType).Text; }
        }

        public string TransferInfoDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Info).Text; }
        }

        public string TransferDescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public string YardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Yard).Text; }
        }

        public string FromYardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FromYard).Text; }
        }

        public string ToYardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ToYard).Text; }
        }

        public string VehicleNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VehicleNumber).Text; }
        }

        public string NameDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Name).Text; }
        }

        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public string Address1Display
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Address1).Text; }
        }

        public string CompanyDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Company).Text; }
        }

        public string CityDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text; }
        }

        public string StateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text; }
        }

        public string ZipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ZipCode).Text; }
        }

        public string CityStateZipDisplay
        {
            // Built from three labels instead of an entry of its own, joined by single spaces. The
            // labels "City", "State" and "Zip" give "City State Zip".
            get { return CityDisplay + " " + StateDisplay + " " + ZipDisplay; }
        }

        public string CountryDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Country).Text; }
        }

        public string OrderNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderNumber).Text; }
        }

        public string UnitOfMeasureDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasure).Text; }
        }

        public string UnitOfMeasureAbbreviationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text; }
        }

        public string CustomerNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CustomerNumber).Text; }
        }

        public string DriverDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Driver).Text; }
        }

        public string BookingNumberDisplay
        {
            // A space and "#" are appended to the label, so "Booking" becomes "Booking #".
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BookingNumber).Text + " #"; }
        }

        public string TareDisplay
        {
            // Joins the tare label and the tare weight unit label with one space. For example,
            // "Tare" and "lb" give "Tare lb".
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareStaticWeightUnitOfMeasurement).Text; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewTitleTransfer).Text; }
        }

        public string InformationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Info).Text; }
        }

        public string MaterialDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; }
        }

        public string PriceDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Price).Text; }
        }

        public string WeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Weight).Text; }
        }

        public string ExtendedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Extended).Text; }
        }

        public string OverallValueDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OverallValue).Text; }
        }

        public string LineDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Line).Text; }
        }

        public string MarginCostDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferItemCost).Text; }
        }

        private Visibility _carrierVisibility;
        /// <summary>
        /// Starts Collapsed in Initialize. It is set Visible only in LoadTransferImplementation,
        /// when the loaded transfer has a carrier, and nothing in this class collapses it again.
        /// </summary>
        public Visibility CarrierVisibility
        {
            get { return _carrierVisibility; }
            set
            {
                _carrierVisibility = value;
                // The property name is passed as a literal string, so renaming the property means
                // changing this string too.
                NotifyChanged("CarrierVisibility");
            }
        }

        /// <summary>
        /// Set only from the Transfer_Pricing role in LoadRolePermissions. As an auto-property it
        /// raises no change notification, so bindings see whatever value it holds when they read
        /// it.
        /// </summary>
        public bool CanEditPricing { get; set; }

        private bool _canEdit;
        
        /// <summary>
        /// Gates Edit Pack List, Save and Place On Hold. It is set true for a new transfer once the
        /// combo lists load, for loaded templates, and after a held transfer's status update
        /// succeeds. Other loaded statuses set it false.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return _canEdit;
            }
            set
            {
                _canEdit = value;
                // Changing edit rights changes which actions are enabled, so their enabled state
                // is checked again.
                InvalidateAllActions();
                NotifyChanged("CanEdit");
            }
        }

        /// <summary>
        /// Built in Initialize but kept out of Actions, so the view binds it separately. It has no
        /// enable condition; GetTemplate itself ignores the call when the screen was not opened on
        /// a loaded transfer.
        /// </summary>
        public ViewAction GetTemplateCmd { get; set; }

        public ViewAction GetFreightRateCmd { get; set; }

        public ViewAction TareWeightCmd { get; set; }
        
        /// <summary>
        /// Assigned only when the load response carries a pack list. It stays null for new
        /// transfers and for transfers without one.
        /// </summary>
        public TransferPackListHeadDataModel Packlist { get; set; }

        public ViewAction CarrierCustomerSearchCommand { get; set; }

        private TransferSentHeadDataModel _transfer;

        public TransferSentHeadDataModel Transfer
        {
            get
            {
                return _transfer;
            }
            set
            {
                _transfer = value;
                // Replacing the transfer can change status and shipment type, which decide which
                // actions are enabled; no property notification is raised here, so callers notify
                // themselves.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Filled by LoadYardList with enabled yards. It is searched by Id to pick the destination
        /// yard when a transfer or template loads.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();

        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get
            {
                return _yardCollection;
            }
            set
            {
                _yardCollection = value;
                // Replacing the yard collection raises a notification, unlike replacing
                // BillOfLadingList.
                NotifyChanged("YardCollection");
            }
        }

        /// <summary>
        /// Filled in place by LoadComboLists. Its setter raises no notification, so only additions
        /// to the existing collection are announced, through ObservableCollection.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _billOfLadingList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> BillOfLadingList
        {
            get
            {
                return _billOfLadingList;
            }
            set
            {
                _billOfLadingList = value;
            }
        }

        /// <summary>
        /// The shipment type choices are built once per view model from ContractShipmentType
        /// through EnumSupport and never change, so no setter is needed.
        /// </summary>
        private readonly List<EnumsForBinding<ContractShipmentType>> _shipmentTypeList = EnumSupport.GetEnumForBinding<ContractShipmentType>();
        public List<EnumsForBinding<ContractShipmentType>> ShipmentTypeList
        {
            get
            {
                return _shipmentTypeList;
            }
        }

        /// <summary>
        /// Built once per view model from InventoryTagPrintOptionType, in the same way as the
        /// shipment types.
        /// </summary>
        private readonly List<EnumsForBinding<InventoryTagPrintOptionType>> _inventoryTagPrintOptionList = EnumSupport.GetEnumForBinding<InventoryTagPrintOptionType>();
        public List<EnumsForBinding<InventoryTagPrintOptionType>> InventoryTagPrintOptionList
        {
            get
            {
                return _inventoryTagPrintOptionList;
            }
        }

        /// <summary>
        /// Registers eight toolbar actions in display order. Each label comes from TextOptions. The
        /// conditions are lambdas that read the current Transfer, CanEdit and _placeOnHold each
        /// time they run, instead of values copied now.
        /// </summary>
        private void Initialize(Guid? id)
        {
            // Hidden until a loaded transfer shows that it has a carrier.
            CarrierVisibility = Visibility.Collapsed;
            // Print passes null for its condition and reads the transfer only when clicked.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Print).Text, false, (a, o) =>
                                                                                                                                         {
                                                                                                                                             PrintDocuments();
                                                                                                                                         }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Print", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditPackList).Text, false, (a, o) =>
                                                                                                                                         {
                                                                                                                                             EditPackList();
                                                                                                                                         }, ((a, o) =>
                                                                                                                                                  {
                                                                                                                                                      // Pack lists exist only for stock item shipments.
                                                                                                                                                      return Transfer.ShipmentType == ContractShipmentType.StockItems &&
                                                                                                                                                             CanEdit;
                                                                                                                                                  }), "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, false, (a, o) =>
                                                                                                                               {
                                                                                                                                   SaveData();
                                                                                                                               }, ((a, o) =>
                                                                                                                              {
                                                                                                                                  // Save is not offered for held templates, which use
                                                                                                                                  // the template actions, nor in place-on-hold mode,
                                                                                                                                  // which saves through Place On Hold.
                                                                                                                                  return Transfer.TransferStatus != TransferSentStatus.HeldTemplate &&
                                                                                                                                         CanEdit && !_placeOnHold;
                                                                                                                              }), "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // For a screen opened without an id, Hold Template stays enabled even after the first
            // template save. The condition uses the constructor's id, not Transfer.Id.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.HoldTemplate).Text, false, (a, o) =>
                                                                                                                                        {
                                                                                                                                            CreateHeldFromTemplate();
                                                                                                                                        }, ((a, o) => !id.HasValue ||
                                                                                                                                                      Transfer.TransferStatus == TransferSentStatus.HeldTemplate), "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Place On Hold saves the current values with Held status through SaveData. Because
            // Held is not the template status, SaveData then shows the summary and closes the
            // view.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PlaceOnHold).Text, false, (a, o) =>
                                                                                                 {
                                                                                                     SaveData(status: TransferSentStatus.Held);
                                                                                                 }, ((a, o) =>
                                                                                                              {
                                                                                                                  // Place On Hold needs an existing transfer opened in
                                                                                                                  // place-on-hold mode.
                                                                                                                  return id.HasValue &&
                                                                                                                         CanEdit && _placeOnHold;
                                                                                                              }), "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Create Template has the same condition as Hold Template. Its save takes SaveData's
            // template branch, which keeps the view open and records the transfer number the
            // service gave.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CreateTemplate).Text, false, (a, o) =>
                                                                                                     {
                                                                                                         SaveData(status: TransferSentStatus.HeldTemplate);
                                                                                                     }, ((a, o) =>
                                                                                                                  {
                                                                                                                      return !id.HasValue ||
                                                                                                                             Transfer.TransferStatus == TransferSentStatus.HeldTemplate;
                                                                                                                  }), "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Voiding needs a transfer that already existed when the screen opened; CanEdit is not
            // checked.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VoidTransfer).Text, false, (a, o) =>
                                                                                                {
                                                                                                    VoidTransfer();
                                                                                                }, (a, o) => id.HasValue, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-No", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Close does not save. The Closed handler registered below still runs on close.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, (a, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            
            // The command label comes from the ModelTemplate text entry, the same entry used as
            // the title of the replace warning in GetTemplateResults.
            GetTemplateCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ModelTemplate).Text, false, (a, o) =>
                                                                                                                                             {
                                                                                                                                                 GetTemplate();
                                                                                                                                             }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, "");
            
            // OnClose runs whenever the view raises Closed, so the unlock and session cleanup are
            // not repeated in each path that closes the view.
            Closed += (sender, args) => OnClose();
        }

        /// <summary>
        /// Sends only the identifying fields the print screen needs. Nothing happens while Transfer
        /// is null.
        /// </summary>
        private void PrintDocuments()
        {
            if (Transfer == null)
            {
                return;
            }

            var action = new TransferSentHeadPrintDataModel
                         {
                             ShipmentType = Transfer.ShipmentType,
                             TransferNumber = Transfer.TransferNumber,
                             Id = Transfer.Id,
                             BillOfLadingNameUdlvId = Transfer.BillOfLadingNameUdlvId,
                             TransferPackListHeadId = Transfer.TransferPackListHeadId
                         };

            // Only a ViewResult can report that it closed. Any other result, or none, ends here
            // and the editor stays open.
            var viewresult = Controller.Action("Shipping", "TransferPrintDocument", new { Transfer = action });

            if (viewresult == null)
            {
                return;
            }

            var result = viewresult.Result as ViewResult;
            if (result == null)
            {
                return;
            }
            // Closing the print view also closes this editor.
            result.ViewClosed += (s, e) =>
                                    {
                Controller.CloseViewForModel(this);
                    };

        }

        /// <summary>
        /// Builds the list of role ids, asks Helper.LoadRolesPermissions for them, and copies each
        /// returned permission into the matching field. Role codes the switch does not handle are
        /// ignored.
        /// </summary>
        private void LoadRolePermissions()
        {
            var idList = new List<int>();
            // Only the unlock right is requested, so CanEditPricing keeps its default unless the
            // service also returns the pricing role.
            idList.Add(((int)RoleType.Unlock_Transfer));

            var rolePermissions = Helper.LoadRolesPermissions(idList);

            foreach (var rolePermission in rolePermissions)
            {
                // The int identifier from the service is cast back to RoleType so the switch can
                // match it.
                var identfier = (RoleType)rolePermission.RoleIdentifier;
                switch (identfier)
                {
                    case RoleType.Unlock_Transfer :
                        _canUnlockTransfer = rolePermission.RolePermission;
                        break;
                    case RoleType.Transfer_Pricing:
                        CanEditPricing = rolePermission.RolePermission;
                        break;
                }
            }
            // Actions are checked again because the rights loaded here can change them.
            InvalidateAllActions();

        }

        private void EditPackList()
        {
            // The transfer is saved before the pack list opens. SaveData is asynchronous and is
            // not awaited, so the pack list screen can open before the save finishes.
            SaveData();

            // The action's condition already limits it to stock items. This check stops a direct
            // call for other shipment types after the save has already started.
            if (Transfer.ShipmentType != ContractShipmentType.StockItems)
            {
                return;
            }

            // If PreSave rejects the transfer, SaveData returns quietly and the pack list still
            // opens. EditPackListResults is attached so it runs when the pack list view closes.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditPackListResults;

            // With no pack list yet, Guid.Empty tells the pack list screen to start a new one.
            if ((Transfer.TransferPackListHeadId == null))
            {
                Controller.Action("Shipping", "EditTransferPackList", new
                {
                    Id = Guid.Empty,
                    Transfer,
                    CurrentSession
                }, sinks);
                return;
            }

            // An existing pack list opens by its own Id. In both calls the transfer and the
            // current session are passed along with it.
            Controller.Action("Shipping", "EditTransferPackList", new
                                                                     {
                                                                         Id = Transfer.TransferPackListHeadId,
                                                                         Transfer,
                                                                         CurrentSession
                                                                     }, sinks);
        }

        /// <summary>
        /// Reads the model of the closed pack list view. A different model type or a cancel both
        /// end the handler.
        /// </summary>
        private void EditPackListResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as EditTransferPackListViewModel;

            if (result == null)
            {
                return;
            }

            if (result.IsCancel)
            {
                return;
            }
        }

        /// <summary>
        /// Asks the service for active yards only, then also drops any marked disabled. The list
        /// and the default yard are both set in the response handler.
        /// </summary>
        public void LoadYardList()
        {
            AsyncWorker.Execute(() =>
                                GetYardList(new GetYardListRequest
                                            {
                                                ActiveOnly = true
                                            }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Only yards that are not disabled are listed, one per Id,
                                        // keeping the first entry if the service returns
                                        // duplicates.
                                        response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()).ToList().ForEach(yardinfo =>
                                            {
                                                var YardModel = new YardListDataViewModel();
                                                Mapper.Map(yardinfo, YardModel);
                                                YardCollection.Add(YardModel);

                                                // The yard set in the options becomes the starting
                                                // yard; if none matches, YardId keeps its default.
                                                if (YardModel.Id == YardOptions.YardId)
                                                {
                                                    // If YardOptions.YardId equals the Id of the second
                                                    // yard in the list, Transfer.YardId becomes that Id.
                                                    // Yards repeating that Id were already reduced to
                                                    // one by GroupBy.
                                                    Transfer.YardId = YardModel.Id;
                                                }
                                            });
                                        // Combo lists load only after yards do, and the transfer
                                        // loads only after both, since loading matches saved ids
                                        // against these lists.
                                        LoadComboLists();
                                    }
                                    else
                                    {
                                        // A failed yard load shows the error and stops the chain
                                        // here. The combo lists and the transfer then never load,
                                        // and CanEdit keeps its false default.
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this);
        }

        /// <summary>
        /// Every service call in this class follows one pattern. ServiceHelper calls
        /// IBackOfficeService, the "as" cast turns a missing or differently typed response into
        /// null, and a null result is replaced by ServiceHelper.PopulateNullResponse before it
        /// reaches the handlers.
        /// </summary>
        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
            }
            return response;
        }

        /// <summary>
        /// Requests commodity units and the BillOfLadingName user-defined list in one call. Its
        /// handler fills both lists, sets the defaults, and then either loads the transfer or
        /// enables editing.
        /// </summary>
        private void LoadComboLists()
        {
            AsyncWorker.Execute(() => GetContractComboLists(new GetContractComboListsRequest
                                                            {
                                                                IncludeUnits = true,
                                                                RequestList = new List<UserDefinedType>
                                                                              {
                                                                                  UserDefinedType.BillOfLadingName
                                                                              }
                                                            }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            // Units go into Transfer.CommodityUnitList. Items
                                            // built later share that list as their own
                                            // CommodityUnitList, so one list serves the head and
                                            // every item.
                                            foreach (var unit in response.CommodityUnits)
                                            {
                                                Transfer.CommodityUnitList.Add(new UserDefinedComboListViewModel
                                                {
                                                    Id = unit.Id,
                                                    CodeValue = unit.Code
                                                });
                                            }
                                            foreach (var item in response.BillOfLadingTypes)
                                            {
                                                BillOfLadingList.Add(new UserDefinedComboListViewModel
                                                {
                                                    Id = item.Id,
                                                    CodeValue = item.CodeValue
                                                });
                                            }
                                            // Defaults for a new transfer come first; a transfer
                                            // loaded afterwards overwrites them through mapping.
                                            Transfer.SelectedUnit = Transfer.CommodityUnitList.FirstOrDefault(nt => nt.CodeValue == YardOptions.DefaultScaleWeight.ToString());
                                            // The default unit set above is found by comparing the
                                            // text of YardOptions.DefaultScaleWeight with each
                                            // unit's CodeValue. If nothing matches, SelectedUnit
                                            // stays null.
                                            Transfer.ShipmentType = ContractShipmentType.ByWeight;
                                            Transfer.InventoryTagPrintOption = InventoryTagPrintOptionType.None;

                                            // A new transfer can be edited at once; an existing
                                            // one gets its edit state from its status once loaded.
                                            if (Transfer.LoadedTransferSentHeadId.HasValue)
                                            {
                                                LoadTransfer(Transfer.LoadedTransferSentHeadId.Value);
                                            }
                                            else
                                            {
                                                CanEdit = true;
                                            }
                                        }
                                        else
                                        {
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                        }
                                    }, this);
        }

        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractComboLists(request)) as GetContractComboListsResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
            }
            return response;
        }

        private static GetTransferSentResponse GetTransferSent(GetTransferSentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTransferSent(request)) as GetTransferSentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTransferSentResponse>();
            }
            return response;
        }

        /// <summary>
        /// Loads one transfer together with its pack list, and on success
        /// LoadTransferImplementation fills the screen. A failure flagged SuppressMessage ends
        /// silently, and CanEdit keeps its false default.
        /// </summary>
        private void LoadTransfer(Guid id)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetTransferSentRequest
                {
                    TransferId = id,
                    IncludePackList = true
                };
                // The session is processed with this transfer's id before the call. LoadTemplate,
                // UpdateTransferSentHead, SaveData and the void step do the same with their own
                // ids.
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);
                return GetTransferSent(request);

            },
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        LoadTransferImplementation(response);
                                    }
                                    else if (!response.SuppressMessage)
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this);
        }

        /// <summary>
        /// Runs the service call synchronously on the caller's thread; returns null when the load
        /// fails, and the caller treats null as a failed template.
        /// </summary>
        private TransferSentHeadDataModel LoadTemplate(Guid id)
        {
            // Stays null unless the load succeeds.
            TransferSentHeadDataModel rtn = null;   
            var request = new GetTransferSentRequest
            {
                TransferId = id,
                IncludePackList = true
            };
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);

            var response = GetTransferSent(request);

            if (response.Success)
            {
                // The template is mapped into a new model rather than into Transfer.
                rtn = new TransferSentHeadDataModel(true);
                Mapper.Map(response.Transfer, rtn);
                rtn.IsSaved = true;
                rtn.CarrierCompany = response.Transfer.CarrierName;
                // Units, bill of lading and destination yard are matched by Id against lists
                // already loaded; an Id not found leaves the selection null.
                rtn.SelectedUnit = Transfer.CommodityUnitList.FirstOrDefault(unit => unit.Id == response.Transfer.UnitOfMeasureId);
                rtn.SelectedBillOfLading = BillOfLadingList.FirstOrDefault(itm => itm.Id == response.Transfer.BillOfLadingNameUdlvId);
                rtn.SelectedToYard = YardCollection.FirstOrDefault(itm => itm.Id == response.Transfer.ToYardId);

                // This sets the destination name on the open Transfer, not on the template model
                // returned.
                if (Transfer.SelectedToYard != null)
                {
                    Transfer.DestinationYardName = Transfer.SelectedToYard.Name;
                }


                foreach (var newItemInfo in response.Transfer.Items)
                {
                    // Each template item is bound to the open Transfer's yard, item list and
                    // inventory list, not to rtn. ApplyTemplateToTransfer later rebuilds every
                    // item against its own target, so these bindings do not carry over.
                    var newitem = new TransferSentItemDataModel(new TransferSentHeadDataModel.TransferHeadToItemDataModel(Transfer.YardId, Transfer.Items, Transfer.InventoryList))
                    {
                        CommodityUnitList = Transfer.CommodityUnitList
                    };
                    Mapper.Map(newItemInfo, newitem);
                    // The item's unit is picked from the shared unit list by the item's own
                    // UnitOfMeasureId. If nothing matches, the unit stays null.
                    newitem.SelectedUnit = newitem.CommodityUnitList.FirstOrDefault(unit => unit.Id == newitem.UnitOfMeasureId);
                    rtn.Items.Add(newitem);
                }
               
                
            }
            else if (!response.SuppressMessage)
            {
                // A failure without SuppressMessage shows its error. Both failure cases return
                // null, which GetTemplateResults reports as a failed template load.
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return rtn;
        }

        /// <summary>
        /// Fills the existing Transfer in place instead of replacing it, so the Transfer setter and
        /// its action re-check do not run here; later CanEdit assignments re-check the actions
        /// instead. AdminOverrideClose also calls this method with a response it already holds.
        /// </summary>
        private void LoadTransferImplementation(GetTransferSentResponse response)
        {
            Mapper.Map(response.Transfer, Transfer);
            Transfer.IsSaved = true;
            Transfer.CarrierCompany = response.Transfer.CarrierName;
            // Selections are matched by Id against lists loaded before this runs. An Id not found
            // in them leaves the selection null.
            Transfer.SelectedUnit = Transfer.CommodityUnitList.FirstOrDefault(unit => unit.Id == response.Transfer.UnitOfMeasureId);
            Transfer.SelectedBillOfLading = BillOfLadingList.FirstOrDefault(itm => itm.Id == response.Transfer.BillOfLadingNameUdlvId);
            Transfer.SelectedToYard = YardCollection.FirstOrDefault(itm => itm.Id == response.Transfer.ToYardId);


            // Items are appended to Transfer.Items without clearing it first. Each item is bound
            // to the head's yard, item list and inventory list, and shares its unit list.
            foreach (var newItemInfo in response.Transfer.Items)
            {
                var newitem = new TransferSentItemDataModel(new TransferSentHeadDataModel.TransferHeadToItemDataModel(Transfer.YardId, Transfer.Items, Transfer.InventoryList))
                {
                    CommodityUnitList = Transfer.CommodityUnitList
                };
                Mapper.Map(newItemInfo, newitem);
                // The saved cost is kept as inventory cost, which item mapping alone does not
                // fill.
                newitem.InventoryCost = newItemInfo.Cost;
                Transfer.Items.Add(newitem);
            }

            if (response.PackList != null)
            {
                Packlist = new TransferPackListHeadDataModel();
                // Each load maps into a new pack list model.
                Mapper.Map(response.PackList, Packlist);
            }

            // Templates are always editable. A held transfer opened to place on hold is set to
            // Template status on the service and becomes editable only when that succeeds. Every
            // other status is read only.
            if ((Transfer.TransferStatus == TransferSentStatus.Template) ||
                Transfer.TransferStatus == TransferSentStatus.HeldTemplate)
            {
                CanEdit = true;
            }
            else if (Transfer.TransferStatus == TransferSentStatus.Held && _placeOnHold)
            {
                UpdateTransferSentHead(TransferSentStatus.Template);
            }
            else
            {
                CanEdit = false;
            }

            // When CarrierExist is false, the carrier fields stay collapsed as set in Initialize.
            if (Transfer.CarrierExist)
            {
                CarrierVisibility = Visibility.Visible;
            }

            // An empty name tells bindings that all properties changed, since mapping replaced
            // many values without a notification for each.
            NotifyChanged("");
        }

        /// <summary>
        /// Handles the close of an override view. The parameter carries the earlier load response,
        /// and the view model tells whether permission was granted.
        /// </summary>
        private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
        {
            var request = parameter as GetTransferSentResponse;
            if (request == null)
            {
                return;
            }

            var viewModel = args.ViewResult.Model as OverrideViewModel;
            if (viewModel == null)
            {
                return;
            }

            // On approval the lock is taken before the loaded data is shown; on refusal the view
            // closes, because the transfer stays locked by someone else.
            if (viewModel.Permission)
            {
                LockTransfer(Transfer.Id);
                LoadTransferImplementation(request);
            }
            else
            {
                // On refusal, a literal notice string is shown instead of a text option, and the
                // view closes.
                Controller.Notification("Transfer could not be unlocked.", "", "");
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Locks go through LockServices by transfer Id. SaveData's template branch and
        /// AdminOverrideClose take them; UnlockTransfer releases them on close.
        /// </summary>
        private void LockTransfer(Guid transferId)
        {
            LockServices.LockTransferSent(transferId);
        }

        private void UnlockTransfer()
        {
            // An unsaved transfer has an empty Id and holds no lock, so there is nothing to
            // release.
            if (Transfer.Id != Guid.Empty)
            {
                LockServices.UnlockTransferSent(Transfer.Id, true);
            }
        }

        /// <summary>
        /// Returns false for a null Transfer; otherwise it returns TransferHelper.PreSave's result
        /// for the model. SaveData and SaveHeld stop without a message of their own when it is
        /// false.
        /// </summary>
        private bool PreSave()
        {
            if (Transfer == null)
            {
                return false;
            }                       

            if (TransferHelper.PreSave(Transfer) == false)
            {
                return false;
            }

            return true;
       }

        /// <summary>
        /// Holds the step to run after an unsaved template's first successful save.
        /// CreateHeldFromTemplate sets it and SaveData's template branch invokes it.
        /// </summary>
        private Action _heldTicketCallBack;

        /// <summary>
        /// Runs from Hold Template. For a template that is already saved, the held copy starts at
        /// once through SaveHeld.
        /// </summary>
        private void CreateHeldFromTemplate()
        {
            // A new template must exist on the service before a held copy can come from it, so it
            // is saved first and the copy is made from the save's callback.
            if (!Transfer.IsSaved)
            {
                SaveData(status: TransferSentStatus.HeldTemplate);
                // The callback is set after SaveData starts, which works only because the save
                // response runs later on the UI thread; SaveData reads it only in its HeldTemplate
                // branch.
                _heldTicketCallBack = ProcessHeldTransfer;
                return;
            }

            SaveHeld();
        }

        /// <summary>
        /// SaveData invokes this callback after the template's first successful save.
        /// </summary>
        private void ProcessHeldTransfer()
        {
            SaveHeld();
            // Cleared after one use so a later template save does not make another held copy.
            _heldTicketCallBack = null;
        }

        private static SaveTransferSentHeadResponse SaveTransferSentHead(SaveTransferSentHeadRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTransferSentHead(request)) as SaveTransferSentHeadResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTransferSentHeadResponse>();
            }
            return response;
        }

        /// <summary>
        /// Sends only the head, with a status that replaces the one mapped from Transfer. The local
        /// Transfer.TransferStatus is not changed, so a held transfer opened for place on hold
        /// still reads Held locally, and Place On Hold later saves it with Held status.
        /// </summary>
        private void UpdateTransferSentHead(TransferSentStatus status)
        {
            var transfer = new TransferSentHeadInformation();
            Mapper.Map(Transfer, transfer);
            transfer.TransferStatus = (int)status;
            AsyncWorker.Execute(() =>
            {
                var request = new SaveTransferSentHeadRequest { Transfer = transfer };
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, transfer.Id, this);
                return SaveTransferSentHead(request);

            },
                                response =>
                                {
                                    if (!response.Success && !response.SuppressMessage)
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                    else
                                    {
                                        // On success the screen becomes editable, and the CanEdit
                                        // setter re-checks Save and Place On Hold.
                                        CanEdit = true;
                                    }
                               }, this);
        }

        /// <summary>
        /// Passes the transfer's Id and number to the void request helper, with
        /// VoidType.TransferSentHead and the Admin role, and hands over VoidTransferImplementation
        /// as the step it calls back.
        /// </summary>
        private void VoidTransfer()
        {
            Shared.VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
            {
                Id = Transfer.Id,
                ReferenceNumber = Transfer.TransferNumber.ToString(),
                ReferenceType = VoidType.TransferSentHead,
                RoleIdentifier = RoleType.Admin
            }, VoidTransferImplementation, this);
        }

        private static VoidTransferSentResponse VoidTransferSent(VoidTransferSentRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.VoidTransferSent(request)) as VoidTransferSentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<VoidTransferSentResponse>();
            }
            return response;
        }

        private void VoidTransferImplementation()
        {
            // VoidExistingTicket is always true from this screen.
            var request = new VoidTransferSentRequest
            {
                TransferId = Transfer.Id,
                VoidExistingTicket = true
            };
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Transfer.Id, this);
            // The void reason is sent only when one was given.
            if (Transfer.VoidReason != null)
            {
                request.VoidReason = Transfer.VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
            }

            AsyncWorker.Execute(() => VoidTransferSent(request),
                                response =>
                                {
                                    // A failure with a message shows the error and keeps the
                                    // editor open; a successful void closes it.
                                    if (!response.Success && !response.SuppressMessage)
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                    else 
                                    {
                                        Controller.CloseViewForModel(this);                                                               
                                    }
                                }, this);
        }

        private static SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTransferSent(request)) as SaveTransferSentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTransferSentResponse>();
            }
            return response;
        }

        /// <summary>
        /// Works in two modes. Without trans, it builds the service object from Transfer and
        /// applies status when one is given. With trans, it saves a held copy that is already
        /// built. In the response, HeldTemplate keeps the view open, a held copy reports and
        /// closes, and any other save shows the summary and closes.
        /// </summary>
        private void SaveData(TransferSentStatus? status = null, TransferSentHeadInformation trans = null)
        {
           // A rejected transfer stops the save before anything is built or sent.
           if (PreSave() == false)
           {
                return;
           }
            
            var transfer = new TransferSentHeadInformation();
            // copyHeld records that trans was supplied; the response handler reads it to choose
            // the held-copy path.
            var copyHeld = false;

            // A supplied transfer is already fully built (items included) by SaveHeld and the date
            // screen, so no mapping or status change is applied to it.
            if (trans != null)
            {
                transfer = trans;
                copyHeld = true;
            }
            else
            {
                Mapper.Map(Transfer, transfer);
                

                // With no status, the one already on the model is kept.
                if (status != null)
                {
                    transfer.TransferStatus = (int)status;
                }
                // Items are mapped one by one into service item objects; an empty list sends none.
                if (Transfer.Items.Any())
                {
                    foreach (var transferSentItem in Transfer.Items)
                    {
                        var newitem = new TransferSentItemInformation();
                        Mapper.Map(transferSentItem, newitem);
                        transfer.Items.Add(newitem);
                    }
                }
            }

            // The internal number is the yard's customer prefix, trimmed, followed by the transfer
            // number; prefix "AB " and number 1042 give "AB1042".
            transfer.InternalTransferNumber = YardOptions.CustomerNumberPrefix.Trim() + transfer.TransferNumber;

            AsyncWorker.Execute(() =>
            {
                var request = new SaveTransferSentRequest { Transfer = transfer };
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, transfer.Id, this);
                return SaveTransferSent(request);

            },
                                response =>
                                {
                                    // The handler captures status and copyHeld, so the branch it
                                    // takes matches the arguments of this call.
                                    if (response.Success)
                                    {
                                        // A template save keeps the view open: it records the
                                        // number the service gave, marks the model saved and locks
                                        // it the first time, then runs any pending held copy.
                                        if (status == TransferSentStatus.HeldTemplate)
                                        {
                                            if (!copyHeld)
                                            {
                                                // The number the service assigned is written back,
                                                // so the next save builds InternalTransferNumber
                                                // from it.
                                                Transfer.TransferNumber = response.TransferNumber;
                                                if (!Transfer.IsSaved)
                                                {
                                                    Transfer.IsSaved = true;
                                                    // The lock is taken only on the first save, when the
                                                    // service has just given the transfer its Id.
                                                    LockTransfer(Transfer.Id);
                                                }

                                                if (_heldTicketCallBack != null)
                                                {
                                                    // For an unsaved template reached through Hold
                                                    // Template, this is ProcessHeldTransfer, which
                                                    // starts SaveHeld and then clears itself.
                                                    _heldTicketCallBack.Invoke();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A held copy closes the view after a status message;
                                            // a normal save shows the summary and closes.
                                            if (copyHeld)
                                            {
                                                OnHeldSaved(response);
                                            }
                                            else
                                            {
                                                // For Place On Hold and a plain Save, the summary
                                                // view opens and the editor is closed right after,
                                                // without waiting for the summary.
                                                ViewSummary();
                                                Controller.CloseViewForModel(this);
                                            }
                                        }
                                    }
                                    else if (!response.SuppressMessage)
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this);
        }

        /// <summary>
        /// Builds the held copy's service object from the open template and passes it to the date
        /// entry screen.
        /// </summary>
        private void SaveHeld()
        {
            if (PreSave() == false)
            {
                return;
            }

            var transfer = new TransferSentHeadInformation();
            // A fresh model is the target so the open template keeps its own values; the held copy
            // gets template settings without the template's Id, number or status.
            var tempModel = new TransferSentHeadDataModel(true);
            // PreSave has already rejected a null Transfer, and the template Id here is
            // Transfer.Id. ApplyTemplateToTransfer therefore takes its no-reload branch and
            // returns tempModel, never null.
            var newTransfer = ApplyTemplateToTransfer(Transfer.Id, tempModel);
            Mapper.Map(newTransfer, transfer);

            // Items are mapped into service item objects the same way SaveData does it.
            if (newTransfer.Items.Any())
            {
                foreach (var transferSentItem in newTransfer.Items)
                {
                    var newitem = new TransferSentItemInformation();
                    Mapper.Map(transferSentItem, newitem);
                    transfer.Items.Add(newitem);
                }
            }
            // The held copy is not saved here; it goes to the date entry screen first, and only a
            // confirmed date there leads to the save in GetDateResults.
            GetDate(transfer);
        }

        /// <summary>
        /// The closure passes this transfer object to GetDateResults as its obj argument, together
        /// with the date view's result.
        /// </summary>
        private void GetDate(TransferSentHeadInformation transfer)
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (obj, args) => GetDateResults(transfer, args);
            Controller.Action("Shipping", "TransferDateEntry", new { Transfer = transfer }, sinks);            
        }
        #region SET TEMPLATE
        /// <summary>
        /// Opens the summary for the saved transfer by Id and status. ViewSummaryResults closes
        /// this editor unless the summary was cancelled.
        /// </summary>
        private void ViewSummary()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ViewSummaryResults;
            Controller.Action("Shipping", "TransferSummary", new { TransferId = Transfer.Id, TransferStatus = Transfer.TransferStatus }, sinks);
        }
        private void ViewSummaryResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as TransferSummaryViewModel;

            if (result == null)
            {
                return;
            }
            if (result.IsCancel)
            {
                return;
            }

            Controller.CloseViewForModel(this);
        }
        
        private void GetTemplate()
        {
            // Templates can only be picked for a screen opened on an existing transfer.
            if (!Transfer.LoadedTransferSentHeadId.HasValue)
            {
                return;
            }
            // GetTemplateResults runs when the lookup view closes.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetTemplateResults;
            // The lookup lists only held templates.
            Controller.Action("Shipping", "TransferSentLookup", new { Status = TransferSentStatus.HeldTemplate }, sinks);
        }
        /// <summary>
        /// Ends quietly when the lookup returns another model type, is cancelled, or has no
        /// selection. Otherwise it asks before overwriting the screen.
        /// </summary>
        private void GetTemplateResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as TransferSentLookupViewModel;

            if (viewModel == null)
            {
                return;
            }

            if (viewModel.IsCancel)
            {
                return;
            }

            if (viewModel.SelectedTransfer == null)
            {
                return;
            }
            // warn user against losing info on screen.
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.WarnNewTemplateWillReplaceSettings).Text,
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ModelTemplate).Text,
                                              MessageBoxButtons.YesNo, MessageBoxImages.Warning,
                                              r =>
                                              {
                                                  // Only Yes applies the template; No leaves the
                                                  // screen as it was.
                                                  if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                  {
                                                      // The template is applied onto the live Transfer, so
                                                      // Id, TransferNumber, status, lock fields and the
                                                      // internal number stay those of the open transfer
                                                      // while everything else, items included, is
                                                      // replaced.
                                                      var transferapplied = ApplyTemplateToTransfer(viewModel.SelectedTransfer.Id, Transfer);
                                                    if(transferapplied != null){
                                                      // The returned model is Transfer itself, so this
                                                      // assignment changes no reference. It still runs the
                                                      // setter's action re-check, and NotifyChanged then
                                                      // refreshes bindings on Transfer.
                                                      Transfer = transferapplied;
                                                      NotifyChanged("Transfer");
                                                      // The message text has "<#>" replaced by the
                                                      // template's internal number, so "Applied <#>" with
                                                      // number "AB1042" shows "Applied AB1042".
                                                      StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.TemplateTransferAppliedWithParameter).Replace("<#>", viewModel.SelectedTransfer.InternalTransferNumber));
                                              }else{
                    // A null result means LoadTemplate failed. The open transfer is untouched in
                    // that case, because mapping happens only after a successful load.
                    Controller.Notification(Helper.GetTextOptionsText(TextBindingName.FailedToLoadModelTransfer), "", "");
                      }
                                                  }
                                              });
        }

        /// <summary>
        /// Assigns and Adjusts all values appropriately to new Transfer customized
        /// for that particular instance.
        /// </summary>
        private TransferSentHeadDataModel ApplyTemplateToTransfer(Guid templateId, TransferSentHeadDataModel transferApplied)
        {
            // GetTemplateResults calls this with the live Transfer as target, and SaveHeld calls
            // it with a new model. It returns the target after filling it, or null when the
            // template could not be loaded.
            TransferSentHeadDataModel transfer;

            // When the template is the open transfer itself (creating a held copy from the current
            // template), it is used as is instead of being reloaded from the service.
            if (templateId != Transfer.Id)
            {
                // Any other Id is loaded from the service through LoadTemplate, on the caller's
                // thread.
                transfer = LoadTemplate(templateId);
            }
            else
            {
                transfer = Transfer;
            }

            if (transfer != null)
            {

                // These fields belong to the one transfer being built and are never copied from
                // the template: identity, creation, numbering, status, ship and delivery dates,
                // ticket link and lock owner.
                Mapper.Map(transfer, transferApplied, new MappingOptions {ExcludedFields = new List<String>{"Id", "CreatedByUserId", "DateCreated", "TransferNumber", "DateShipped", "DateDelivered", "TransferStatus", "TicketHeadId", "LockedByUserId", "LockedOn", "LockedWorkstation", "InternalTransferNumber"}});

                // The source items are copied into a separate list first because source and target
                // can be the same object; clearing transferApplied.Items below would otherwise
                // also empty the list being read.
                var transferItems = new List<TransferSentItemDataModel>();
                transfer.Items.ToList().ForEach(transferItems.Add);


                // The target's items are cleared, so the target ends up with exactly the
                // template's items.
                transferApplied.Items.Clear();
                foreach (var transferItem in transferItems)
                {
                    // Each new item is tied to the target's yard, item list and inventory list and
                    // takes the target's Id as its head Id. The mapping below leaves that head Id
                    // in place by excluding TransferSentHeadId.
                    var item = new TransferSentItemDataModel(new TransferSentHeadDataModel.TransferHeadToItemDataModel(
                        transferApplied.YardId, transferApplied.Items, transferApplied.InventoryList))
                    {
                        TransferSentHeadId = transferApplied.Id,
                        CommodityUnitList = transferApplied.CommodityUnitList
                    };

                    // Items keep their own fresh Id and point at the transfer being built; copying
                    // them would tie the new items back to the template rows.
                    Mapper.Map(transferItem, item, new MappingOptions {ExcludedFields = new List<String>{"Id", "TransferSentHeadId"}});
                    // The unit is matched in the target's unit list by the item's UnitOfMeasureId.
                    // If nothing matches, the unit stays null.
                    item.SelectedUnit = item.CommodityUnitList.FirstOrDefault(unit => unit.Id == item.UnitOfMeasureId);

                    transferApplied.Items.Add(item);
                }

                return transferApplied;
            }

            return null;
        }
        #endregion

        #region Actions

        /// <summary>
        /// GetDate's closure passes the built transfer as obj. A missing object, a different view
        /// model or a cancel ends here without saving.
        /// </summary>
        private void GetDateResults(object obj, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as TransferDateEntryViewModel;
            var transfer = obj as TransferSentHeadInformation;

            if (transfer == null) return;

            // What is saved is viewModel.Transfer from the date screen; obj only has to be
            // present.
            if ((viewModel == null) || (viewModel.IsCancel))
            {
                return;
            }
            // save date
            SaveData(null, viewModel.Transfer);
            
        }

        /// <summary>
        /// Shows the service's number in the status message, so "&lt;#&gt;" in the text becomes
        /// "57" for transfer 57, then closes the editor.
        /// </summary>
        private void OnHeldSaved(SaveTransferSentResponse response)
        {
            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.TemplateTransferSaveForLater).Replace("<#>", response.TransferNumber.ToString()));
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Releases the lock first, then clears the session with a request that carries only the
        /// processed session. ItemIds, ModelId and SessionId come from CurrentSession.
        /// </summary>
        private void OnClose()
        {
            UnlockTransfer();
            var request = new SaveTransferSentRequest
            {
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
            };
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
        }
        #endregion
    }

}
