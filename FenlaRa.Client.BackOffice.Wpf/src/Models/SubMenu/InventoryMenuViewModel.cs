using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
  /// <summary>
  ///   InventoryMenuViewModel 
  /// </summary>
  public class InventoryMenuViewModel : FenlaRa.Client.BackOffice.Wpf.Classes.TouchActionViewModel,FenlaRa.Client.BackOffice.Wpf.Classes.IViewModelExtended
  {
    #region Constructor

    /// <summary>
    ///     Initializes a new instance of the <see cref="InventoryMenuViewModel" /> class.
    /// </summary>
    public InventoryMenuViewModel()
    {
      // License and role flags must be set before InitializeButtons, which adds the roll actions
      // only when _canRollInventory is true. Loading permissions later would leave those actions
      // missing for this view's lifetime.
      LoadLicenseModule();
      LoadRolePermissions();
      // ResetMain starts the pack-count timers and the camera list. It runs before the menu id is
      // set and has no dependence on it.
      ResetMain();
      // MenuId must be set before LoadTouchActionButtons, which does nothing while MenuId is
      // Guid.Empty. With no configured inventory menu, no touch buttons load.
      if(Classes.ComputerSettings.InventoryMenuId.HasValue)
        MenuId = Classes.ComputerSettings.InventoryMenuId.Value;
      LoadTouchActionButtons();
      InitializeButtons();
      Closed += delegate { OnClose(); };
      // The roll check runs after the view is fully set up. Choosing Cancel in the warning closes
      // this view. Any other choice keeps it open.
      if (!Classes.Helper.CheckInventoryRoll().Success)
      {
        MessageBoxHelper.ShowWarning(
          "Last inventory roll was over 2 months ago. Inventory roll is overdue and system performance may be affected.", "Roll Inventory Disclaimer", MessageBoxButtons.OKCancel,
          delegate(CODE.Framework.Wpf.Mvvm.MessageBoxResult a)
            {
              if (a.ModelMessageBox.Result == MessageBoxResults.Cancel)
              {
                Controller.CloseViewForModel(this);
              }
            }, 15);
      }
    }

    #endregion


    #region Properties

    /// <summary>
    ///     Gets or sets the action for the Adjust Inventory button on the menu.
    /// </summary>
    /// <value>The adjust inventory command.</value>
    public ViewAction AdjustInventoryCmd { get; set; }

    /// <summary>
    /// Gets the available display.
    /// </summary>
    /// <value>The available display.</value>
    public string AvailableDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Available); }
    }

    /// <summary>
    ///     Gets or sets the action for the Available Packs button on the menu.
    /// </summary>
    /// <value>The available packs command.</value>
    public ViewAction AvailablePacksCmd { get; set; }
    /// <summary>
    /// Gets or sets the receive transfers command.
    /// </summary>
    /// <value>
    /// The receive transfers command.
    /// </value>
    public ViewAction ReceiveTransfersCmd { get; set; }
    /// <summary>
    /// Gets or sets the camera collection.
    /// </summary>
    /// <value>The camera collection.</value>
    public ICollection<CameraModel> CameraCollection
    {
      get { return _cameraCollection; }
      set
      {
        _cameraCollection = value;
        NotifyChanged("CameraCollection");
      }
    }

    /// <summary>
    /// Gets the camera view visibility.
    /// </summary>
    /// <value>The camera view visibility.</value>
    public Visibility CameraViewVisibility
    {
      // Visible only while IsCameraViewVisible is true; otherwise collapsed and takes no space.
      get { return !IsCameraViewVisible ? Visibility.Collapsed : Visibility.Visible; }
    }

    /// <summary>
    /// Gets the closed display.
    /// </summary>
    /// <value>The closed display.</value>
    public string ClosedDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Closed); }
    }
    /// <summary>
    /// Gets or sets the closed packs command.
    /// </summary>
    /// <value>
    /// The closed packs command.
    /// </value>
    public ViewAction ClosedPacksCmd { get; set; }
    /// <summary>
    /// Gets or sets the closed packs count display.
    /// </summary>
    /// <value>
    /// The closed packs count display.
    /// </value>
    public string ClosedPacksCountDisplay { get; set; }
    /// <summary>
    /// Gets or sets the held packs count display.
    /// </summary>
    /// <value>
    /// The held packs count display.
    /// </value>
    public string HeldPacksCountDisplay { get; set; }

    /// <summary>
    /// Gets the columns.
    /// </summary>
    /// <value>The columns.</value>
    public int Columns
    {
      get { return _columns; }
      set
      {
        // Values below 1 are raised to 1, so the button grid always has at least one column.
        if (value < 1)
          value = 1;
        _columns = value;
        NotifyChanged("Columns");
      }
    }
      public string CommittedDisplay
      {
          get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Committed); }
      }

    public string ConvertedInventoryAvailableDisplay
    {
      get
      {
        // The same net-minus-committed value is converted from the yard's default scale weight
        // into the item's unit of measure and rounded to four decimals. Enum.Parse throws if
        // either unit name is not a ConversionWeight member.
        return InventoryDisplay != null
                 ? Math.Round(
                   UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativeNet - InventoryDisplay.CurrentCommittedToContract, (ConversionWeight) Enum.Parse(typeof (DefaultScaleWeight), YardOptions.DefaultScaleWeight.ToString()),
                                       (ConversionWeight) Enum.Parse(typeof (ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString()
                 : "";
      }
    }
    public string ConvertedInventoryCommittedDisplay
    {
      get
      {
        // Committed weight converted from the default scale unit into the item's unit, four
        // decimals. An empty string is returned when no item is selected.
        return InventoryDisplay != null
                 ? Math.Round(
                   UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCommittedToContract, (ConversionWeight) Enum.Parse(typeof (ConversionWeight), YardOptions.DefaultScaleWeight.ToString()),
                                       (ConversionWeight) Enum.Parse(typeof (ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString()
                 : "";
      }
    }
    public string ConvertedInventoryLooseDisplay
    {
      get
      {
        return InventoryDisplay != null
                 ? Math.Round(
                   UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativeLoose, (ConversionWeight) Enum.Parse(typeof (ConversionWeight), YardOptions.DefaultScaleWeight.ToString()),
                                       (ConversionWeight) Enum.Parse(typeof (ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString()
                 : "";
      }
    }
    public string ConvertedInventoryNetDisplay
    {
      get
      {
        return InventoryDisplay != null
                 ? Math.Round(
                   UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativeNet, (ConversionWeight) Enum.Parse(typeof (ConversionWeight), YardOptions.DefaultScaleWeight.ToString()),
                                       (ConversionWeight) Enum.Parse(typeof (ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString()
                 : "";
      }
    }
    public string ConvertedInventoryPackedDisplay
    {
      get
      {
        // The converted figures use four decimals, while the unconverted ones use one, so small
        // quantities in larger units still show.
        return InventoryDisplay != null ? Math.Round(UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativePack, (ConversionWeight) Enum.Parse(typeof (ConversionWeight), YardOptions.DefaultScaleWeight.ToString()),
                                                                                 (ConversionWeight) Enum.Parse(typeof (ConversionWeight), InventoryDisplay.UnitOfMeasure), false),
                                          4).ToString() : "";
      }
    }

    public Visibility ConvertedIsVisible
    {
      get
      {
        if (InventoryDisplay != null)
        {
          // The unit comparison ignores case. When the item is measured in the default scale unit,
          // the converted column would repeat the same numbers, so it is collapsed.
          if (InventoryDisplay.UnitOfMeasure.ToLowerInvariant().Equals(YardOptions.DefaultScaleWeight.ToString().ToLowerInvariant()))
          {
            return Visibility.Collapsed;
          }
          return Visibility.Visible;
        }
        // The converted figures stay collapsed until an item is loaded.
        return Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Gets the correct negative inventory visibility.
    /// </summary>
    /// <value>The correct negative inventory visibility.</value>
    public Visibility CorrectNegativeInventoryVisibility
    {
      // Hidden rather than collapsed, so the button keeps its space in the layout.
      get { return _canCorrectNegativeInventory ? Visibility.Visible : Visibility.Hidden; }
    }

    /// <summary>
    /// Gets or sets the edit inventory adjustments command.
    /// </summary>
    /// <value>The edit inventory adjustments command.</value>
    public ViewAction EditInventoryAdjustmentsCmd { get; set; }

    /// <summary>
    ///     Gets or sets the action for the Fix Negative Inventory button on the menu.
    /// </summary>
    /// <value>The fix negative inventory command.</value>
    public ViewAction FixNegativeInventoryCmd { get; set; }

    /// <summary>
    ///     Gets or sets the get inventory command.
    /// </summary>
    /// <value>The get inventory command.</value>
    public ViewAction GetInventoryCmd { get; set; }

    /// <summary>
    /// Gets the held display.
    /// </summary>
    /// <value>The held display.</value>
    public string HeldDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Hold); }
    }
    /// <summary>
    /// Gets or sets the held packs command.
    /// </summary>
    /// <value>
    /// The held packs command.
    /// </value>
    public ViewAction HeldPacksCmd { get; set; }
    #region Main Menu Click Actions
    /// <summary>
    ///     Gets or sets the action for the Home button on the menu.
    /// </summary>
    /// <value>The home command.</value>
    public ViewAction HomeCmd { get; set; }

    /// <summary>
    /// Gets or sets the home menu id.
    /// </summary>
    /// <value>The home menu id.</value>
    public Guid HomeMenuId { get; set; }
    #endregion
    /// <summary>
    /// Gets the inventory adjustments visiblity.
    /// </summary>
    /// <value>The inventory adjustments visiblity.</value>
    public Visibility InventoryAdjustmentsVisiblity
    {
      get { return _canMakeInventoryAdjustments ? Visibility.Visible : Visibility.Hidden; }
    }

    public string InventoryAvailableDisplay
    {
      // Available is net minus committed, rounded to one decimal. For example, net 1200.46 and
      // committed 200 show as 1000.5. A negative result is shown as is.
      get { return InventoryDisplay != null ? Math.Round(InventoryDisplay.CurrentCumulativeNet - InventoryDisplay.CurrentCommittedToContract, 1).ToString() : ""; }
    }

    public string InventoryCommittedDisplay
    {
      get { return InventoryDisplay != null ? Math.Round(InventoryDisplay.CurrentCommittedToContract, 1).ToString() : ""; }
    }
    /// <summary>
    /// Gets the inventory description display.
    /// </summary>
    /// <value>The inventory description display.</value>
    public string InventoryDescriptionDisplay
    {
      // Before any item is chosen, a prompt text is shown instead of a description.
      get { return InventoryDisplay != null ? InventoryDisplay.PrintDescription : Classes.Helper.GetTextOptionsText(TextBindingName.InventorySelected); }
    }
    /// <summary>
    /// Gets or sets the inventory display.
    /// </summary>
    /// <value>The inventory display.</value>
    public InventoryShippingMenuInformation InventoryDisplay
    {
      get { return _inventoryDisplay; }
      set
      {
        // Every figure derives from this one object, so each dependent display property is
        // notified here. A new derived property must be added to this list, or it will not
        // refresh.
        _inventoryDisplay = value;
        NotifyChanged("InventoryDisplay");
        NotifyChanged("InventoryDescriptionDisplay");
        NotifyChanged("InventoryLooseDisplay");
        NotifyChanged("InventoryPackedDisplay");
        NotifyChanged("InventoryNetDisplay");
        NotifyChanged("InventoryCommittedDisplay");
        NotifyChanged("InventoryAvailableDisplay");
        NotifyChanged("ConvertedIsVisible");
        NotifyChanged("LargeWeightUnitDisplay");
        NotifyChanged("ConvertedInventoryLooseDisplay");
        NotifyChanged("ConvertedInventoryPackedDisplay");
        NotifyChanged("ConvertedInventoryNetDisplay");
        NotifyChanged("ConvertedInventoryCommittedDisplay");
        NotifyChanged("ConvertedInventoryAvailableDisplay");
      }
    }

    public string InventoryLooseDisplay
    {
      get { return InventoryDisplay != null ? Math.Round(InventoryDisplay.CurrentCumulativeLoose, 1).ToString() : ""; }
    }

    public string InventoryNetDisplay
    {
      get { return InventoryDisplay != null ? Math.Round(InventoryDisplay.CurrentCumulativeNet, 1).ToString() : ""; }
    }

    public string InventoryPackedDisplay
    {
      get { return InventoryDisplay != null ? Math.Round(InventoryDisplay.CurrentCumulativePack, 1).ToString() : ""; }

    }

    /// <summary>
    /// Gets the inventory process visibility.
    /// </summary>
    /// <value>The inventory process visibility.</value>
    public Visibility InventoryProcessVisibility
    {
      // Requires both the process-menu role and the Sell license.
      get { return _menuAccess && _sellAccess ? Visibility.Visible : Visibility.Hidden; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is camera view visible.
    /// </summary>
    /// <value><c>true</c> if this instance is camera view visible; otherwise, <c>false</c>.</value>
    public bool IsCameraViewVisible
    {
      get { return _isCameraViewVisible; }
      set
      {
        _isCameraViewVisible = value;
        // Showing the camera view starts the selected camera's feed, and hiding it stops the feed.
        if (_isCameraViewVisible)
        {
          StartLiveFeed();
        }
        else
        {
          StopLiveFeed();
        }
        NotifyChanged("IsCameraViewVisible");
        NotifyChanged("CameraViewVisibility");
      }
    }

    public string LargeWeightUnitDisplay
    {
      // This is the item's own unit of measure. WeightUnitDisplay shows the yard's default scale
      // unit.
      get { return InventoryDisplay != null ? InventoryDisplay.UnitOfMeasure : "";  }
    }

    /// <summary>
    /// Gets or sets the live feed partial view.
    /// </summary>
    /// <value>The live feed partial view.</value>
    public PartialView LiveFeedPartialView
    {
      get { return _liveFeedPartialView; }
      set
      {
        _liveFeedPartialView = value;
        NotifyChanged("LiveFeedPartialView");
      }
    }

    /// <summary>
    /// Gets or sets the live feed view model.
    /// </summary>
    /// <value>The live feed view model.</value>
    public LiveFeedViewModel LiveFeedViewModel { get; set; }

    /// <summary>
    /// Gets the loose display.
    /// </summary>
    /// <value>The loose display.</value>
    public string LooseDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Loose); }
    }

    /// <summary>
    /// Gets the manifest display.
    /// </summary>
    /// <value>The manifest display.</value>
    public string ManifestDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Manifest); }
    }

    /// <summary>
    /// Gets or sets the menu id.
    /// </summary>
    public Guid MenuId { get; set; }
    #region Inventory Menu Click Actions
    /// <summary>
    ///     Gets or sets the action for the Move Inventory button on the menu.
    /// </summary>
    public ViewAction MoveInventoryCmd { get; set; }
    /// <summary>
    /// Gets the net display.
    /// </summary>
    /// <value>The net display.</value>
    public string NetDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Net); }
    }
    /// <summary>
    /// Gets or sets the new pack command.
    /// </summary>
    /// <value>The new pack command.</value>
    public ViewAction NewPackCmd { get; set; }

    /// <summary>
    /// Gets the new pack visibility.
    /// </summary>
    /// <value>The new pack visibility.</value>
    public Visibility NewPackVisibility
    {
      // New pack additionally requires the pack-creation role on top of the process-menu rule.
      get { return _canCreateNewPack && _menuAccess && _sellAccess ? Visibility.Visible : Visibility.Hidden; }
    }
    /// <summary>
    /// Gets or sets the details command.
    /// </summary>
    /// <value>The details command.</value>
    public ViewAction PackDetailsCmd { get; set; }
    /// <summary>
    /// Gets the packed display.
    /// </summary>
    /// <value>The packed display.</value>
    public string PackedDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Packed); }
    }
    /// <summary>
    /// Gets the pack status today display.
    /// </summary>
    /// <value>The pack status today display.</value>
    public string PackStatusTodayDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PackStatusToday); }
    }
    /// <summary>
    /// Gets the roll inventory visibility.
    /// </summary>
    /// <value>The roll inventory visibility.</value>
    public Visibility RollInventoryVisibility
    {
      get { return _canRollInventory ? Visibility.Visible : Visibility.Hidden; }
    }

    /// <summary>
    /// Gets the rows.
    /// </summary>
    /// <value>The rows.</value>
    public int Rows
    {
      get { return _rows; }
      set
      {
        // Values below 1 are raised to 1, so the button grid always has at least one row.
        if (value < 1)
          value = 1;
        _rows = value;
        NotifyChanged("Rows");
      }
    }

    /// <summary>
    /// Gets or sets the camera.
    /// </summary>
    /// <value>The camera.</value>
    public CameraModel SelectedCamera
    {
      get { return _selectedCamera; }
      set
      {
        _selectedCamera = value;
        NotifyChanged("SelectedCamera");
        // Selecting a camera starts its feed even while the camera view is hidden.
        StartLiveFeed();
      }
    }

    /// <summary>
    /// Gets or sets the selected inventory.
    /// </summary>
    /// <value>The selected inventory.</value>
    public Guid SelectedInventoryId
    {
      get { return _selectedInventoryId; }
      set
      {
        // Guid.Empty is stored but triggers no load, so the previously shown InventoryDisplay
        // stays on screen.
        _selectedInventoryId = value;
        NotifyChanged("SelectedInventory");
        if (_selectedInventoryId == Guid.Empty)
          return;
        LoadInventoryDisplay();
      }
    }

    /// <summary>
    /// Gets or sets the selected touch action button.
    /// </summary>
    /// <value>The selected touch action button.</value>
    public TouchViewAction SelectedTouchActionButton { get; set; }
    /// <summary>
    /// Gets the shipped display.
    /// </summary>
    /// <value>The shipped display.</value>
    public string ShippedDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Shipped); }
    }
    /// <summary>
    ///     Gets or sets the action for the Split Inventory button on the menu.
    /// </summary>
    /// <value>The split inventory command.</value>
    public ViewAction SplitInventoryCmd { get; set; }
    /// <summary>
    /// Gets the transferred display.
    /// </summary>
    /// <value>The transferred display.</value>
    public string TransferredDisplay
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Transferred); }
    }
    /// <summary>
    ///     Gets the view title.
    /// </summary>
    /// <value>The view title.</value>
    public string ViewTitle
    {
      get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Inventory); }
    }
    /// <summary>
    /// Gets or sets the voided packs command.
    /// </summary>
    /// <value>
    /// The voided packs command.
    /// </value>
    public ViewAction VoidedPacksCmd { get; set; }
    /// <summary>
    /// Gets the weight unit display.
    /// </summary>
    /// <value>The weight unit display.</value>
    public string WeightUnitDisplay
    {
      get { return YardOptions.DefaultScaleWeight.ToString(); }
    }

    public bool IsCancel { get; set; }

    #endregion

    #endregion

    #region Private methods

    /// <summary>
    /// Adds the buttons to empty spaces.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private void AddButtonsToEmptySpaces()
    {
      // Rows and Columns are read once. Their setters clamp to at least 1, so the grid is never
      // empty.
      int rows = Rows;
      int columns = Columns;
      for (int rowCount = 0; rowCount < rows; rowCount++)
      {
        for (int columnCount = 0; columnCount < columns; columnCount++)
        {
          // A cell already holding a button, configured or filler, is skipped, so running this
          // again adds no duplicates.
          if (TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount))
            continue;
          // Each empty cell gets a blank button, so a 7x3 grid holding 5 configured buttons gains
          // 16 fillers and always shows 21 cells. Buttons placed outside the grid are kept, but no
          // fillers are added for them.
          var x = new TouchViewAction("", TouchActionButtonClicked) {Row = rowCount, Column = columnCount, BackgroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString() };
         
          TouchActions.Add(x);
        }
      }
      NotifyChanged("TouchActions");
    }


    /// <summary>
    /// Adjusts the inventory.
    /// </summary>
    private void AdjustInventory()
    {
      Controller.Action("Inventory", "MakeAdjustments", null);
    }


    /// <summary>
    /// Autoes the load closed pack count.
    /// </summary>
    private void AutoLoadClosedPackCount()
    {
      //ReLoad the closed pack count every two minutes to make sure it updated.
      _closedPackCountTimer = new Timer(TimeSpan.FromSeconds(120).TotalMilliseconds) {AutoReset = true};
      _closedPackCountTimer.Elapsed += UpdateClosedPackCount;
      _closedPackCountTimer.Start();
    }

    /// <summary>
    /// Autoes the load held pack count.
    /// </summary>
    private void AutoLoadHeldPackCount()
    {
      //ReLoad the held pack count every two minutes to make sure it updated.
      _heldPackCountTimer = new Timer(TimeSpan.FromSeconds(120).TotalMilliseconds) { AutoReset = true };
      _heldPackCountTimer.Elapsed += UpdateHeldPackCount;
      _heldPackCountTimer.Start();
    }

    /// <summary>
    /// Available packs list.
    /// </summary>
    public void AvailablePacks()
    {
      Controller.Action("Inventory", "AvailableInventory", null);
    }

    private void ReceiveTransfers()
    {
      Controller.Action("Inventory", "ListTransfersIn", null);
    }
    /// <summary>
    /// Closeds the packs.
    /// </summary>
    private void ClosedPacks()
    {
      ViewPack(PackStatus.Closed);
    }

    /// <summary>
    /// Edits the inventory adjustments.
    /// </summary>
    private void EditInventoryAdjustments()
    {
      Controller.Action("Inventory", "EditAdjustments", null);
    }

    /// <summary>
    /// Fixes the negative inventory.
    /// </summary>
    private void FixNegativeInventory()
    {
      Controller.Action("Inventory", "InventoryNegativesList", null);
    }


    /// <summary>
    ///   Gets the inventory for shipping menu.
    /// </summary>
    /// <param name = "request">The request.</param>
    /// <returns>GetInventoryForShippingMenuResponse.</returns>
    private static GetInventoryForShippingMenuResponse GetInventoryForShippingMenu(GetInventoryForShippingMenuRequest request)
    {
      // A null service result is replaced with a populated failure response, so callers can always
      // check Success.
      return new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryForShippingMenu(request), false) as GetInventoryForShippingMenuResponse ??
             Classes.ServiceHelper.PopulateNullResponse<GetInventoryForShippingMenuResponse>();
    }


    /// <summary>
    ///   Gets the packs by pack status.
    /// </summary>
    /// <param name = "request">The request.</param>
    /// <returns>GetPacksByPackStatusResponse.</returns>
    private static GetPacksByPackStatusResponse GetPacksByPackStatus(GetPacksByPackStatusRequest request)
    {
      // The same null handling applies here: callers receive a response object, never null.
      return new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetPacksByPackStatus(request), false) as GetPacksByPackStatusResponse ??
             Classes.ServiceHelper.PopulateNullResponse<GetPacksByPackStatusResponse>();
    }

    /// <summary>
    /// Resets the main menu.
    /// </summary>
    private void GoHome()
    {
      // Returns to the configured inventory menu. If none is configured, the current menu is
      // reloaded instead.
      if (Classes.ComputerSettings.InventoryMenuId.HasValue)
        MenuId = Classes.ComputerSettings.InventoryMenuId.Value;
      LoadTouchActionButtons();
    }

    /// <summary>
    /// Helds the packs.
    /// </summary>
    private void HeldPacks()
    {
      ViewPack(PackStatus.Held);
    }

    /// <summary>
    /// Initializes the buttons.
    /// </summary>
    private void InitializeButtons()
    {
      // The undo and roll actions exist only when the user may roll inventory. This flag is fixed
      // when the view is built and is not re-checked later.
      if (_canRollInventory)
      {
        Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.UndoPendingInventoryRoll), false, delegate { RecalculateInventory(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo"));
        Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.BackOfficeMenuInventoryRoll), false, delegate { Controller.Action("Inventory", "InventoryRoll", null); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo"));
      }
      Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Close), false, delegate { Controller.CloseViewForModel(this); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));

      GetInventoryCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.GetInventory), false, delegate { LookupInventory(); });
      AdjustInventoryCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.AdjustInventory), false, delegate { AdjustInventory(); });
      MoveInventoryCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.MoveInventory), false, delegate { MoveInventory(); });
      EditInventoryAdjustmentsCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.EditInventoryAdjustments), false, delegate { EditInventoryAdjustments(); });
      SplitInventoryCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.SplitInventory), false, delegate { SplitInventory(); });

      FixNegativeInventoryCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.FixNegativeInventory), false, delegate { FixNegativeInventory(); });
      NewPackCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.NewPack), false, delegate { NewPack(); });
      HeldPacksCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.HeldPacks), false, delegate { HeldPacks(); });
      ClosedPacksCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.ClosedPacks), false, delegate { ClosedPacks(); });
      VoidedPacksCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.VoidedPacks), false, delegate { VoidedPacks(); });
      AvailablePacksCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.AvailablePacks), false, delegate { AvailablePacks(); });
      PackDetailsCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.ReceivedList), false, delegate { PackDetails(); });
      ReceiveTransfersCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.ReceiveTransfers), false, delegate { ReceiveTransfers(); });

      HomeCmd = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Home), false, delegate { GoHome(); });

    }

    /// <summary>
    /// Recalculates the inventory.
    /// </summary>
    private void RecalculateInventory()
    {
      // Check messages are suppressed so the undo action does not raise the overdue-roll prompt a
      // second time.
      var inventoryModel = new InventoryRollMonthViewModel {SuppressCheckInventoryMessages = true};
      AsyncWorker.Execute(() =>
                    {
                      // This loop runs on the worker thread and polls once a second until the roll
                      // model has a yard selected. If no yard is ever selected, the worker never
                      // finishes and the recalculation never runs.
                      while (inventoryModel.SelectedYard == null)
                        Task.Delay(1000).Wait();
                      return true;
                    },
                    response =>
                    {
                      // The recalculation runs in the completion callback, only after a yard is
                      // available.
                      inventoryModel.RecalculateInventory();
                    },
                    null);
    }
    /// <summary>
    /// Loads the closed pack count.
    /// </summary>
    private void LoadClosedPackCount()
    {
      var req = new GetPacksByPackStatusRequest
                  {
                    YardIds = new List<Guid> {YardOptions.YardId},
                    PackStatus = PackStatus.Closed
                  };
      // The count is the number of closed packs returned for this yard only. A failure shows an
      // error box, and on a timer tick it will show again every two minutes while the failure
      // persists.
      AsyncWorker.Execute(() => GetPacksByPackStatus(req), (response) =>
                                                          {
                                                            if (response.Success)
                                                            {
                                                              ClosedPacksCountDisplay = "{0}: {1}".FormatWith(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ClosedPacksTaken), response.Packs.Count);
                                                              NotifyChanged("ClosedPacksCountDisplay");
                                                            }
                                                            else
                                                            {
                                                              MessageBoxHelper.ShowError(response.FailureInformation);
                                                            }
                                                          }, this);
    }
    /// <summary>
    /// Loads the held pack count.
    /// </summary>
    private void LoadHeldPackCount()
    {
      var req = new GetPacksByPackStatusRequest
      {
        YardIds = new List<Guid> { YardOptions.YardId },
        PackStatus = PackStatus.Held
      };
      // The held count follows the same rules as the closed count: this yard only, with an error
      // box on each failed load.
      AsyncWorker.Execute(() => GetPacksByPackStatus(req), (response) =>
      {
        if (response.Success)
        {
          HeldPacksCountDisplay = "{0}: {1}".FormatWith(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.HeldPacksTaken), response.Packs.Count);
          NotifyChanged("HeldPacksCountDisplay");
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }
    /// <summary>
    /// Loads the inventory display.
    /// </summary>
    private void LoadInventoryDisplay()
    {
      // The figures are requested as of today, starting from the first day of the current
      // inventory month.
      if (SelectedInventoryId == Guid.Empty)
        return;
      var req = new GetInventoryForShippingMenuRequest
                    {
                      Id = SelectedInventoryId,
                      BeginningDate =
                        Convert.ToDateTime(YardOptions.CurrentInventoryMonth + "-01-" + YardOptions.CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture),
                      DisplayUom = YardOptions.DefaultScaleWeight.ToString(),
                      CurrentDate = DateTime.Now.Date
                    };
      AsyncWorker.Execute(() => GetInventoryForShippingMenu(req), (response) =>
                                                                       {
                                                                         if (response.Success)
                                                                         {
                                                                           // On failure the old InventoryDisplay is kept, and
                                                                           // only an error box is shown.
                                                                           InventoryDisplay = response.InventoryItem;
                                                                         }
                                                                         else
                                                                         {
                                                                           MessageBoxHelper.ShowError(
                                                                             response.FailureInformation);
                                                                         }
                                                                       }, this);
    }

    /// <summary>
    /// Loads the license module.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private void LoadLicenseModule()
    {
      LicenseModuleInformation lli = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Sell);
      // A missing license entry counts as no license.
      _sellAccess = lli != null && lli.HasLicense;
      NotifyChanged("InventoryProcessVisibility");
      NotifyChanged("NewPackVisibility");

      LicenseModuleInformation lli2 = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Multiple_Scale);
      _multiyardAccess = lli2 != null && lli2.HasLicense;
    }


    /// <summary>
    /// Loads the role permissions.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private void LoadRolePermissions()
    {
      var roleList = new List<int>();
      roleList.Add((int)RoleType.Roll_Inventory);
      roleList.Add((int)RoleType.Correct_Inventory_Negatives);
      roleList.Add((int)RoleType.Inventory_Adjustments);
      roleList.Add((int)RoleType.Inventory_Processing);
      roleList.Add((int)RoleType.Create_New_Pack);
      List<RolePermissionInformation> rolelist = Classes.Helper.LoadRolesPermissions(roleList);
      // A role missing from the returned list leaves its flag at the default false, which hides
      // the matching feature.
      foreach (var item in rolelist)
      {
        switch ((RoleType)item.RoleIdentifier)
        {
          case RoleType.Roll_Inventory:
            // The roll, negative-correction and adjustment rights also require
            // YardOptions.InventoryUpdate. A role granted while inventory updates are off still
            // hides these features.
            _canRollInventory = item.RolePermission && YardOptions.InventoryUpdate;
            NotifyChanged("RollInventoryVisibility");
            break;
          case RoleType.Correct_Inventory_Negatives:
            _canCorrectNegativeInventory = item.RolePermission && YardOptions.InventoryUpdate;
            NotifyChanged("CorrectNegativeInventoryVisibility");
            break;
          case RoleType.Inventory_Adjustments:
            _canMakeInventoryAdjustments = item.RolePermission && YardOptions.InventoryUpdate;
            NotifyChanged("InventoryAdjustmentsVisibility");
            break;
          case RoleType.Inventory_Processing:
            // The process menu and new-pack visibility depend on this role together with the Sell
            // license from LoadLicenseModule.
            _menuAccess = item.RolePermission;
            NotifyChanged("InventoryProcessVisibility");
            NotifyChanged("NewPackVisibility");
            break;
          case RoleType.Create_New_Pack:
            _canCreateNewPack = item.RolePermission;
            NotifyChanged("NewPackVisibility");
            break;
          default:
            break;
        }
      }
      // Actions are invalidated so command states are re-evaluated with the new flags.
      InvalidateAllActions();
    }

    /// <summary>
    /// Loads the touch action buttons.
    /// </summary>
    private void LoadTouchActionButtons()
    {
      // With no menu id, the current buttons are left in place rather than cleared.
      if (MenuId == Guid.Empty)
        return;

      // Buttons are cleared before the asynchronous load starts, so the grid stays empty until the
      // menu arrives. If no menu is found, it remains empty and a status message is shown.
      TouchActions.Clear();

      AsyncWorker.Execute(() => CacheMenuRepository.Instance.Get(
        new GetButtonMenuByYardRequest
          {
            MenuId = MenuId,
            YardId = YardOptions.YardId
          })
      , (menu) =>
          {
            if (menu != null)
            {
              // Rows and Columns are set before the buttons so the blank-cell fill uses the new
              // menu's grid size.
              Rows = menu.Rows;
              Columns = menu.Columns;
              SetTouchActionsButtons(menu.Buttons);
            }
            else
            {
              StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.NoMenusAvaialbleForInventory));
            }
          }, this);
    }

    /// <summary>
    /// Inventories the look up.
    /// </summary>
    private void LookupInventory()
    {
      var resultEventSinks = new ViewResultEventSinks();
      resultEventSinks.ViewClosed += LookupInventoryClosed;
      Controller.Action("Shared", "InventoryLookupAll", new {p1 = YardOptions.YardId}, resultEventSinks);
    }

    /// <summary>
    /// Inventories the look up.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="args">
    /// The args.
    /// </param>
    private void LookupInventoryClosed(object sender, ViewResultEventArgs args)
    {
      // A lookup closed without a selection leaves the current inventory item unchanged.
      var lookupView = args.ViewResult.Model as InventoryLookupViewModel;
      if (lookupView == null)
        return;

      if (lookupView.SelectedInventoryItem == null)
        return;


      // Assigning the id triggers loading of the item's figures.
      SelectedInventoryId = lookupView.SelectedInventoryItem.Id;
    }

    /// <summary>
    /// Moves the inventory.
    /// </summary>
    private void MoveInventory()
    {
      Controller.Action("Inventory", "MoveInventory", null);
    }

    /// <summary>
    /// News the pack.
    /// </summary>
    private void NewPack()
    {
      Controller.Action("Inventory", "PackMenu", null);
    }

    /// <summary>
    /// Called when [close].
    /// </summary>
    private void OnClose()
    {
      // Every step tolerates a null timer, so this can run from both ResetMain and the Closed
      // event, and more than once. Setting the fields to null keeps a disposed timer from being
      // stopped again.
      _closedPackCountTimer?.Stop();
      _closedPackCountTimer?.Dispose();
      _closedPackCountTimer = null;
      _heldPackCountTimer?.Stop();
      _heldPackCountTimer?.Dispose();
      _heldPackCountTimer = null;
      // The camera stream is stopped with the timers so nothing keeps running after the view
      // closes.
      StopLiveFeed();
    }

    /// <summary>
    /// Packs the details.
    /// </summary>
    public void PackDetails()
    {
      Controller.Action("Inventory", "PackDetail", null);
    }
    /// <summary>
    /// Resets the main.
    /// </summary>
    private void ResetMain()
    {
      // OnClose runs first so timers and a live feed from an earlier setup are stopped and
      // released before new ones are created. On the first call the fields are null and each step
      // does nothing.
      OnClose();
      TouchActions.Clear();
      LoadClosedPackCount();
      LoadHeldPackCount();
      // The counts are loaded once immediately. The timers only fire after the first 120 seconds
      // have passed.
      AutoLoadClosedPackCount();
      AutoLoadHeldPackCount();
      // The live feed model is created here. Until then StopLiveFeed returns early on null, and
      // StartLiveFeed would fail if a camera were selected.
      LiveFeedViewModel = new LiveFeedViewModel(false);
      CameraCollection = new ObservableCollection<CameraModel>();
      SetCameras();
    }

    /// <summary>
    /// Sets the cameras.
    /// </summary>
    private void SetCameras()
    {
      try
      {
        var controller = new JpeggerController();
        // Cameras named in the yard's exempt list are left out of the live feed list.
        IList<string> excludedCameras =
          YardOptions.LiveFeedCameraExemptList.Select(x => x.CameraName).ToList();

        string commandString = JpeggerCommands.GetCamerasWithUrlCommand(YardOptions.YardId, excludedCameras);

        IEnumerable<CameraModel> all = controller.Get<CameraModel>(commandString);

        // Every camera gets the same header brushes before being added to the bound collection.
        foreach (CameraModel cs in all)
        {
          cs.Brush = "GridStyle1-Header-BackgroundBrush";
          cs.ForegroundBrush = "GridStyle1-Header-ForegroundBrush";
          CameraCollection.Add(cs);
        }
      }
      catch (ArgumentException e)
      {
        // Only ArgumentException is caught here. Any other failure while loading cameras
        // propagates to the constructor.
        LoggingMediator.Log(e);
        StatusMessageHelper.Show(e.Message);
      }
    }

    /// <summary>
    ///   Sets the touch actions buttons.
    /// </summary>
    /// <param name = "touchViewActionCollection">The touch view action collection.</param>
    private void SetTouchActionsButtons(IEnumerable<MenuButtonInformation> touchViewActionCollection)
    {
      foreach (var buttonInformation in touchViewActionCollection)
      {
        var cost = new TouchViewAction(buttonInformation.Caption, TouchActionButtonClicked);
        // The caption passed to the constructor is then overwritten by whatever Mapper copies from
        // the button information, including its row and column.
        Mapper.Map(buttonInformation, cost);
        TouchActions.Add(cost);
      }
      AddButtonsToEmptySpaces();
    }

    /// <summary>
    /// Splits the inventory.
    /// </summary>
    private void SplitInventory()
    {
      Controller.Action("Inventory", "InventoryMovementMultiple", null);
    }
    /// <summary>
    /// Starts the live feed.
    /// </summary>
    private void StartLiveFeed()
    {
      // With no camera selected, nothing starts and any running feed continues.
      if (SelectedCamera == null)
        return;
      
      if (SelectedCamera != null)
      {
        // The current feed is stopped before a new one starts, so only one camera streams at a
        // time.
        LiveFeedViewModel.Stop();
        LiveFeedViewModel.Start(SelectedCamera.Camera_Name);
      }
      else
      {
        LiveFeedViewModel.Stop();
      }
    }

    /// <summary>
    /// Stops the live feed.
    /// </summary>
    private void StopLiveFeed()
    {
      if (LiveFeedViewModel == null)
      {
        return;
      }

      LiveFeedViewModel.Stop();
    }

    /// <summary>
    /// Touches the action button clicked.
    /// </summary>
    /// <param name="action">The action.</param>
    private void TouchActionButtonClicked(TouchViewAction action)
    {
      SelectedTouchActionButton = action;
      if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.GoToMenu)
      {
        // A GoToMenu button without a target id keeps the current MenuId, so the same menu
        // reloads.
        if (SelectedTouchActionButton.GoToMenuId.HasValue)
          MenuId = SelectedTouchActionButton.GoToMenuId.Value;
        TouchActions.Clear();
        LoadTouchActionButtons();
      }
      else if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.Inventory)
      {
        // An inventory button without an id does nothing, leaving the current selection unchanged.
        if (!SelectedTouchActionButton.InventoryId.HasValue || SelectedTouchActionButton.InventoryId == Guid.Empty)
          return;
        SelectedInventoryId = SelectedTouchActionButton.InventoryId.Value;
      }
     
    }

    #region timed events

    /// <summary>
    /// Updates the closed pack count.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void UpdateClosedPackCount(object sender, ElapsedEventArgs e)
    {
      LoadClosedPackCount();
    }

    /// <summary>
    /// Updates the held pack count.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void UpdateHeldPackCount(object sender, ElapsedEventArgs e)
    {
      LoadHeldPackCount();
    }
    #endregion
    /// <summary>
    /// Views the pack.
    /// </summary>
    /// <param name="status">The status.</param>
    private void ViewPack(PackStatus status)
    {
      var resultEventSinks = new ViewResultEventSinks();
      resultEventSinks.ViewClosed += ViewPackClosed;
      // The pack list opens filtered by the given status. Its close handler opens the selected
      // pack.
      Controller.Action("Inventory", "PackList", new {p1 = status}, resultEventSinks);
    }


    /// <summary>
    /// Views the pack closed.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="args">
    /// The args.
    /// </param>
    private void ViewPackClosed(object sender, ViewResultEventArgs args)
    {
      var packlistView = args.ViewResult.Model as PackListViewModel;
      // If the list closes without a selected pack, nothing is opened.
      if (packlistView == null || packlistView.SelectedPack == null)
        return;
      var packDataModel = new PackDataViewModel();
      Mapper.Map(packlistView.SelectedPack, packDataModel);
      // The pack menu is opened by the selected pack's id.
      Controller.Action("Inventory", "PackMenu", new {p1 = packlistView.SelectedPack.Id});
    }


    /// <summary>
    /// Voideds the packs.
    /// </summary>
    private void VoidedPacks()
    {
      // Voided packs open in their own list and register no close handler, so selecting one there
      // opens nothing from this menu.
      Controller.Action("Inventory", "PackListVoid", new {p1 = PackStatus.Void});
    }
    #endregion


    #region Fields

    /// <summary>
    /// The _camera collection
    /// </summary>
    private ICollection<CameraModel> _cameraCollection;
    /// <summary>
    /// The _can correct negative inventory
    /// </summary>
    private bool _canCorrectNegativeInventory;

    /// <summary>
    /// The _can create new pack
    /// </summary>
    private bool _canCreateNewPack;
    /// <summary>
    /// The _can make inventory adjustments
    /// </summary>
    private bool _canMakeInventoryAdjustments;
    /// <summary>
    /// The _can roll inventory
    /// </summary>
    private bool _canRollInventory;

    /// <summary>
    /// The _columns
    /// </summary>
    private int _columns = 3;

    /// <summary>
    /// The _inventory display
    /// </summary>
    private InventoryShippingMenuInformation _inventoryDisplay;

    /// <summary>
    /// The _is camera view visible
    /// </summary>
    private bool _isCameraViewVisible;

    /// <summary>
    /// The _live feed partial view
    /// </summary>
    private PartialView _liveFeedPartialView;

    /// <summary>
    /// The _menu access
    /// </summary>
    private bool _menuAccess;

    /// <summary>
    /// The _multiyard access
    /// </summary>
    private bool _multiyardAccess;

    /// <summary>
    /// The _rows
    /// </summary>
    private int _rows = 7;

    /// <summary>
    /// The _selected camera
    /// </summary>
    private CameraModel _selectedCamera;

    /// <summary>
    /// The _selected inventory id
    /// </summary>
    private Guid _selectedInventoryId;

    /// <summary>
    /// The _sell access
    /// </summary>
    private bool _sellAccess;
    /// <summary>
    /// The _closedPackCountTimer
    /// </summary>
    private Timer _closedPackCountTimer;
    /// <summary>
    /// The _held packs timer
    /// </summary>
    private Timer _heldPackCountTimer;
    #endregion
  }
}
