/*
 * Moves loose weight from one source inventory item to several target items, splits it by weight
 * or by percentage, and saves the result as paired inventory adjustments. Construction starts a
 * load of active inventory for the current yard. Each successful load refreshes the unit and
 * reason lists and starts a fresh Movement, which turns the editing actions on. The Move action
 * runs Calculate, then the checks in ValidateMovement and ValidateEntries, then gets a transaction
 * number and saves. MovementAdjustments turns the rows into one positive entry per target and one
 * negative source entry per target. Open instances are kept in
 * InventoryMovementObject.MultipleViewModelCollection from construction until the view closes.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Mapper = CODE.Framework.Core.Utilities.Mapper;
using InventoryAdjustmentStatus = FenlaRa.Service.Contracts.BackOffice.AdjustmentStatus;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
  /// <summary>
  /// Rows are InventoryAdjustmentDataModel instances held in Movement: FromAdjustment is the source
  /// row, ToAdjustments holds the target rows, and FromAdjustments receives the source-side entries
  /// built when saving.
  /// </summary>
  public class InventoryMultipleMovementViewModel : InventoryModel, IViewModelExtended
  {
    #region Fields

    private bool _inventorySelectEnabled = true;
    /// <summary>
    /// The date, time and operator display values are captured once, when the instance is created,
    /// and their setters raise no change notification.
    /// </summary>
    private string _entryDateShort = DateTime.Now.ToShortDateString();
    private string _entryDateTime = DateTime.Now.ToShortTimeString();
    private string _operatorDisplay = FenlaRaPrincipal.CurrentUserName;
    /// <summary>
    /// UnitList and AdjustmentReasonList raise no change notification when replaced, so
    /// LoadComboList refills these same collection instances in place.
    /// </summary>
    private ObservableCollection<UserDefinedComboListViewModel> _unitList = new ObservableCollection<UserDefinedComboListViewModel>();
    private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();
    private ObservableCollection<UserDefinedComboListViewModel> _adjustmentReasonList = new ObservableCollection<UserDefinedComboListViewModel>();
    private MultipleMovementAdjustmentDataModel _movement;
    private bool _movementsExist;
    private InventoryQuickListDataModel _selectedInventory;
    private InventoryAdjustmentDataModel _selectedAdjustment;
    private Guid? _loadedInventoryId;
    private DateTime? _loadedInventoryTime;
    private Guid? _idForCorrected;
    private Guid _adjustmentId;
    private bool _enableMovement;
    private bool _isValidMovement;

    public bool IsCancel { get; set; }

    #endregion

    #region constructor
    /// <summary>
    /// The order matters. InitializeComponents starts the inventory load and builds the actions.
    /// InitializeCloseElements registers this instance. The Closed handler unregisters it again.
    /// </summary>
    public InventoryMultipleMovementViewModel(bool isEditMovement = false)
    {
      IsEditMovement = isEditMovement;
      InitializeComponents();
      InitializeCloseElements();
      Closed += ClosedEvent;
    }
    #endregion

    #region Properties

    public ViewAction AddMaterialRowCommand { get; set; }

    public MultipleMovementAdjustmentDataModel Movement
    {
      get { return _movement; }
      set
      {
        _movement = value;
        NotifyChanged("Movement");
      }
    }

    public bool InventorySelectEnabled
    {
      get { return _inventorySelectEnabled; }
      set { _inventorySelectEnabled = value; }
    }

    public bool IsEditMovement { get; set; }
    public bool InventorySelectionOn { get; set; }

    public ViewAction FromInventoryLookupCommand { get; set; }
    public bool IsAddView;
    public bool IsMovementView;

    /// <summary>
    /// Setting this re-evaluates every action's CanExecute. Edit Movements is enabled only while it
    /// is false, and Cancel, Take Weight and Calculate only while it is true.
    /// </summary>
    public bool EnableMovement
    {
      get { return _enableMovement; }
      set
      {
        _enableMovement = value;
        NotifyChanged("EnableMovement");
        InvalidateAllActions();
      }
    }

    public string DisclaimerText { get; set; }

    public string ViewTitle { get; set; }

    public string EntryDateShort
    {
      get { return _entryDateShort; }
      set { _entryDateShort = value; }
    }

    public string EntryDateTime
    {
      get { return _entryDateTime; }
      set { _entryDateTime = value; }
    }

    public string OperatorDisplay
    {
      get { return _operatorDisplay; }
      set { _operatorDisplay = value; }
    }

    public ObservableCollection<UserDefinedComboListViewModel> UnitList
    {
      get { return _unitList; }
      set { _unitList = value; }
    }

    public ObservableCollection<InventoryQuickListDataModel> InventoryList
    {
      get { return _inventoryList; }
      set
      {
        _inventoryList = value;
        NotifyChanged("InventoryList");
      }
    }

    /// <summary>
    /// A null value is stored, but it raises neither the change notification nor the action
    /// refresh.
    /// </summary>
    public InventoryQuickListDataModel SelectedInventory
    {
      get { return _selectedInventory; }
      set
      {
        _selectedInventory = value;
        if (_selectedInventory == null) return;
        NotifyChanged("SelectedInventory");

        InvalidateAllActions();
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> AdjustmentReasonList
    {
      get { return _adjustmentReasonList; }
      set { _adjustmentReasonList = value; }
    }

    /// <summary>
    /// Calculate and FillInValues read this when the source row has no loose weight. Its weight and
    /// percentage are then used to work out the source total.
    /// </summary>
    public InventoryAdjustmentDataModel SelectedAdjustment
    {
      get { return _selectedAdjustment; }
      set
      {
        _selectedAdjustment = value;
        NotifyChanged("SelectedAdjustment");
        InvalidateAllActions();
      }
    }
    #endregion

    #region Service Calls

    /// <summary>
    /// A missing or wrongly typed reply is replaced by PopulateNullResponse, so callers always have
    /// an object to read Success and FailureInformation from.
    /// </summary>
    private static GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
    {
      GetInventoryComboListsResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryComboLists(request)) as GetInventoryComboListsResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetInventoryComboListsResponse>();
      }
      return response;
    }

    #region LoadRelated Data

    private void LoadComboList()
    {
      // Asks for commodity units and the CommodityUnit user-defined list, without yards. The
      // reply's AdjustmentReasons fill AdjustmentReasonList.
      AsyncWorker.Execute(() => GetInventoryComboLists(new GetInventoryComboListsRequest
      {
        IncludeYards = false,
        IncludeUnits = true,
        RequestList = new List<UserDefinedType> { UserDefinedType.CommodityUnit }
      }), (response) =>
      {
        // Both lists are cleared only on success, so a failed call leaves the previous entries in
        // place.
        if (response.Success)
        {
          UnitList.Clear();
          AdjustmentReasonList.Clear();
          foreach (CommodityUnitListInformation unit in response.CommodityUnits)
          {
            UnitList.Add(new UserDefinedComboListViewModel { Id = unit.Id, CodeValue = unit.Code });
          }

          foreach (UserDefinedListValueQuickInformation entry in response.AdjustmentReasons)
          {
            AdjustmentReasonList.Add(new UserDefinedComboListViewModel { Id = entry.Id, CodeValue = entry.CodeValue });
          }
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }

    #endregion

    #region Load InventoryList

    private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
    {
      // Uses the same null-response fallback as GetInventoryComboLists.
      GetInventoryListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
      }
      return response;
    }

    public void LoadInventoryList()
    {
      // The list is cleared at once, before the request runs, so it stays empty if the call fails.
      InventoryList.Clear();
      var yardList = new List<Guid> { YardOptions.YardId };
      // Only active, processing-enabled inventory of the current yard is requested.
      AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest
      {
        ActiveOnly = true,
        Yards = yardList,
        ProcessingOn = true
      }), response =>
      {
        if (response.Success)
        {
          foreach (InventoryListInformation inventory in response.InventoryItems)
          {
            // PriceUnitOfMeasure is filled from the default unit of measure as well.
            InventoryQuickListDataModel inventoryItem = new InventoryQuickListDataModel
            {
              Id = inventory.Id,
              InventoryName = inventory.PrintDescription,
              YardId = inventory.YardId,
              Code = inventory.Code,
              CumulativeLoose = inventory.CumulativeLoose,
              Price = inventory.Price,
              PriceUnitOfMeasure = inventory.DefaultUnitOfMeasure,
              DefaultUnitOfMeasure = inventory.DefaultUnitOfMeasure,
              AverageCost = inventory.AverageCost,
              TotalAvailable = inventory.TotalAvailable,
              TotalOnHand = inventory.TotalOnHand
            };

            InventoryList.Add(inventoryItem);
          }
          // Each successful load refreshes the combo lists and replaces Movement with a fresh one
          // through AddMovement, which also turns EnableMovement on.
          LoadComboList();
          AddMovement();
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }

    #endregion
    #endregion

    #region Methods
    private void InitializeComponents()
    {
      ViewTitle = "New Movement";
      DisclaimerText = @"Adjustments are applied in chronological order. The date of the adjustment can effect the available quantity and value of inventory and thereby the average cost per unit." +
             "\r\n" + "Negative weights will decrease the loose inventory, Positive weights increase loose inventory." + "\r\n" +
             "Negative $ amounts decrease inventory value, Positive $ amounts increase inventory value.";

      Reset();

      // IsEditMovement is read only here, during construction, to choose between the Edit/Cancel
      // actions and the Void action, so it is taken from the constructor.
      if (!IsEditMovement)
      {
        Actions.Add(new ViewAction("Edit Movements ", HasChanges: false, Action: (a, o) => EditMovements(), CanExecute: (a, o) => !EnableMovement, ImageUrl: "CODE.Framework-Icon-Edit"));
        Actions.Add(new ViewAction("Cancel", HasChanges: false, Action: (a, o) => Cancel(), CanExecute: (a, o) => EnableMovement, ImageUrl: "CODE.Framework-Icon-Undo"));
      }
      else
      {
        Actions.Add(new ViewAction("Void", HasChanges: false, Action: (a, o) => VoidMovement(), ImageUrl: "CODE.Framework-Icon-Undo"));
      }

      // Take Weight and Calculate follow EnableMovement. Move can run only once Movement exists
      // and has at least one target row.
      Actions.Add(new ViewAction("Take Weight", HasChanges: false, Action: (a, o) => GetScaleInput(), CanExecute: (a, o) => EnableMovement, ImageUrl: "CODE.Framework-Icon-Edit"));
      Actions.Add(new ViewAction("Calculate", HasChanges: false, Action: (a, o) => Calculate(), CanExecute: (a, o) => EnableMovement, ImageUrl: "CODE.Framework-Icon-Sync"));
      Actions.Add(new ViewAction("Move", HasChanges: false, Action: (a, o) => ValidateMovement(), CanExecute: (a, o) => Movement != null && Movement.ToAdjustments.Any(), ImageUrl: "CODE.Framework-Icon-Sort"));
      // First requires a text entry bound to InventoryAddMaterialButton and throws when there is
      // none.
      AddMaterialRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryAddMaterialButton).Text, HasChanges: false, Action: (a, o) => AddMaterial(), ImageUrl: "CODE.Framework-Icon-Add");
    }

    public void Cancel()
    {
      // The view closes only when the user answers Yes; No leaves the screen as it is.
      MessageBoxHelper.Show(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.ConfirmCancelMessage).Text,
                                        TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ConfirmCancelMessageTitle).Text, callback: x =>
                                        {
                                          if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                                            Controller.CloseViewForModel(this);
                                        },
                                        buttons: MessageBoxButtons.YesNo, icon: MessageBoxImages.Question);
    }

    private void AddMaterial()
    {
      // A target row can only be added once a source row exists.
      if (Movement.FromAdjustment == null) return;

      // New target rows copy the source row's date and time, so all rows of one movement start at
      // the same moment.
      Movement.ToAdjustments.Add(new InventoryAdjustmentDataModel(this)
      {
               UserId = FenlaRaPrincipal.CurrentUserId,
               SelectedDate = Movement.FromAdjustment.SelectedDate,
               SelectedTime = Movement.FromAdjustment.SelectedTime,
               AdjustmentType = (int)AdjustmentType.Movement,
               CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture),
               IsMovement = true
            });

      // Refreshes Move, whose CanExecute depends on ToAdjustments having rows.
      InvalidateAllActions();
    }

    public void RemoveMaterialCalled()
    {
      // Re-evaluating the actions disables Move once the last target row is gone.
      InvalidateAllActions();
    }

    private void InitializeCloseElements()
    {
      // Registers this instance in the shared collection; ClosedEvent removes it again.
      InventoryMovementObject.MultipleViewModelCollection.Add(this);
    }

    private void GetScaleInput()
    {
      if (Movement == null)
        return;
      // Without a configured scale, the user gets the no-scale text with its "<br>" markers turned
      // into line breaks, and the scale is not called.
      if (!ComputerSettings.ScaleDataList.Any())
      {
        Controller.Notification(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.NoScaleMessage).Text.Replace("<br>", Environment.NewLine));
        return;
      }
      // The source row's current loose weight is passed to the scale as the starting gross value.
      ScaleHelperViewModel.CallScale(new ScaleParameters { ScaleStyle = ScaleStyle.Gross_Weight, GrossOrQuantityValue = Movement.FromAdjustment.LooseWeight }, ScaleCallback);
    }

    private void ScaleCallback(Classes.IViewModelExtended viewModel)
    {
      ScaleViewModel scaleViewModel = viewModel as ScaleViewModel;
      // Any callback that does not come from a ScaleViewModel is ignored.
      if (scaleViewModel == null) return;

      SetScaleInput(scaleViewModel);
    }

    private void SetScaleInput(ScaleViewModel scaleViewModel)
    {
      // The scale's unit becomes both the weight unit and the cost unit of the source row.
      Movement.FromAdjustment.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
      Movement.FromAdjustment.CostUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
      Movement.FromAdjustment.LooseWeight = scaleViewModel.TotalWeight;
      // The change is raised on Movement because only properties nested inside it changed.
      NotifyChanged("Movement");
    }

    private bool Calculate()
    {
      // Calculate returns false when there is nothing to split, and ValidateMovement stops on
      // false.
      if (Movement == null)
        return false;

      // With no source weight, the split can still go ahead if SelectedAdjustment carries both a
      // weight and a percentage; FillInValues derives the source total from them.
      if (Movement.FromAdjustment.LooseWeight.Equals(decimal.Zero))
      {
        if (SelectedAdjustment == null || SelectedAdjustment.LooseWeight.Equals(decimal.Zero) || SelectedAdjustment.WeightPercentage.Equals(decimal.Zero))
        {
          Controller.Notification("Source has no weight");
          return false;
        }
      }

      // Target rows with no chosen inventory are dropped before any totals are taken.
      Movement.ToAdjustments.RemoveAll(itm => itm.SelectedInventory == null);

      FillInValues();

      // The total and the blank rows are taken after the first fill, so a row given only a weight
      // already counts with its rounded percentage.
      decimal total = Movement.ToAdjustments.Sum(itm => itm.WeightPercentage);
      var blankItems = Movement.ToAdjustments.Where(itm => itm.WeightPercentage.Equals(decimal.Zero) && itm.LooseWeight.Equals(decimal.Zero)).ToList();

      // A single blank row takes the remaining percentage, so targets at 30 and 50 leave 20 for
      // it.
      if (blankItems.Count == 1 && !total.Equals(100))
      {
        blankItems.First().WeightPercentage = 100 - total;
      }

      // When the percentages already reach 100, blank rows carry nothing and are removed. Several
      // blank rows with a total below 100 stay at zero.
      if (blankItems.Any() && total.Equals(100))
      {
        blankItems.ForEach(itm => Movement.ToAdjustments.Remove(itm));
      }

      // This pass recomputes the weight of every row that has a percentage. A row entered as 333
      // of 1000 first gets 33 percent, then a weight of 330, and a lone blank row gets 67 percent
      // and 670.
      FillInValues();

      // The source weight becomes the sum of the rounded target weights, which is the equality
      // that ValidateEntries later checks.
      Movement.FromAdjustment.LooseWeight = Movement.ToAdjustments.Sum(x => x.LooseWeight);

      return true;
    }

    private void FillInValues()
    {
      decimal loose = Movement.FromAdjustment.LooseWeight;

      // A source with no weight is derived from SelectedAdjustment as weight divided by percentage
      // times 100, rounded to 2 places, so 250 at 25 percent gives 1000.
      if (loose.Equals(decimal.Zero))
      {
        if (SelectedAdjustment == null) return;
        Movement.FromAdjustment.LooseWeight = Math.Round((SelectedAdjustment.LooseWeight / SelectedAdjustment.WeightPercentage) * 100.0m, 2);
      }

      // Rows with a percentage get that share of the source weight, rounded to 4 places, so 40
      // percent of 1000 gives 400.
      foreach (var itm in Movement.ToAdjustments.Where(itm => !itm.WeightPercentage.Equals(decimal.Zero)))
        itm.LooseWeight = Math.Round((itm.WeightPercentage / 100.0m) * Movement.FromAdjustment.LooseWeight, 4);

      // Rows with only a weight get their share as a whole-number percentage, so 333 of 1000 gives
      // 33.
      foreach (var itm in Movement.ToAdjustments.Where(itm => !itm.LooseWeight.Equals(decimal.Zero) && itm.WeightPercentage.Equals(decimal.Zero)))
        itm.WeightPercentage = Math.Round((itm.LooseWeight / Movement.FromAdjustment.LooseWeight) * 100.0m, 0);
    }

    private void AddMovement()
    {
      // Replaces any current movement with a fresh, empty one whose source row is dated now.
      Movement = new MultipleMovementAdjustmentDataModel
      {
        FromAdjustment = new InventoryAdjustmentDataModel(this)
        {
          UserId = FenlaRaPrincipal.CurrentUserId,
          SelectedDate = DateTime.Now.Date,
          SelectedTime = DateTime.Now,
          AdjustmentType = (int)AdjustmentType.Movement,
          CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture),
          IsMovement = true
        }
      };
      // Enabling the movement refreshes all actions.
      EnableMovement = true;
    }

    private void EditMovements()
    {
      // Opens the adjustment list filtered to movements of the current yard, then closes this
      // screen.
      Controller.Action("Inventory", "AdjustmentList", new
       {
         AdjustmentType = AdjustmentType.Movement,
         YardIds = new List<Guid> { YardOptions.YardId }
       });

      Controller.CloseViewForModel(this);
    }

    #region LoadRelated Data

    private static GetInventoryAdjustmentResponse GetInventoryAdjustment(GetInventoryAdjustmentRequest request)
    {
      GetInventoryAdjustmentResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryAdjustment(request)) as GetInventoryAdjustmentResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentResponse>();
      }
      return response;
    }

    private void LoadMovement()
    {
      // Fetches the movement adjustment identified by _adjustmentId.
      AsyncWorker.Execute(() => GetInventoryAdjustment(new GetInventoryAdjustmentRequest
      {
        AdjustmentId = _adjustmentId,
        AdjustmentType = (int)AdjustmentType.Movement
      }), (response) =>
      {
        // The else branch covers both a failed call and a successful one that returned no
        // adjustments.
        if (response.Success && response.InventoryAdjustments.Any())
        {
          InventoryAdjustmentInformation adjustment = response.InventoryAdjustments.First();
          // A fresh Movement is created before the fetched data is read.
          AddMovement();

          if (adjustment.FromInventoryId != null)
          {
            // When the source inventory id is present, it is copied into InventoryId of the
            // fetched entry.
            adjustment.InventoryId = adjustment.FromInventoryId.Value;
          }

          // An empty property name tells bindings that every property may have changed.
          NotifyChanged("");
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }
    #endregion
    private void ClosedEvent(object o, EventArgs e)
    {
      var item = o as InventoryMultipleMovementViewModel;

      // Undoes the registration made by InitializeCloseElements.
      InventoryMovementObject.MultipleViewModelCollection.Remove(item);
    }

    private void ValidateEntries()
    {
      // Every row, source and targets alike, must be dated no later than now and no earlier than
      // CurrentInventoryDateTime.
      if (Movement.FromAdjustment.DateOfAdjustment > DateTime.Now || Movement.FromAdjustment.DateOfAdjustment < CurrentInventoryDateTime
       || Movement.ToAdjustments.Any(adjustment => adjustment.DateOfAdjustment > DateTime.Now || adjustment.DateOfAdjustment < CurrentInventoryDateTime))
      {
        Controller.Notification("Adjustments must occur\r\nwithin current inventory \r\nmonth");
        return;
      }

      // This is an exact decimal comparison; Calculate sets the source weight to this same sum
      // beforehand.
      if (Movement.ToAdjustments.Sum(itm => itm.LooseWeight) != Movement.FromAdjustment.LooseWeight)
      {
        Controller.Notification("Sum of items weight\r\nnot equal to source");
        return;
      }

      // A transaction number is fetched and the save started only after both checks pass.
      GetNextNumber();
    }

    private void ValidateMovement()
    {
      // Calculate runs first, so the checks below see the cleaned and filled rows.
      if (!Calculate())
        return;

      // No target may be the source inventory itself.
      if (Movement.ToAdjustments.Any(itm => itm.InventoryId == Movement.FromAdjustment.InventoryId))
      {
        Controller.Notification("Cannot move inventory\r\nto itself");
        return;
      }

      if (Movement.FromAdjustment.LooseWeight < 0)
      {
        Controller.Notification("Negative movements\r\nare not allowed");
        return;
      }

      if (Movement.FromAdjustment.SelectedInventory == null)
      {
        Controller.Notification("Select a source\r\ninventory");
        return;
      }

      // Moving more than the source's TotalOnHand needs confirmation. OK continues to
      // ValidateEntries from the callback, and the return below keeps the direct path from running
      // it a second time.
      if (Movement.FromAdjustment.LooseWeight > Movement.FromAdjustment.SelectedInventory.TotalOnHand)
      {
        MessageBoxHelper.Show("This movement will cause " + Movement.FromAdjustment.SelectedInventory.InventoryName + " to go negative. Move Anyway?", "Negative Inventory",
                              MessageBoxButtons.OkCancel, MessageBoxImages.Question, (result) =>
                              {
                                if (result.ModelMessageBox.Result == MessageBoxResults.Ok)
                                {
                                  ValidateEntries();
                                }

                              });
        return;
      }

      ValidateEntries();
    }

    /// <summary>
    /// Each target yields a positive entry plus a source-side entry that is later negated. A 1000
    /// split into 400 and 600 gives +400 and +600 on the targets and -400 and -600 on the source.
    /// </summary>
    private List<InventoryAdjustmentInformation> MovementAdjustments()
    {
      var response = new List<InventoryAdjustmentInformation>();

      InventoryAdjustmentDataModel baseAdjustment = Movement.FromAdjustment;

      foreach (var toInventory in Movement.ToAdjustments)
      {
        // The source-side entry copies the target row's weights, cost and dates, takes the
        // source's inventory, code and description, and is marked Closed. It records the target's
        // Id so the two can be paired.
        var newFromAdjustment = new InventoryAdjustmentDataModel(null)
        {
          InventoryId = Movement.FromAdjustment.InventoryId,
          InventoryTransactionId = Guid.Empty,
          AdjustmentType = toInventory.AdjustmentType,
          AdjustmentStatus = (int)InventoryAdjustmentStatus.Closed,
          AdjustmentDescription = toInventory.AdjustmentDescription,
          LooseWeight = toInventory.LooseWeight,
          PackWeight = toInventory.PackWeight,
          NetWeight = toInventory.NetWeight,
          UnitOfMeasure = toInventory.UnitOfMeasure,
          WeightUnitDisplay = "Weight In",
          Cost = toInventory.Cost,
          CostUnitOfMeasure = toInventory.CostUnitOfMeasure,
          AverageCost = toInventory.AverageCost,
          UserId = toInventory.UserId,
          DateOfAdjustment = toInventory.DateOfAdjustment,
          EntryDate = toInventory.EntryDate,
          IsManualCostOverride = toInventory.IsManualCostOverride,
          Code = Movement.FromAdjustment.Code,
          PrintDescription = Movement.FromAdjustment.PrintDescription,
          ToInventoryAdjustmentId = toInventory.Id
        };

        Movement.FromAdjustments.Add(newFromAdjustment);
      }

      // All entries are saved in the yard's default scale unit, pounds or tons.
      ConversionWeight scaleWeight = YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB ? ConversionWeight.LB : ConversionWeight.Tons;
      // The source row's UnitOfMeasure must be the name of a ConversionWeight member, or
      // Enum.Parse throws. Every weight is converted from this unit.
      var unit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), baseAdjustment.UnitOfMeasure);

      foreach (var toInventory in Movement.ToAdjustments)
      {
        // Finds the source-side entry that the first loop made for this target.
        InventoryAdjustmentDataModel fromInventory = Movement.FromAdjustments.First(itm => itm.ToInventoryAdjustmentId == toInventory.Id);

        if (fromInventory == null) continue;

        toInventory.UnitOfMeasure = scaleWeight.ToString();
        toInventory.CostUnitOfMeasure = scaleWeight.ToString();
        // Every entry takes the source row's description, and a null description is saved as an
        // empty string.
        toInventory.AdjustmentDescription = baseAdjustment.AdjustmentDescription;
        toInventory.LooseWeight = UnitConverter.ConvertToUnit(toInventory.LooseWeight, unit, scaleWeight);

        if (toInventory.AdjustmentDescription == null) toInventory.AdjustmentDescription = string.Empty;
        var z = new InventoryAdjustmentInformation();

        // Mapper copies the row into the service contract. The target is then linked back to its
        // source-side entry and marked as a manual cost override.
        Mapper.Map(toInventory, z);
        z.IsManualCostOverride = true;
        z.FromInventoryAdjustmentId = fromInventory.Id;
        response.Add(z);
      }

      // Source-side entries are appended after all the target entries.
      foreach (InventoryAdjustmentDataModel fromInventory in Movement.FromAdjustments)
      {
        fromInventory.AdjustmentDescription = baseAdjustment.AdjustmentDescription;
        // The sign is flipped before unit conversion, so source entries take weight out of
        // inventory.
        fromInventory.LooseWeight = (-1 * fromInventory.LooseWeight);
        fromInventory.Cost = fromInventory.Cost;
        fromInventory.UnitOfMeasure = scaleWeight.ToString();
        fromInventory.CostUnitOfMeasure = scaleWeight.ToString();
        fromInventory.LooseWeight = UnitConverter.ConvertToUnit(fromInventory.LooseWeight, unit, scaleWeight);

        if (fromInventory.AdjustmentDescription == null) fromInventory.AdjustmentDescription = string.Empty;
        var z = new InventoryAdjustmentInformation();
        Mapper.Map(fromInventory, z);
        response.Add(z);
      }

      return response;
    }

    private void GetNextNumber()
    {
      // Each saved movement gets the next InventoryAdjustment number.
      SaveMovement(Helper.GetNextNumber(NextNumberType.InventoryAdjustment));
    }

    #region Service Calls
    private static SaveInventoryAdjustmentsResponse SaveInventoryAdjustments(SaveInventoryAdjustmentsRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInventoryAdjustments(request)) as SaveInventoryAdjustmentsResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentsResponse>();
      }
      return response;
    }
    #endregion

    private void SaveMovement(long transactionNumber = 0, bool voidItems = false)
    {
      // The void path passes 0 as the transaction number.
      var request = new SaveInventoryAdjustmentsRequest { TransactionNumber = transactionNumber };
      // The source name is read now because Reset, in the success callback, sets Movement to null.
      string fromItem = Movement.FromAdjustment.SelectedInventory.InventoryName;

      // The entries are built before the asynchronous save starts, while Movement still holds the
      // rows.
      request.InventoryAdjustments = MovementAdjustments();

      // Clears the screen only once the save succeeds. The inventory list is then reloaded a
      // second time.
      AsyncWorker.Execute(() => SaveInventoryAdjustments(request), (response) =>
      {
        if (response.Success)
        {
          Reset();
          if (voidItems)
          {
            StatusMessageHelper.Show("Inventory movements have been voided.");
            Controller.CloseViewForModel(this);
          }
          else
          {
            StatusMessageHelper.Show("Inventory " + fromItem + " has been moved.");
          }

          ResetInventoryList();
        }
        else
        {
          // A '#' in the failure text marks a line break. Nothing is reset, so the rows stay on
          // screen.
          MessageBoxHelper.Show(response.FailureInformation.Replace("#", "\r\n"), "", MessageBoxButtons.Ok, MessageBoxImages.Error);
        }
      });
    }

    private void VoidMovement()
    {
      // Voiding sends the current rows through the same save path with no transaction number, and
      // closes the view on success.
      SaveMovement(0, true);
    }

    #region Reset
    private void Reset()
    {
      // The load runs asynchronously, so the two lines below take effect first and the load's
      // callback later creates a new movement.
      ResetInventoryList();
      Movement = null;
      EnableMovement = false;
    }

    private void ResetInventoryList()
    {
      LoadInventoryList();
    }

    #endregion

    private void PreviewAdjustmentReport(string transactionNo)
    {
      // Previews the internal InventoryAdjustmentsReport, filtered by a hidden TransactionNumber
      // parameter.
      Guid reportId = Helper.LoadInternalReport("InventoryAdjustmentsReport").ReportId;

      var parameters = new List<ReportParameterViewModel>
      {
        new ReportParameterViewModel
        {
          ParameterName = "TransactionNumber",
          TextValue = transactionNo,
          IsFilter = true,
          ParameterType = ReportParameterControlTypes.NotVisible
        }
      };
      Helper.PreviewReportById(reportId, parameters);
    }

    #endregion
  }
}
