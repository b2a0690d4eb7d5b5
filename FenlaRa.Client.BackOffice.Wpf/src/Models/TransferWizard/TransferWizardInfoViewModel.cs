/*
 * Drives the information page of a transfer wizard, where a sent transfer's yards, unit, bill of
 * lading, shipment options and items are edited before saving. Construction takes the transfer and
 * pack list from the wizard data and starts a chain of asynchronous loads. Yards load first, then
 * the unit and bill of lading combo lists, and then, if the wizard data names a transfer to load,
 * that transfer and its pack list, so each step can resolve its selections against lists the step
 * before filled. A template command opens a transfer lookup and, on confirmation, copies the
 * chosen transfer's header and items into the current one while keeping its identity, status and
 * lock fields. Update saves the transfer through the back office service and, on the first
 * successful save, locks it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using AsyncWorker = CODE.Framework.Wpf.Mvvm.AsyncWorker;
using MessageBoxButtons = CODE.Framework.Wpf.Mvvm.MessageBoxButtons;
using MessageBoxImages = CODE.Framework.Wpf.Mvvm.MessageBoxImages;
using ViewAction = CODE.Framework.Wpf.Mvvm.ViewAction;
using ViewResultEventSinks = CODE.Framework.Wpf.Mvvm.ViewResultEventSinks;
using ModelStatus = CODE.Framework.Wpf.Mvvm.ModelStatus;
using ApplicationStatus = CODE.Framework.Wpf.Mvvm.ApplicationStatus;
using ViewResultEventArgs = CODE.Framework.Wpf.Mvvm.ViewResultEventArgs;
using MessageBoxResult = CODE.Framework.Wpf.Mvvm.MessageBoxResult;
using TransferSentStatus = FenlaRa.Service.Contracts.BackOffice.TransferSentStatus;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    /// <summary>
    /// Wizard page for the transfer header: it reports itself as the Information page, never
    /// reports itself as skippable, and its labels are read from TextOptions.TextList by binding
    /// code.
    /// </summary>
    public class TransferWizardInfoViewModel : TransferWizardPageViewModelBase
    {
        public delegate void CloseHandler(object o, EventArgs a);

        #region Fields
        /// <summary>
        /// Transfer being edited; the shown code assigns it only in the constructor and afterwards
        /// changes it in place through the yard, combo list and template steps.
        /// </summary>
        private TransferSentHeadDataModel _transfer;

        /// <summary>
        /// Enum entries for binding, built once per page instance and exposed read-only through
        /// InventoryTagPrintOptionList.
        /// </summary>
        private readonly List<EnumsForBinding<InventoryTagPrintOptionType>> 
            _inventoryTagPrintOptionList = EnumSupport.GetEnumForBinding<InventoryTagPrintOptionType>();

        private readonly List<EnumsForBinding<ContractShipmentType>> 
            _shipmentTypeList = EnumSupport.GetEnumForBinding<ContractShipmentType>();

        /// <summary>
        /// These lists start empty and are filled by appending in the async completions, so
        /// bindings see additions through collection change events; lookups by Id against them find
        /// nothing until they are filled.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _billOfLadingList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _unitList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();
        #endregion
        #region CTOR
        public TransferWizardInfoViewModel(TransferWizardInfoDataModel info)
            : base(info)
        {
            // Transfer and Packlist must be set before LoadYardList starts, because its completion
            // writes Transfer.YardId and the combo list step that follows sets defaults on
            // Transfer.
            Transfer = info.Transfer;
            Packlist = info.PackList;
            LoadYardList();

            // The command caption comes from text options; First throws if no entry has the
            // TransferGetTemplateTile code, which would make construction fail.
            GetTemplateCmd = new ViewAction(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferGetTemplateTile).Text,
                    false,
                    (a, o) => GetTemplate());
        }
        #endregion

        #region Public Methods

        //Detail Statics

        public string FactorFreightChargeDisplay
        {
            // Each label getter looks its text up again on every read with First, which throws
            // InvalidOperationException when TextList holds no entry for the binding code.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferFactorFreightDisplay).Text; }
        }

        public string InventoryTagsPrintDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncomingTicketInventoryTagsPrintDisplay).Text; }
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
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillOfLadingNumber).Text; }
        }

        public string ShipmentTypeDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentType).Text; }
        }

        public string TransferInfoDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferInformation).Text; }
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

        //Address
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
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text; }
        }

        public string CityStateZipDisplay
        {
            // Joins the three labels with single spaces, so City, State and Zip labels read "City
            // State Zip".
            get { return string.Concat(CityDisplay, " ", StateDisplay, " ", ZipDisplay); }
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
            // Appends " #" to the booking number label, so a label of "Booking Number" reads
            // "Booking Number #".
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BookingNumber).Text + " #"; }
        }

        public string TareDisplay
        {
            // Combines the tare label and the weight unit abbreviation with a space, for example
            // "Tare" and "lb" give "Tare lb".
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.WeightUnitAbbreviation).Text; }
        }

        //EOF Detail Statics

        public ViewAction GetTemplateCmd { get; set; }

        public TransferPackListHeadDataModel Packlist { get; set; }

        public TransferSentHeadDataModel Transfer
        {
            get { return _transfer; }
            set { _transfer = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> UnitList
        {
            get { return _unitList; }
            set { _unitList = value; }
        }

        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get { return _yardCollection; }
            set
            {
                // Unlike the other list setters, this one raises a change notification, so
                // replacing the whole collection refreshes bindings.
                _yardCollection = value;
                NotifyChanged("YardCollection");
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> BillOfLadingList
        {
            get { return _billOfLadingList; }
            set { _billOfLadingList = value; }
        }

        public List<EnumsForBinding<ContractShipmentType>> ShipmentTypeList
        {
            get { return _shipmentTypeList; }
        }

        public List<EnumsForBinding<InventoryTagPrintOptionType>> InventoryTagPrintOptionList
        {
            get { return _inventoryTagPrintOptionList; }
        }

        public override WizardPageType PageType
        {
            get { return WizardPageType.Information; }
        }

        internal override ContractShipmentType DataRelatedShipmentType
        {
            // Reads ShipmentType from Transfer, which LoadComboLists defaults to
            // DomesticTruckBolCopy once the lists arrive.
            get { return Transfer.ShipmentType; }
        }

        public event CloseHandler OnClose;
        private void Close()
        {
            // Raises OnClose with this page as sender.
            OnClose(this, new EventArgs());
        }

        public override string DisplayName
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferInformation).Text; }
        }

        public override long TransferNumber
        {
            get
            {
                // Reflects the number on Transfer, which SaveData replaces with the number the
                // service returns.
                return Transfer.TransferNumber;
            }
        }

        internal override bool IsValid()
        {
            // Requires non-empty source yard, destination yard, unit of measure and creating user,
            // and distinct yards; for example YardId and ToYardId set to the same yard fail even
            // with every other Id filled.
            return Transfer.YardId != Guid.Empty && Transfer.ToYardId != Guid.Empty && Transfer.UnitOfMeasureId != Guid.Empty && Transfer.CreatedByUserId != Guid.Empty && Transfer.YardId != Transfer.ToYardId;
        }

        internal override bool CanSkip()
        {
            return false;
        }

        internal override bool Update()
        {
            // Saving is this page's update, so the result is SaveData's, which on a first save is
            // the result of locking the transfer.
            return SaveData();
        }

        internal override void Refresh()
        {
        }
        #endregion
        #region Transfer Templates

        private void GetTemplate()
        {
            // Opens the Shipping TransferSentLookup view filtered to the NothingUnloaded status
            // and wires GetTemplateResults to run when that view closes.
            var events = new ViewResultEventSinks();
            events.ViewClosed += GetTemplateResults;
            CODE.Framework.Wpf.Mvvm.Controller.Action("Shipping", "TransferSentLookup", new TransferSentStatus[] { TransferSentStatus.NothingUnloaded }, events);
        }

        private void GetTemplateResults(object sender, ViewResultEventArgs args)
        {
            var vm = args.ViewResult.Model as TransferSentLookupViewModel;

            // Nothing happens if the closed view's model is not a TransferSentLookupViewModel, was
            // cancelled or has no selected transfer.
            if (vm == null || vm.IsCancel) return;
            
            if (vm.SelectedTransfer == null) return;

            // Asks for confirmation with Yes, No and Cancel buttons; only Yes loads the template,
            // while No or Cancel leave Transfer untouched.
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LoadSelectedTransferMessage).Text,
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferGetTemplateTile).Text, MessageBoxButtons.YesNoCancel, MessageBoxImages.Question, x =>
                {
                    if (x.ModelMessageBox.Result == CODE.Framework.Wpf.Mvvm.MessageBoxResults.Yes)
                    {
                        // LoadTemplate calls the service synchronously inside the message box
                        // callback and returns null on failure, which leads to the NoTransfer
                        // notification below.
                        var newTransfer = LoadTemplate(vm.SelectedTransfer.Id);
                        if (newTransfer != null)
                        {
                            // Copies the template header onto the current transfer but excludes
                            // identity, creation, numbering, shipping and delivery dates, status,
                            // ticket, lock and saved fields, so the current transfer keeps its own
                            // record, lock and save state.
                            Mapper.Map(newTransfer, Transfer, new CODE.Framework.Core.Utilities.MappingOptions
                            {
                                ExcludedFields = new List<string>
                                {
                                    "Id", "CreatedByUserId", "DateCreated", "TransferNumber",
                                    "DateShipped", "DateDelivered", "TransferStatus",
                                    "TicketHeadId", "LockedByUserId", "LockedOn", "LockedWorkstation",
                                    "InternalTransferNumber", "IsSaved"
                                }
                            });
                            // Snapshots the template items into a separate list before
                            // Transfer.Items is cleared, so the loop below works from a fixed set.
                            var newItems = new List<TransferSentItemDataModel>();
                            newTransfer.Items.ToList().ForEach(newItems.Add);
                            Transfer.Items.Clear();
                            foreach (var newItem in newItems)
                            {
                                // Each new item is built against the current transfer's yard, item
                                // collection and inventory list and pointed at the current
                                // transfer's Id; the mapping then excludes Id and
                                // TransferSentHeadId so the template's identifiers do not
                                // overwrite those links.
                                var item = new TransferSentItemDataModel(new TransferSentHeadDataModel.TransferHeadToItemDataModel(Transfer.YardId, Transfer.Items, Transfer.InventoryList))
                                {
                                    TransferSentHeadId = Transfer.Id,
                                    CommodityUnitList = Transfer.CommodityUnitList
                                };
                                Mapper.Map(newItem, item, new CODE.Framework.Core.Utilities.MappingOptions
                                {
                                    ExcludedFields =
                                        new List<string>() {"Id", "TransferSentHeadId"}
                                });
                                Transfer.Items.Add(item);
                            }
                            // Items were replaced in place, so a notification for Transfer
                            // refreshes bindings; the status text then substitutes the template's
                            // internal transfer number for the <#> placeholder.
                            NotifyChanged("Transfer");
                            StatusMessageHelper.Show(
                                Helper.GetTextOptionsText(TextBindingName.LoadedTransferTemplate).Replace("<#>",
                                    vm.SelectedTransfer.InternalTransferNumber));
                        }
                        else
                        {
                            CODE.Framework.Wpf.Mvvm.Controller.Notification(Helper.GetTextOptionsText(TextBindingName.NoTransfer));
                        }
                    }
                }, 15);
        }

        private static GetTransferSentResponse GetTransferSent(GetTransferSentRequest request)
        {
            // Each service wrapper casts the call's result to the expected response type and, when
            // that yields null, falls back to ServiceHelper.PopulateNullResponse, so callers can
            // read Success without a null check.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTransferSent(request))
                as GetTransferSentResponse ?? ServiceHelper.PopulateNullResponse<GetTransferSentResponse>();
        }

        private TransferSentHeadDataModel LoadTemplate(Guid id)
        {
            // Builds a separate copy of another transfer for use as a template; the model stays
            // null, and null is returned, when the service reports failure.
            TransferSentHeadDataModel model = null;

            var request = new GetTransferSentRequest { TransferId = id, IncludePackList = true};
            // The session is processed against the template's Id, not the current transfer's.
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);
            var response = GetTransferSent(request);

            if (response.Success)
            {
                model = new TransferSentHeadDataModel(false);
                Mapper.Map(response.Transfer, model);
                // Marked saved because it came from the service; GetTemplateResults excludes
                // IsSaved when copying, so this flag does not reach Transfer.
                model.IsSaved = true;
                model.CarrierCompany = response.Transfer.CarrierName;

                //Select the value from the list
                model.SelectedUnit = Transfer.CommodityUnitList.FirstOrDefault(unit => unit.Id == response.Transfer.UnitOfMeasureId);
                //Select the bill of lading
                model.SelectedBillOfLading = BillOfLadingList.FirstOrDefault(itm => itm.Id == response.Transfer.BillOfLadingNameUdlvId);
                //Select the to yard
                model.SelectedToYard = YardCollection.FirstOrDefault(itm => itm.Id == response.Transfer.ToYardId);

                if (Transfer.SelectedToYard != null)
                {
                    Transfer.DestinationYardName = Transfer.SelectedToYard.Name;
                }

                foreach (var itemInformation in response.Transfer.Items)
                {
                    // Template items are created without a head link and share UnitList and the
                    // current transfer's inventory list; GetTemplateResults later rebuilds them
                    // against the current transfer.
                    var i = new TransferSentItemDataModel(null)
                    {
                        CommodityUnitList = UnitList,
                        InventoryList = Transfer.InventoryList,
                    };
                    Mapper.Map(itemInformation, i);
                    model.Items.Add(i);
                }
            }
            else if (!response.SuppressMessage)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return model;
        }
        #endregion
        #region Yard Methods

        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request))
                as GetYardListResponse ?? ServiceHelper.PopulateNullResponse<GetYardListResponse>();
        }

        public void LoadYardList()
        {
            // Requests only active yards; the second delegate receives the response the first
            // delegate returns, and the page status is Init while it runs.
            AsyncWorker.Execute(() => GetYardList(new GetYardListRequest
            {
                ActiveOnly = true
            }), response =>
            {
                if (response.Success)
                {
                    // Drops disabled yards and keeps the first entry for each Id, so Ids A, B, A
                    // with none disabled add A and B once each.
                    response.Yards.Where(y => !y.IsDisabled)
                        .GroupBy(y => y.Id)
                        .Select(y => y.First())
                        .ToList()
                        .ForEach(yardinfo =>
                        {
                            var yard = new YardListDataViewModel();
                            Mapper.Map(yardinfo, yard);
                            YardCollection.Add(yard);
                            // The yard matching YardOptions.YardId becomes the transfer's source
                            // yard; if none matches, YardId keeps its prior value.
                            if (yard.Id == YardOptions.YardId)
                                Transfer.YardId = yard.Id;
                        });
                    // Combo lists load only after yards succeed, so a yard failure leaves units,
                    // bill of lading types and any requested transfer unloaded.
                    LoadComboLists();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Init);
        }
        #endregion
        #region Contract Services

        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractComboLists(request))
                as GetContractComboListsResponse ?? ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
        }

        private void LoadComboLists()
        {
            // Requests commodity units and the BillOfLadingName user-defined list in one call.
            AsyncWorker.Execute(() => GetContractComboLists(new GetContractComboListsRequest
            {
                IncludeUnits = true,
                RequestList = new List<UserDefinedType>
                {
                    UserDefinedType.BillOfLadingName
                }
            }), (response) =>
            {
                if (response.Success)
                {
                    //Unit list
                    foreach (var unit in response.CommodityUnits)
                    {
                        UnitList.Add(new UserDefinedComboListViewModel
                        {
                            Id = unit.Id,
                            CodeValue = unit.Code
                        });
                    }
                    //Bill of Lading
                    foreach (var bol in response.BillOfLadingTypes)
                    {
                        BillOfLadingList.Add(new UserDefinedComboListViewModel
                        {
                            Id = bol.Id,
                            CodeValue = bol.CodeValue
                        });
                    }
                    // Gives Transfer the unit list, then preselects the unit whose code equals
                    // YardOptions.DefaultScaleWeight as text; with no match SelectedUnit is null.
                    Transfer.CommodityUnitList = UnitList;
                    // ReSharper disable once PossibleNullReferenceException
                    Transfer.SelectedUnit = Transfer.CommodityUnitList.FirstOrDefault(nt => nt.CodeValue == YardOptions.DefaultScaleWeight.ToString());
                    //Default shipment type
                    Transfer.ShipmentType = ContractShipmentType.DomesticTruckBolCopy;
                    //Default inventory tag print option
                    Transfer.InventoryTagPrintOption = InventoryTagPrintOptionType.OneAtATime;
                    // Defaults are set before the optional load, so a loaded transfer's mapped
                    // values replace them; with no LoadedTransferSentHeadId the new transfer keeps
                    // the defaults.
                    if (Info.Transfer.LoadedTransferSentHeadId != null)
                    {
                        LoadTransfer(Info.Transfer.LoadedTransferSentHeadId.Value);
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Init);
        }

        private void LoadTransfer(Guid id)
        {
            AsyncWorker.Execute(() =>
            {
                // Fetches the transfer together with its pack list, processing the session for
                // that transfer's Id before the call.
                var request = new GetTransferSentRequest {TransferId = id, IncludePackList = true};
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);
                return GetTransferSent(request);
            }, response =>
            {
                if (response.Success)
                {
                    LoadTransferImplementation(response);
                }
                else if (!response.SuppressMessage)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Init);
        }

        private void LoadTransferImplementation(GetTransferSentResponse response)
        {
            // Writes into the wizard's Info data; UnitList, BillOfLadingList and YardCollection
            // must already be filled, as they are when called from the LoadComboLists completion,
            // or the selections below come back null.
            var transfer = Info.Transfer;
            var pack = Info.PackList;

            Mapper.Map(response.Transfer, transfer);
            // Marked saved, so a later SaveData does not lock again, since it locks only when
            // IsSaved is false.
            transfer.IsSaved = true;
            transfer.CarrierCompany = response.Transfer.CarrierName;
            transfer.CommodityUnitList = UnitList;
            //Select the value from the list
            transfer.SelectedUnit = transfer.CommodityUnitList.FirstOrDefault(unit => unit.Id == response.Transfer.UnitOfMeasureId);
            //Select the bill of lading
            transfer.SelectedBillOfLading = BillOfLadingList.FirstOrDefault(itm => itm.Id == response.Transfer.BillOfLadingNameUdlvId);
            //Select the to yard
            transfer.SelectedToYard = YardCollection.FirstOrDefault(itm => itm.Id == response.Transfer.ToYardId);
            if (transfer.SelectedToYard != null)
            {
                Info.Transfer.DestinationYardName = Info.Transfer.SelectedToYard.Name;
            }
            transfer.TimeExpectedDate = response.Transfer.ExpectedDate; //emulate date/time-only picker
            transfer.DayExpectedDate = response.Transfer.ExpectedDate;
            // Loaded items have no head link and share UnitList and the transfer's inventory list.
            foreach (var itemInformation in response.Transfer.Items)
            {
                var i = new TransferSentItemDataModel(null)
                {
                    InventoryList = transfer.InventoryList,
                    CommodityUnitList = UnitList,
                };
                Mapper.Map(itemInformation, i);
                transfer.Items.Add(i);
            }
            // Pack list data may be absent from the response; when present, header fields are
            // mapped, and for each item the nested PackInfo is mapped separately and
            // PacksInInventory is converted to PackListPackModel entries.
            if (response.PackList != null)
            {
                Mapper.Map(response.PackList, pack);
                foreach (var information in response.PackList.Items)
                {
                    var item = new TransferPackListItemDataModel();
                    Mapper.Map(information, item);
                    Mapper.Map(information.PackInfo, item.PackInfo);
                    item.PacksInInventory = information.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();
                    pack.Items.Add(item);
                }
            }
            NotifyChanged("");
        }

        private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
        {
            // View-closed callback of an admin override view, with the fetched response passed as
            // parameter; any other parameter or model type ends it with no action.
            var response = parameter as GetTransferSentResponse;
            if (response == null) return;
            var model = args.ViewResult.Model as OverrideViewModel;
            if (model == null) return;
            // With permission it locks the current transfer and then applies the response;
            // otherwise it notifies and closes this page's view.
            if (model.Permission)
            {
                LockTransfer(Transfer.Id);
                LoadTransferImplementation(response);
            }
            else
            {
                CODE.Framework.Wpf.Mvvm.Controller.Notification("Transfer could not be unlocked.");
                CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
            }
        }
        #endregion
        #region Locking
        private static LockTransferSentResponse LockTransferSent(LockTransferSentRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.LockTransferSent(request))
                as LockTransferSentResponse ?? ServiceHelper.PopulateNullResponse<LockTransferSentResponse>();
        }

        private bool LockTransfer(Guid transferId)
        {
            // Returns true when the service grants the lock; otherwise it shows the failure and
            // returns false, which SaveData passes on as its result on a first save.
            var response = LockTransferSent(new LockTransferSentRequest { TransferSentId = transferId});

            if (response.Success) return true;

            MessageBoxHelper.ShowError(response.FailureInformation);
            return false;
        }
        #endregion
        #region Saving

        private static SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTransferSent(request))
                as SaveTransferSentResponse ?? ServiceHelper.PopulateNullResponse<SaveTransferSentResponse>();
        }

        private bool SaveData()
        {
            // Maps the header into a service contract object, then converts each item into a
            // TransferSentItemInformation added to it.
            var model = new TransferSentHeadInformation();
            Mapper.Map(Transfer, model);
            if (Transfer.Items.Any())
            {
                foreach (TransferSentItemDataModel td in Transfer.Items)
                {
                    // Items with a known average cost but no cost get their total cost calculated
                    // before mapping; items with zero average cost are sent as they are.
                    if (!td.AverageCost.Equals(decimal.Zero))
                    {
                        if (td.Cost.Equals(decimal.Zero))
                        {
                            td.CalculateTotalCost();
                        }
                    }

                    TransferSentItemInformation item = new TransferSentItemInformation();
                    Mapper.Map(td, item);
                    model.Items.Add(item);
                }
            }
            // The internal number is the trimmed customer number prefix followed by the transfer
            // number held before saving; for example prefix " TR " and number 42 give "TR42".
            model.InternalTransferNumber = YardOptions.CustomerNumberPrefix.Trim() + model.TransferNumber;
            var request = new SaveTransferSentRequest { Transfer = model};
            // The session is processed for the header's Id before the save call.
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, model.Id, this);
            var response = SaveTransferSent(request);

            if (response.Success)
            {
                // The service's number replaces the local one and is announced so bound fields
                // refresh.
                Transfer.TransferNumber = response.TransferNumber;
                NotifyChanged("TransferNumber");
                // Only the first successful save locks the transfer, and the lock result then
                // decides Update's result: a saved transfer that fails to lock still returns
                // false.
                if (!Transfer.IsSaved)
                {
                    Transfer.IsSaved = true;
                    return LockTransfer(Transfer.Id);
                }
                return true;
            }
            // On failure an error is shown unless the response asks to suppress it, and false is
            // returned either way.
            if (!response.SuppressMessage)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return false;
        }
        #endregion
    }
}
