/*
 * Handles the buy screen's freight-deduction flow, its exit and close prompts, and the bindable
 * state behind its buttons, totals and ticket details. CreateFreight opens the CreateFreightItem
 * view, and CreateFreightItemClosed takes that view's result. It copies the carrier and rate onto
 * TicketInfo, then either loads a new freight line item or reprices the matching existing one.
 * ExitNoChange and PromptOnClose build message boxes whose button callbacks do the actual work.
 * Most setters raise NotifyChanged, and several also call InvalidateAllActions so command
 * availability is re-evaluated. The SelectedLineItem setter decides which button set and colours
 * the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Inventory;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
  public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
  {

    /// <summary>
    /// Calls the back-office service through ServiceHelper and casts the reply with `as`. If the
    /// call yields null or a reply of another type, the result of PopulateNullResponse is returned
    /// instead, so callers never get null from here.
    /// </summary>
    private static GetHasFreightCommodityResponse GetHasFreightCommodity(GetHasFreightCommodityRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetHasFreightCommodity(request)) as GetHasFreightCommodityResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetHasFreightCommodityResponse>();
      }
      return response;
    }

    public bool HasFreightCommodity
    {
      get { return _hasFreightCommodity; }
      // Raises the change notification on every assignment, even when the value is unchanged.
      set
      {
        _hasFreightCommodity = value;
        NotifyChanged("HasFreightCommodity");
      }
    }

    private void CreateFreight()
    {
      // A new sink is created on each call, so each freight dialog that is opened reports back to
      // CreateFreightItemClosed on its own. The current line items, the existing freight flag and
      // the previously chosen freight commodity are passed to the dialog. A missing carrier or
      // rate id is sent as Guid.Empty.
      var localCounterSinks = new ViewResultEventSinks();
      localCounterSinks.ViewClosed += CreateFreightItemClosed;
      Controller.Action("Buy", "CreateFreightItem", new
      {
        LineItems = LineItems.ToList(),
        FreightExist = FreightExist,
        CarrierId = TicketInfo.CarrierId.HasValue ? TicketInfo.CarrierId : Guid.Empty,
        FreightRateId = TicketInfo.FreightRateId.HasValue ? TicketInfo.FreightRateId : Guid.Empty,
        FreightDeductionCommodity = FreightDeductionCommodity
      }, localCounterSinks);
    }

    /// <summary>
    /// The three properties below are filled from the freight dialog's result in
    /// CreateFreightItemClosed. FreightDeductionCommodity is also sent back into the next
    /// CreateFreight call.
    /// </summary>
    private FreightRateDataModel SelectedFreightRate { get; set; }
    private bool FreightRatePriceOverridden { get; set; }

    private CommodityListDataViewModel FreightDeductionCommodity { get; set; }

    private void CreateFreightItemClosed(object sender, ViewResultEventArgs args)
    {
      var viewModel = args.ViewResult.Model as CreateFreightItemViewModel;
      // Nothing changes when the closed view has a different model type, was cancelled, or has no
      // freight commodity selected.
      if (viewModel == null || viewModel.IsCancel || viewModel.SelectedFreightCommodity == null)
        return;
      //selected carrier
      if (viewModel.SelectedCarrier != null)
      {
        // Carrier fields are overwritten only when the dialog picked a carrier, so an earlier
        // carrier stays on the ticket otherwise. The freight rate below follows the same rule.
        TicketInfo.CarrierId = viewModel.SelectedCarrier.Id;
        TicketInfo.CarrierCompany = viewModel.SelectedCarrier.Company;
        TicketInfo.CarrierFirstName = viewModel.SelectedCarrier.FirstName;
        TicketInfo.CarrierLastName = viewModel.SelectedCarrier.LastName;
      }
      //Selected freight rate
      if (viewModel.SelectedFreightRate != null)
      {
        TicketInfo.FreightRateId = viewModel.SelectedFreightRate.Id;
        SelectedFreightRate = viewModel.SelectedFreightRate;
      }
      // Unlike carrier and rate, the override flag is replaced on every accepted dialog, including
      // with false.
      FreightRatePriceOverridden = viewModel.PriceWasOverridden;
      // The dialog's weight is used only when a new freight line has to be loaded. The
      // existing-line branch below does not use it.
      var weight = viewModel.IsByNet ? viewModel.ConvertedNetWeight : viewModel.ConvertedGrossWeight;
      FreightDeductionCommodity = viewModel.SelectedFreightCommodity;
      TicketInfo.FreightDeductionCommodityId = FreightDeductionCommodity.Id;
      // Only a non-voided line with the same commodity id counts as a match. A voided freight line
      // therefore leads to a fresh line being loaded.
      var lineItemContainingFreightDeduction =
        LineItems.Where(
          x => x.Commodity.Id == FreightDeductionCommodity.Id && !x.IsTicketItemVoided).
          FirstOrDefault();
      //if commodity is not found in the line items, load it
      if (lineItemContainingFreightDeduction == null)
      {
        Guid customerId = TicketInfo.CustomerId;
        // The new line's weight is passed with LB as its unit, together with the commodity's scale
        // price.
        LoadFreightCommodityIntoLineItem(viewModel.SelectedFreightCommodity.Id,
          customerId, weight,
          ConversionWeight.LB.ToString(),
          viewModel.SelectedFreightCommodity.ScalePrice);
        return;
      }
      else
      {
        //convert the line item weight to the freight commodity's unit of measure
        lineItemContainingFreightDeduction.GrossWeight = UnitConverter.ConvertToUnit(
          lineItemContainingFreightDeduction.GrossWeight,
          lineItemContainingFreightDeduction.UnitOfMeasure,
          FreightDeductionCommodity.UnitOfMeasure,
          false);
        lineItemContainingFreightDeduction.Price = FreightDeductionCommodity.ScalePrice;
        lineItemContainingFreightDeduction.Commodity.ScalePrice = FreightDeductionCommodity.ScalePrice;
        lineItemContainingFreightDeduction.Commodity.UnitOfMeasure = FreightDeductionCommodity.UnitOfMeasure;
        OverridePrice(true, null, false, false);
        //a much more efficient refresh
        NotifyChanged("SelectedLineItem");
      }

    }

    /// <summary>
    /// The five methods below open shipping or inventory views through the controller with no
    /// parameters and no close callback.
    /// </summary>
    private void OpenTransfers()
    {
      Controller.Action("Shipping", "ViewTransfersFromShippingMenu", null);
    }
    private void OpenNewShipments()
    {
      Controller.Action("Shipping", "ContractListByDocumentNbr", null);
    }

    private void OpenHeldShipments()
    {
      Controller.Action("Shipping", "ListShipmentHeldModal", null);
    }

    private void OpenClosedShipments()
    {
      Controller.Action("Shipping", "ListShipmentClosedModal", null);
    }

    private void OpenAvailableTransfers()
    {
      Controller.Action("Inventory", "ListTransfersIn", null);
    }


    public TicketCurrencyHandlerViewModel TicketCurrencyHandler { get; set; }

    public ViewAction ExitNoChangeCmd { get; set; }

    /// <summary>
    /// Recomputed through CanExitNoChange on every read. This member raises no change notification
    /// of its own.
    /// </summary>
    public bool ExitNoChangeEnabled { get { return CanExitNoChange(); } }

    public bool CanExitNoChange()
    {
      // With no loaded snapshot or no current ticket there is nothing to compare, so leaving
      // without changes is allowed.
      if (_loadedTicketInfo == null || TicketInfo == null)
        return true;

      // A differing line count is a cheap early exit before the full ticket is built and compared.
      // For example, 3 loaded lines against 4 current lines returns false at once.
      if (_loadedTicketInfo.LineItems.Count != LineItems.Count)
        return false;

      var currentTicketInfo = GetTicketInformation();

      TicketInformationComparer comparer = new TicketInformationComparer();

      return comparer.IsEqual(_loadedTicketInfo, currentTicketInfo);
    }

    /// <summary>
    /// If currency is visible
    /// </summary>
    public bool IsCurrencyVisible { get { return TouchActions != null && TouchActions.Any(); } }

    /// <summary>
    /// True only when touch actions are now absent, currency was visible before, and a currency
    /// handler exists. For example, (false, true) with a handler returns true, while (true, true)
    /// returns false.
    /// </summary>
    public bool IsCurrencyReloadRequired(bool hasTouchActions, bool wasPreviouslyVisible)
    {
      return !hasTouchActions && wasPreviouslyVisible && TicketCurrencyHandler != null;
    }

    private void ExitNoChange()
    {
      // The Yes action saves the session and unlocks the ticket before resetting the view model
      // and layout. Both of those steps read CurrentSession and TicketInfo.Id, so they come first.
      // Each action closes the message box itself through the controller.
      var actionList = new List<IViewAction>
      {
          new MessageBoxViewAction("Yes", false, (a, o) =>
          {
            var messageBoxViewAction = a as MessageBoxViewAction;
            if (messageBoxViewAction == null)
              return;

            //save current session
            var request = new SaveTicketRequest
            {
              CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, 0)
            };

            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId,
                  CurrentSession.SessionId, false);

            //call unlock service and clear session
            UnlockTicket(TicketInfo.Id);

            ResetViewModel();
            ApplyDefaultLayout(false);

            // close next view as well
            Controller.CloseViewForModel(messageBoxViewAction.Model);

          }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null),
          new MessageBoxViewAction("Cancel", false, (a, o) =>
          {
            var messageBoxViewAction = a as MessageBoxViewAction;
            if (messageBoxViewAction == null)
              return;

            // close next view as well
            Controller.CloseViewForModel(messageBoxViewAction.Model);

          }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null),
      };

      // The localized prompt carries a "<type>" placeholder, which is replaced with the localized
      // word for ticket.
      var message = Helper.GetTextOptionsText(TextBindingName.AreYouSureYouWantToCancelTheType)
        .Replace("<type>", Helper.GetTextOptionsText(TextBindingName.Ticket));

      MessageBoxHelper.Show(message, Helper.GetTextOptionsText(TextBindingName.CancelTicket),
        MessageBoxButtons.OK, MessageBoxImages.Question, null, 15, actionList, null);
    }

    private void PromptOnClose()
    {
      // While _onMenu is set, the view is not closed directly. The user must either void the
      // ticket or stay on screen.
      if (_onMenu)
      {
        var actionList = new List<IViewAction>
        {
          new MessageBoxViewAction("Void Ticket", false, (a, o) =>
          {
            var messageBoxViewAction = a as MessageBoxViewAction;
            if (messageBoxViewAction != null)
            {
              // The ticket is voided before the box's result is set to Yes and the box is closed.
              VoidTicket();
              messageBoxViewAction.Model.Result = MessageBoxResults.Yes;
              Controller.CloseViewForModel(messageBoxViewAction.Model);
            }
          }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null),
          new MessageBoxViewAction("Stay On Screen", false, (a, o) =>
          {
            var messageBoxViewAction = a as MessageBoxViewAction;
            if (messageBoxViewAction != null)
            {
              messageBoxViewAction.Model.Result = MessageBoxResults.No;
              Controller.CloseViewForModel(messageBoxViewAction.Model);
            }
          }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null)
        };
        MessageBoxHelper.Show(@"Please close out the current ticket!", @"Void Ticket?",
          MessageBoxButtons.OK, MessageBoxImages.Question, null, 15, actionList, null);

      }
      else
      {
        // When not on the menu, this view closes without any prompt.
        Controller.CloseViewForModel(this);
      }
    }



    /// <summary>
    /// True only when a line is selected and its status equals the Void value of TicketItemStatus.
    /// </summary>
    private bool _isVoidLineSelected
    {
      get
      {
        return SelectedLineItem != null
          && SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Void;
      }
    }

    private bool _canCreateFreightTicket
    {
      get
      {
        // A freight ticket can be created only when all of these hold: a ticket with a non-empty
        // carrier id, the menu state, no existing freight, no related ticket head, and no shipment
        // or transfer attached.
        return (TicketInfo != null
        && (TicketInfo.CarrierId != null && TicketInfo.CarrierId != Guid.Empty)
        && _onMenu && !FreightExist
        && TicketInfo.RelatedTicketHeadId == null
        && TicketInfo.Shipment == null
        && TicketInfo.Transfer == null);
      }
    }

    private bool FreightExist
    {
      get { return _freightExist; }
      // Calls InvalidateAllActions so that commands which depend on this flag, such as freight
      // creation, are re-evaluated.
      set
      {
        _freightExist = value;
        InvalidateAllActions();
      }
    }


    private bool AdvanceExist
    {
      get { return _advanceExist; }
      // Works like FreightExist: each assignment invalidates all actions.
      set
      {
        _advanceExist = value;
        InvalidateAllActions();
      }
    }

    public Brush GrossButtonBrush
    {
      get { return _grossButtonBrush; }
      set { _grossButtonBrush = value; NotifyChanged("GrossButtonBrush"); }
    }
    public Brush QuantityButtonBrush
    {
      get { return _quantityButtonBrush; }
      set { _quantityButtonBrush = value; NotifyChanged("QuantityButtonBrush"); }
    }
    /// <summary>
    /// Despite the name, this is a Brush used for the gross button's foreground. Together with the
    /// quantity text brush below, it is set by SetQuantityColorsActive and SetWeightColorsActive.
    /// </summary>
    public Brush GrossButtonText
    {
      get { return _grossButtonText; }
      set { _grossButtonText = value; NotifyChanged("GrossButtonText"); }
    }
    public Brush QuantityButtonText
    {
      get { return _quantityButtonText; }
      set { _quantityButtonText = value; NotifyChanged("QuantityButtonText"); }
    }

    private bool CanExecutePay()
    {
      // All three conditions must hold. Hiding prices on the display blocks paying even when the
      // computer allows paid tickets.
      return ComputerSettings.AllowPayTickets && !ComputerSettings.HidePriceOnDisplay && _canPayTicket;
    }

    #region view actions
    /// <summary>
    /// Command objects bound by the view. Their availability is refreshed through
    /// InvalidateAllActions.
    /// </summary>
    public ViewAction HoldTicketCmd { get; set; }
    public ViewAction GrossWeightCmd { get; set; }
    public ViewAction QuanityCmd { get; set; }
    public ViewAction TareWeightCmd { get; set; }
    public ViewAction ChangeCustomerCmd { get; set; }
    public ViewAction DeductDollarCmd { get; set; }
    public ViewAction DeductCmd { get; set; }
    public ViewAction PriceCmd { get; set; }
    public ViewAction TruckWeightCmd { get; set; }
    public ViewAction EditDetailsCmd { get; set; }
    public ViewAction PriceLookupCmd { get; set; }
    public ViewAction HomeCmd { get; set; }
    public ViewAction TicketInfoCmd { get; set; }
    public ViewAction QuickTicketCmd { get; set; }
    public ViewAction CustomerTicketCmd { get; set; }
    public ViewAction ViewHeldTicketCmd { get; set; }
    public ViewAction VoidTicketCmd { get; set; }
    public ViewAction ViewClosedTicketCmd { get; set; }
    public ViewAction ViewPaidTicketCmd { get; set; }
    public ViewAction ExitProgramCmd { get; set; }
    public ViewAction PayTicketCmd { get; set; }
    public ViewAction CloseTicketCmd { get; set; }
    public ViewAction UnvoidCommodityCmd { get; set; }
    public ViewAction RemoveCommodityCmd { get; set; }
    public ViewAction CloseWeightOnlyCmd { get; set; }
    public ViewAction EditCustomerCmd { get; set; }
    public ViewAction LookupCommodityCmd { get; set; }
    #endregion

    public string PayText
    {
      get { return _payText; }
      set
      {
        _payText = value;
        NotifyChanged("PayText");
      }
    }

    public SolidColorBrush PayButtonBrush
    {
      get { return _payButtonBrush; }
      set
      {
        _payButtonBrush = value;
        NotifyChanged("PayButtonBrush");
      }
    }

    public bool PayEnabled
    {
      get { return _payEnabled; }
      set
      {
        _payEnabled = value;
        NotifyChanged("PayEnabled");
      }
    }

    public bool UpdateButtonsEnabled
    {
      get { return _updateButtonsEnabled; }
      set
      {
        _updateButtonsEnabled = value;
        NotifyChanged("UpdateButtonsEnabled");
      }
    }

    public Guid MenuId { get; set; }

    public Guid HomeMenuId { get; set; }

    public JpeggerCaptureDataModel TicketData { get; set; }



    public int Columns
    {
      get { return _columns; }
      set
      {
        // Values below 1 are clamped, so 0 or -3 both store 1. Rows does the same.
        if (value < 1) value = 1;
        _columns = value;
        NotifyChanged("Columns");
      }
    }

    public int Rows
    {
      get { return _rows; }
      set
      {
        if (value < 1) value = 1;
        _rows = value;
        NotifyChanged("Rows");
      }
    }

    public int TicketCount
    {
      get
      {
        // Counts every entry in LineItems, voided lines included. No change notification is raised
        // for this property.
        return LineItems.Count;
      }

    }

    public long TicketNumber
    {
      get { return _ticketNumber; }
      set
      {
        _ticketNumber = value;
        // TicketNumberDisplay is derived from this value, so both names are notified.
        NotifyChanged("TicketNumber");
        NotifyChanged("TicketNumberDisplay");
      }
    }

    public string TicketNumberDisplay
    {
      get
      {
        // A long formatted with the invariant culture gives plain digits with no group separators,
        // for example 104233.
        return TicketNumber.ToString(CultureInfo.InvariantCulture);
      }
    }

    public decimal TotalGrossWeight
    {
      get { return _totalGrossWeight; }
      set
      {
        _totalGrossWeight = value;
        NotifyChanged("TotalGrossWeight");
        NotifyChanged("TotalGrossWeightDisplay");
      }
    }

    public string TotalGrossWeightDisplay
    {
      get
      {
        // The "#,#" custom format rounds to a whole number and groups thousands, so 12345.6 shows
        // as "12,346". A total of zero gives an empty number after the label.
        return String.Format("{0}: {1}", Helper.GetTextOptionsText(TextBindingName.GrossWeight), TotalGrossWeight.ToString("#,#", CultureInfo.InvariantCulture));
      }
    }

    public decimal TotalExtendedAmount
    {
      get { return _totalExtendedAmount; }
      set
      {
        _totalExtendedAmount = value;
        NotifyChanged("TotalExtendedAmount");
        NotifyChanged("TotalExtendedAmountDisplay");
      }
    }

    public string ValueLabel
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Value);
      }
    }

    public string TotalExtendedAmountDisplay
    {
      get
      {
        // Rounds to two places away from zero before applying the current culture's currency
        // format. So 10.125 becomes 10.13, where the default banker's rounding would give 10.12.
        return Math.Round(TotalExtendedAmount, 2, MidpointRounding.AwayFromZero).ToString("c", CultureInfo.CurrentCulture);
      }
    }

    public string CurrentUser
    {
      get
      {
        return FenlaRaPrincipal.CurrentUserName;
      }
    }

    public bool AccountPyblExist { get; set; }

    public TicketDataViewModel TicketInfo
    {
      get { return _ticketInfo; }
      set
      {
        // When one ticket replaces another for a different customer, OverridePrice runs before the
        // new ticket is stored. Setting to or from null skips it.
        if (_ticketInfo != null && value != null)
        {
          if (_ticketInfo.CustomerId != value.CustomerId)
            OverridePrice(false, null, false, false);
        }
        _ticketInfo = value;
        NotifyChanged("TicketInfo");
        // Any ticket change refreshes every command, since many of their conditions read
        // TicketInfo.
        InvalidateAllActions();
      }
    }

    public string CustomerNumber { get; set; }

    public TruckWeightDataViewModel TruckWeightData { get; set; }

    public DateTime Date { get; set; }

    public TicketHeaderStatus TicketStatus { get; set; }

    public ObservableCollection<LineItemDataViewModel> LineItems { get; set; }

    /// <summary>
    /// The setter raises no change notification, so replacing the collection is not announced to
    /// bindings.
    /// </summary>
    public ObservableCollection<LineItemDeductionDataViewModel> LineItemsDeduction
    {
      get { return _lineItemDeduction; }
      set { _lineItemDeduction = value; }
    }

    public bool ShowVinEdit { get; set; }

    public LineItemDataViewModel SelectedLineItem
    {
      get { return _selectedLineItem; }
      set
      {

        // Hides validation on the previously selected line before the selection moves.
        if (_selectedLineItem != null)
          _selectedLineItem.IsValidationVisible = false;
        _selectedLineItem = value;
        NotifyChanged("SelectedLineItem");
        // A null selection stops here, so the button visibilities keep whatever the previous
        // selection left them as.
        if (SelectedLineItem == null) return;

        // Lines measured in "EA" get the each-unit buttons. Every other unit shows the weight
        // buttons unless the ticket is truck-percent. This branch reads TicketInfo, so a ticket
        // must be set whenever a non-EA line is selected.
        if (SelectedLineItem.UnitOfMeasure == "EA")
        {
          ShowEachUnitButton();
        }
        else
        {
          // update buttons to show the weight buttons to be able to edit them
          if (!TicketInfo.IsTruckPercent)
            BuyButtonsWeightVisibility = Visibility.Visible;
          SetWeightColorsActive();

        }

        if (SelectedLineItem.NeedsVehicleIdentificationNumber)
          ShowVinEdit = true;
        else
          ShowVinEdit = false;

        // this will set the buttons visible for Inventory count
        CanInventory();

        // Void lines offer unvoid and Closed lines offer remove. Any other status leaves both
        // buttons as they were.
        if (SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Void)
        {
          RemoveCommodityButtonVisibility = Visibility.Collapsed;
          UnvoidCommodityButtonVisibility = Visibility.Visible;
        }
        else if (SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Closed)
        {
          RemoveCommodityButtonVisibility = Visibility.Visible;
          UnvoidCommodityButtonVisibility = Visibility.Collapsed;
        }
        InvalidateAllActions();
        // Asks the selected line to re-announce its government report validation results, so the
        // view refreshes them for the new selection.
        SelectedLineItem.NotifyChanged("GovernmentReportValidationResultCollection");
      }
    }
    private void SetQuantityColorsActive()
    {
      // The active button gets the "-1" background and foreground resources, and the other button
      // gets the "-2" pair. SetWeightColorsActive swaps the roles.
      QuantityButtonBrush = GetBrushFromResource("Item-Background-1");
      QuantityButtonText = GetBrushFromResource("Item-Foreground-1");
      GrossButtonBrush = GetBrushFromResource("Item-Background-2");
      GrossButtonText = GetBrushFromResource("Item-Foreground-2");
    }

    private void SetWeightColorsActive()
    {
      GrossButtonBrush = GetBrushFromResource("Item-Background-1");
      GrossButtonText = GetBrushFromResource("Item-Foreground-1");
      QuantityButtonBrush = GetBrushFromResource("Item-Background-2");
      QuantityButtonText = GetBrushFromResource("Item-Foreground-2");
    }


    public List<QuickCustomerVehicleDataViewModel> VehicleList { get; set; }

    public TouchViewAction SelectedTouchActionButton { get; set; }

    public Visibility QuickTicketVisibility
    {
      get { return _quickTicketVisibility; }
      set
      {
        _quickTicketVisibility = value;
        NotifyChanged("QuickTicketVisibility");
      }
    }

    public Visibility DefaultButtonsVisibility
    {
      get { return _defaultButtonsVisibility; }
      set
      {
        _defaultButtonsVisibility = value;
        NotifyChanged("DefaultButtonsVisibility");
        // Keeps the bool AreDefaultButtonsVisible in step with the Visibility value.
        // BuyButtonsVisibility mirrors IsBuyButtonsVisible the same way.
        AreDefaultButtonsVisible = _defaultButtonsVisibility == Visibility.Visible;
      }
    }

    public Visibility BuyButtonsVisibility
    {
      get { return _buyButtonsVisibility; }
      set
      {
        _buyButtonsVisibility = value;
        NotifyChanged("BuyButtonsVisibility");
        IsBuyButtonsVisible = _buyButtonsVisibility == Visibility.Visible;
      }
    }

    public bool IsBuyButtonsVisible
    {
      get { return _isBuyButtonsVisible; }
      set
      {
        _isBuyButtonsVisible = value;
        NotifyChanged("IsBuyButtonsVisible");
      }
    }

    public Visibility BuyButtons2Visibility
    {
      get { return _buyButtons2Visibility; }
      set
      {
        _buyButtons2Visibility = value;
        NotifyChanged("BuyButtons2Visibility");
      }
    }

    public Visibility HoldButtonsVisibility
    {
      get { return _holdButtonsVisibility; }
      set
      {
        _holdButtonsVisibility = value;
        NotifyChanged("HoldButtonsVisibility");
      }
    }

    public Visibility BuyButtonsWeightVisibility
    {
      get { return _buyButtonsWeightVisibility; }
      set
      {
        _buyButtonsWeightVisibility = value;
        NotifyChanged("BuyButtonsWeightVisibility");
      }
    }

    public Visibility PriceButtonVisibility
    {
      get { return _priceButtonVisibility; }
      set
      {
        _priceButtonVisibility = value;
        NotifyChanged("PriceButtonVisibility");
      }
    }

    /// <summary>
    /// determines if the Edit button is visible
    /// </summary>
    public Visibility EditDetailsButtonVisibility
    {
      get { return _editDetailsButtonVisibility; }
      set
      {
        _editDetailsButtonVisibility = value;
        NotifyChanged("EditDetailsButtonVisibility");
      }
    }

    public Visibility UnvoidCommodityButtonVisibility
    {
      get { return _unvoidCommodityButtonVisibility; }
      set
      {
        _unvoidCommodityButtonVisibility = value;
        NotifyChanged("UnvoidCommodityButtonVisibility");
      }
    }

    public Visibility RemoveCommodityButtonVisibility
    {
      get { return _removeCommodityButtonVisibility; }
      set
      {
        _removeCommodityButtonVisibility = value;
        NotifyChanged("RemoveCommodityButtonVisibility");
      }
    }

    public Visibility HomeButtonVisibility
    {
      get { return _homeButtonVisibility; }
      set
      {
        _homeButtonVisibility = value;
        NotifyChanged("HomeButtonVisibility");
      }
    }

    public Visibility TruckLoadNetWeightVisibility
    {
      get { return _truckLoadNetWeightVisibility; }
      set
      {
        _truckLoadNetWeightVisibility = value;
        NotifyChanged("TruckLoadNetWeightVisibility");
        // Also announces TruckLoadNetWeight, because that property's own setter raises a change
        // only for TruckLoadNetWeightDisplay.
        NotifyChanged("TruckLoadNetWeight");
      }
    }

    public decimal TruckLoadNetWeight
    {
      get { return _truckLoadNetWeight; }
      set
      {
        _truckLoadNetWeight = value;
        NotifyChanged("TruckLoadNetWeightDisplay");
      }
    }

    public Visibility CloseWeightOnlyButtonVisibility
    {
      get { return _closeWeightOnlyButtonVisibility; }
      set
      {
        _closeWeightOnlyButtonVisibility = value;
        NotifyChanged("CloseWeightOnlyButtonVisibility");
      }
    }

    /// <summary>
    /// Is Price visible
    /// </summary>
    public Visibility PriceVisibility
    {
      get { return _priceVisibility; }
      set
      {
        _priceVisibility = value;
        NotifyChanged("PriceVisibility");
      }

    }
  }
}
