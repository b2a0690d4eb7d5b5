/*
 * Drives the dialog for editing one received transfer item: it loads the item's inventory and the
 * pack types, takes gross or tare weight from a scale, lets the user pick another inventory item,
 * and closes on Accept or Close. Construction runs Initialize, then LoadActions, and then with
 * data LoadData, which starts two asynchronous service calls. Scale readings come back through
 * ScaleCallback into SetScaleInput, which first re-expresses the other weight in the scale's unit,
 * then stores the new reading and the scale's unit on the item. All edits are written into
 * EditTransferRecievedItemModel.TransferReceivedItemDataModel, and Accept marks that object with
 * AcceptTransfer before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class EditTransferRecievedItemViewModel : ViewModel, IViewModelExtended
    {
        public EditTransferRecievedItemViewModel()
        {
            Initialize();
            LoadActions();
        }

        /// <summary>
        /// Chains to the parameterless constructor so labels, model and actions exist first.
        /// LoadData runs only after both item and head are set, because LoadInventory reads the
        /// item's InventoryId and the head's YardId.
        /// </summary>
        public EditTransferRecievedItemViewModel(TransferReceivedItemDataModel item,BasicTransferReceivedHeadModel transferReceivedHead) : this()
        {
            // The model holds the object ConvertToType returns, while the head is stored exactly
            // as passed.
            EditTransferRecievedItemModel.TransferReceivedItemDataModel = item.ConvertToType<TransferReceivedItemDataModel, TransferReceivedItemDataModel>();
            EditTransferRecievedItemModel.BasicTransferReceivedHeadModel = transferReceivedHead;
            LoadData();
        }

        public EditTransferRecievedItemLabels EditTransferRecievedItemLabels { get; set; }

        public EditTransferRecievedItemModel EditTransferRecievedItemModel { get; set; }

        public ViewAction InventoryLookupCommand { get; set; }

        public ViewAction TakeGrossWeightCommand { get; set; }

        public ViewAction TakeTareWeightCommand { get; set; }
        
        public void GetScaleInput(ScaleStyle scaleStyle)
        {
            // With no configured scales, the user gets a notification and no scale view is opened.
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.ThereAreNoScaleTypes),"","","",null,null,"",null,null);
                return;
            }

            // The ticket takes the transfer number with prefix "T" and the item description, and
            // the weight log reference points at the transfer head's Id. GrossOrQuantityValue
            // passes the current gross or tare value, depending on the style.
            var parameters = new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel
                {
                    TicketNumber = EditTransferRecievedItemModel.BasicTransferReceivedHeadModel.TransferNumber,
                    NumberPrefix = "T",
                    CommodityName = EditTransferRecievedItemModel.TransferReceivedItemDataModel.Description,
                    Table = "Images"
                },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel
                {
                    ReferenceType = WeightLogReferenceType.TransferReceivedHead,
                    ReferenceId = EditTransferRecievedItemModel.BasicTransferReceivedHeadModel.Id
                }
            };
            
            ScaleHelperViewModel.CallScale(parameters, ScaleCallback);
        }

        private void ScaleCallback(IViewModelExtended viewModel)
        {
            // Closing views whose model is not a ScaleViewModel are ignored, leaving the item
            // untouched.
            var scaleViewModel = viewModel as ScaleViewModel;
            if (scaleViewModel == null) return;
           
            SetScaleInput(scaleViewModel);
        }

        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            // Suppose the item is in one unit and the scale reports a reading in another. For a
            // gross reading, the existing tare is converted from the item's unit to the scale's
            // unit, and gross is set to the scale total. A tare reading does the same with gross.
            // Any other style changes only the unit. The conversion must run before
            // SetItemUnitOfMeasure, because it reads the item's old unit.
            switch (scaleViewModel.ScaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    ConvertTareWeight(EditTransferRecievedItemModel.TransferReceivedItemDataModel.TareWeight, scaleViewModel.UnitsOfMeasure);
                    SetGrossWeight(scaleViewModel.TotalWeight);
                    break;

                case ScaleStyle.Tare_Weight:
                    ConvertGrossWeight(EditTransferRecievedItemModel.TransferReceivedItemDataModel.GrossWeight, scaleViewModel.UnitsOfMeasure);
                    SetTareWeight(scaleViewModel.TotalWeight);
                    break;
            }

            // After this step gross, tare and the unit all refer to the scale's unit of measure.
            SetItemUnitOfMeasure(scaleViewModel.UnitsOfMeasure, scaleViewModel.UnitsOfMeasureId);
        }

        private void Accept()
        {
            // Close alone leaves AcceptTransfer as it was, so this flag is what separates Accept
            // from Close on the edited item.
            EditTransferRecievedItemModel.TransferReceivedItemDataModel.AcceptTransfer = true;
            Close();
        }

        private void Close()
        {
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Both unit strings must exactly match ConversionWeight member names. Enum.Parse is
        /// case-sensitive here and throws for an unknown or null name, so an unexpected unit stops
        /// the scale update.
        /// </summary>
        private decimal ConvertWeight(decimal weight, string itemUnitOfMeasure, string scaleUnitOfMeasure)
        {
            var itemUnitOfMeasureEnum = (ConversionWeight) Enum.Parse(typeof (ConversionWeight), itemUnitOfMeasure);
            var scaleUnitOfMeasureEnum = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), scaleUnitOfMeasure);

            var convertedWeight = UnitConverter.ConvertToUnit(weight, itemUnitOfMeasureEnum, scaleUnitOfMeasureEnum);
            return convertedWeight;
        }

        private static GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // The "as" cast yields null if the call returns nothing or another type. Either case
            // is replaced by a populated null response, so callers can test Success without a null
            // check.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetInventoryComboLists(request)) as GetInventoryComboListsResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryComboListsResponse>();

            return response;
        }

        private static GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // Same null handling as GetInventoryComboLists, so LoadInventory can read
            // response.Success directly.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetInventoryItem(request)) as GetInventoryItemResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryItemResponse>();

            return response;
        }

        private void SetItemUnitOfMeasure(string unitOfMeasure,Guid unitOfMeasureId)
        {
            EditTransferRecievedItemModel.TransferReceivedItemDataModel.UnitOfMeasure = unitOfMeasure;
            EditTransferRecievedItemModel.TransferReceivedItemDataModel.UnitOfMeasureId = unitOfMeasureId;
        }

        private decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            // Defaults to 0 when the item is missing or the style is neither gross nor tare.
            decimal value = 0;
            if (EditTransferRecievedItemModel.TransferReceivedItemDataModel != null)
            {
                switch (scaleStyle)
                {
                    case ScaleStyle.Gross_Weight:
                        value = EditTransferRecievedItemModel.TransferReceivedItemDataModel.GrossWeight;
                        break;
                    case ScaleStyle.Tare_Weight:
                        value = EditTransferRecievedItemModel.TransferReceivedItemDataModel.TareWeight;
                        break;
                }
            }
            return value;
        }

        private void Initialize()
        {
            EditTransferRecievedItemLabels = new EditTransferRecievedItemLabels();
            EditTransferRecievedItemModel = new EditTransferRecievedItemModel();
        }

        private void LoadActions()
        {
            // Accept and Close become the dialog's action buttons. The three commands below have
            // empty captions and are exposed as properties for the view to bind.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Accept), false, (visual, o) => Accept()));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (visual, o) => Close()));

            TakeGrossWeightCommand = new ViewAction(string.Empty, false, (visual, o) => TakeGrossWeight());
            TakeTareWeightCommand = new ViewAction(string.Empty, false, (visual, o) => TakeTareWeight());
            InventoryLookupCommand = new ViewAction(string.Empty, false, (visual, o) => InventoryLookup());

        }

        private void InventoryLookup()
        {
            var input = new ViewResultEventSinks();
            // The handler is attached before Controller.Action opens the lookup. It only acts when
            // the closed view's model is an InventoryLookupViewModel with a selected item, so
            // cancelling the lookup leaves the current inventory unchanged.
            input.ViewClosed += (sender, args) =>
            {
                if(args.ViewResult.Model is InventoryLookupViewModel)
                {
                    var model = args.ViewResult.Model as InventoryLookupViewModel;
                    var item = model.SelectedInventoryItem;

                    if (item != null)
                    {
                        //Set the Inventory Item
                        SetInventoryItem(item);
                    }
                }
            };
            // The lookup is scoped by YardOptions.YardId, while LoadInventory uses the transfer
            // head's YardId.
            Controller.Action("Shared", "InventoryLookupAll", new {YardId = YardOptions.YardId}, input);
        }

        private void LoadData()
        {
            LoadPackTypeList();
            LoadInventory();
        }

        private void LoadInventory()
        {
            // An item with no inventory assigned skips the service call, and SelectedInventory
            // keeps its default.
            if(EditTransferRecievedItemModel.TransferReceivedItemDataModel.InventoryId==Guid.Empty)
                return;

            // The request sets SkipSessionValidation to true. On success the returned
            // InventoryInformation is converted to InventoryListDataViewModel before display. On
            // failure only a status message is shown, and the item keeps its InventoryId.
            AsyncWorker.Execute((() =>
                                GetInventoryItem(new GetInventoryItemRequest {Id = EditTransferRecievedItemModel.TransferReceivedItemDataModel.InventoryId,YardId = EditTransferRecievedItemModel.BasicTransferReceivedHeadModel.YardId, SkipSessionValidation = true})),
                                response =>
                                {
                                    if (response.Success)
                                        SetInventoryItem(response.InventoryItem.ConvertToType<InventoryInformation, InventoryListDataViewModel>());
                                    else
                                    {
                                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.UnableToLocateRecord), ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                                    }
                                },
                                null, ModelStatus.Loading);
        }

        private void LoadPackTypeList()
        {
            // Only the PackType list is requested. A failed response is silent, leaving the list
            // empty from the model's constructor.
            AsyncWorker.Execute(
                () => GetInventoryComboLists(new GetInventoryComboListsRequest
                {
                    RequestList = new List<UserDefinedType>
                    {
                        UserDefinedType.PackType
                    }
                }), 
                response =>
                {
                    if (response.Success)
                    {
                        SetPackTypeList(response.PackTypes);
                        // Re-selection runs after the list is replaced, so the selection can be
                        // matched against the new items.
                        SetSelectedPackType(EditTransferRecievedItemModel.TransferReceivedItemDataModel.SelectedPackType);
                    }
                },
                null, ModelStatus.Loading);
        }

        private void SetSelectedPackType(UserDefinedComboListViewModel packType)
        {
            if (packType == null)
                return;

            // Matching is by CodeValue, not by reference, so the selection becomes the matching
            // instance from the loaded list. If no element has that code value, FirstOrDefault
            // returns null and the selection is cleared.
            var type = EditTransferRecievedItemModel.PackTypeList.Where(type2 => type2.CodeValue == packType.CodeValue);

            EditTransferRecievedItemModel.TransferReceivedItemDataModel.SelectedPackType = type.FirstOrDefault();
        }

        private void ConvertGrossWeight(decimal grossWeight, string scaleUnitOfMeasure)
        {
            var convertedWeight = ConvertWeight(grossWeight, EditTransferRecievedItemModel.TransferReceivedItemDataModel.UnitOfMeasure, scaleUnitOfMeasure);
            SetGrossWeight(convertedWeight);
        }

        private void SetGrossWeight(decimal grossWeight)
        {
            EditTransferRecievedItemModel.TransferReceivedItemDataModel.GrossWeight = grossWeight;
        }

        private void SetInventoryItem(InventoryListDataViewModel item)
        {
            // A null item is ignored and leaves the current inventory selection as it was.
            if (item != null)
            {
                EditTransferRecievedItemModel.TransferReceivedItemDataModel.InventoryId = item.Id;
                // Builds a single display tile from the item's menu text, size and colour strings.
                // BrushConverter throws on a colour string it cannot parse, which would abort the
                // selection before SelectedInventory is set.
                item.TileView = new List<InventoryListDescriptionTileModel>  
                {
                    new InventoryListDescriptionTileModel    
                    {
                         MenuText=item.MenuText,
                         Foreground= (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString(item.ForegroundColor),
                         TextSize=item.TextSize,
                         TileBackgroundBrush = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString(item.BackgroundColor)
                    }   
                };

                // SelectedInventory is assigned only after InventoryId and the tile are prepared.
                EditTransferRecievedItemModel.TransferReceivedItemDataModel.SelectedInventory = item;
            }
        }

        private void SetPackTypeList(IEnumerable<UserDefinedListValueQuickInformation> packTypeList)
        {
            // The converted list is assigned through the model's setter, which replaces the
            // collection and raises its change notification.
            EditTransferRecievedItemModel.PackTypeList = packTypeList.ConvertToObservableType<UserDefinedListValueQuickInformation, UserDefinedComboListViewModel>(null);
        }

        private void ConvertTareWeight(decimal tareWeight, string scaleUnitOfMeasure)
        {
            // Converts from the item's current unit into the scale's unit, mirroring
            // ConvertGrossWeight.
            var convertedWeight = ConvertWeight(tareWeight, EditTransferRecievedItemModel.TransferReceivedItemDataModel.UnitOfMeasure, scaleUnitOfMeasure);
            SetTareWeight(convertedWeight);
        }

        private void SetTareWeight(decimal tareWeight)
        {
            EditTransferRecievedItemModel.TransferReceivedItemDataModel.TareWeight = tareWeight;
        }

        private void TakeGrossWeight()
        {
            GetScaleInput(ScaleStyle.Gross_Weight);
        }

        private void TakeTareWeight()
        {
            GetScaleInput(ScaleStyle.Tare_Weight);
        }

        #region Implementation of IViewModelExtended

        public bool IsCancel { get; set; }

        #endregion
    }
}
