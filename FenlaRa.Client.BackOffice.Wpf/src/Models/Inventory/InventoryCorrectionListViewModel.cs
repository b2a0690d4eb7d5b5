/*
 * Lets the user correct an inventory item that has gone negative by moving stock into it from
 * other inventory items. The constructor copies the negative-inventory details onto the model and
 * works out the movement date. It then starts an asynchronous chain: combo lists load first, then
 * suggested source movements, then the existing closed correction adjustments. Saving also runs as
 * a chain: validation, an optional prompt to lock costs, fetching the next adjustment number, and
 * then one save request. That request holds a pair of linked adjustments for each non-empty
 * movement, one taking stock from the source and one adding it here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using Mapper = CODE.Framework.Core.Utilities.Mapper;
using InventoryAdjustmentType = FenlaRa.Service.Contracts.BackOffice.AdjustmentType;
using InventoryStatus = FenlaRa.Service.Contracts.BackOffice.AdjustmentStatus;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class InventoryCorrectionListViewModel : ViewModel, FenlaRa.Client.BackOffice.Wpf.Classes.IViewModelExtended
    {
        /// <summary>
        /// Yard used for the source-inventory lookup and for the next-number request; an empty
        /// value turns Select Source Inventory into a no-op.
        /// </summary>
        private readonly Guid _yardId;
        private readonly Guid _inventoryId;
        /// <summary>
        /// Ids of adjustments to show as existing corrections; when the list is empty,
        /// LoadExistingAdjustments returns without clearing or querying.
        /// </summary>
        private readonly List<Guid> _adjustmentIds;
        /// <summary>
        /// Start of the current inventory period; movements dated before it are rejected on save,
        /// and it is the beginning date sent with the suggestion and status queries.
        /// </summary>
        private readonly DateTime _currentInventoryDateTime;
        private SolidColorBrush _cumulativeCostBrush;
        private SolidColorBrush _cumulativeLooseBrush;
        private ObservableCollection<InventoryAdjustmentDataModel> _existingAdjustments = new ObservableCollection<InventoryAdjustmentDataModel>();
        private InventoryAdjustmentDataModel _selectedSuggestedMovement;
        private ObservableCollection<InventoryAdjustmentDataModel> _suggestedMovements = new ObservableCollection<InventoryAdjustmentDataModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _unitList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _adjustmentReasonList = new ObservableCollection<UserDefinedComboListViewModel>();
        private decimal? _initialCumulativeLoose;
        private decimal? _initialCumulativeCost;

        /// <summary>
        /// The order matters here: Mapper.Map fills the initial cost and loose dates that
        /// SetEarliestDate reads, and SetEarliestDate must run before LoadComboList because the
        /// loading chain stamps every suggested movement with EarliestDate.
        /// </summary>
        public InventoryCorrectionListViewModel(InventoryNegativeData invData)
        {
            HistoricalTrendBrush = new SolidColorBrush(Colors.Yellow);
            ViewTitle = "Correct Inventory: " + invData.NegativeInfo.PrintDescription;

            _inventoryId = invData.NegativeInfo.InventoryId;
            _adjustmentIds = invData.AdjustmentIds;
            _yardId = invData.YardId;
            // Copies matching properties from the negative info onto this model, such as the
            // cumulative values, their dates and the unit of measure; the cumulative setters also
            // pick their brushes here.
            Mapper.Map(invData.NegativeInfo, this);
            _currentInventoryDateTime = invData.CurrentInventoryDateTime;
            // When neither initial date is set, this asks the controller to close the view, but
            // construction still carries on afterwards.
            SetEarliestDate();
            LoadComboList();

            Actions.Add(new ViewAction("New Adjustment", false, (action, state) => { NewAdjustment(); }, brushResourceKey: "CODE.Framework-Icon-Go"));
            Actions.Add(new ViewAction("Select Source Inventory", false, (action, state) => { SelectInventory(); }, brushResourceKey: "CODE.Framework-Icon-Search"));
            // Remove Movement can run only while a suggested movement is selected; the
            // SelectedSuggestedMovement setter re-evaluates this check.
            Actions.Add(new ViewAction("Remove Movement", false , (action, state) => { RemoveMovement(); }, (action, state) => SelectedSuggestedMovement != null, brushResourceKey: "CODE.Framework-Icon-Dislike"));
            Actions.Add(new ViewAction("Save Movements", false, (action, state) => { ValidateMovement(); }, brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this));
            EditCommand = new ViewAction("Edit Adjustment", false, (action, state) => { EditAdjustment(); });

            // Registers this open correction view in a shared collection; ClosedEvent removes it
            // again when the view closes.
            InventoryCorrectionObject.ViewModelCollection.Add(this);
            Closed += ClosedEvent;
        }

        public SolidColorBrush HistoricalTrendBrush { get; set; }
        /// <summary>
        /// One second before the earlier of the initial cost and loose dates. It is the default
        /// date for new movements, the latest date for suggestions and the date passed to
        /// MakeAdjustments.
        /// </summary>
        public DateTime EarliestDate { get; set; }

        public string Code { get; set; }

        public string PrintDescription { get; set; }

        public Guid InventoryId { get; set; }

        public DateTime? LowestLooseDateOfAdjustment { get; set; }

        public DateTime? InitialLooseDateOfAdjustment { get; set; }

        /// <summary>
        /// A negative value shows in red, while zero or a positive value shows in green; for
        /// example -5 gives red and 0 gives green.
        /// </summary>
        public decimal? InitialCumulativeLoose
        {
            get { return _initialCumulativeLoose; }

            set
            {
                _initialCumulativeLoose = value;

                // A null value is stored, but the brush keeps its previous colour and no change
                // notification is raised.
                if(_initialCumulativeLoose == null)
                    return;

                CumulativeLooseBrush = _initialCumulativeLoose < 0 ? new SolidColorBrush(Colors.Red) : new SolidColorBrush(Colors.Green);
                NotifyChanged("InitialCumulativeLoose");
            }
        }

        public decimal? LowestCumulativeLoose { get; set; }

        public Guid? InitialLooseAdjustmentId { get; set; }

        public Guid? LowestLooseAdjustmentId { get; set; }

        /// <summary>
        /// The brush follows the same rule as for loose weight: red below zero, green at zero or
        /// above.
        /// </summary>
        public decimal? InitialCumulativeCost
        {
            get { return _initialCumulativeCost; }
                
            set
            {
                _initialCumulativeCost = value;

                if (_initialCumulativeCost == null)
                    return;

                CumulativeCostBrush = _initialCumulativeCost < 0 ? new SolidColorBrush(Colors.Red) : new SolidColorBrush(Colors.Green);
                NotifyChanged("InitialCumulativeCost");    
            }
        }
        /// <summary>
        /// Gives an empty string when there is no value; otherwise it rounds to two places with
        /// Math.Round's default midpoint-to-even rule, so 2.125 shows as "2.12" and 2.126 shows as
        /// "2.13".
        /// </summary>
        public string LowestCumulativeCostDisplay
        {
            get { return LowestCumulativeCost.HasValue ? String.Format("{0:0.00}", Math.Round(LowestCumulativeCost.Value, 2)) : ""; }
        }

        /// <summary>
        /// Formats the same way as LowestCumulativeCostDisplay. No change notification is raised
        /// for it, even when InitialCumulativeCost changes.
        /// </summary>
        public string InitialCumulativeCostDisplay
        {
            get { return InitialCumulativeCost.HasValue ? String.Format("{0:0.00}", Math.Round(InitialCumulativeCost.Value, 2)) : ""; }
        }


        public decimal? LowestCumulativeCost { get; set; }

        public DateTime? LowestCostDateOfAdjustment { get; set; }

        public DateTime? InitialCostDateOfAdjustment { get; set; }

        public string InitialLooseUnitOfMeasure { get; set; }

        public string LowestLooseUnitOfMeasure { get; set; }

        public string UnitOfMeasure { get; set; }

        public DateTime LastAdjustmentDate { get; set; }

        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Defines the brush color that will be displayed for the cumulative cost value
        /// </summary>
        public SolidColorBrush CumulativeCostBrush
        {
            get { return _cumulativeCostBrush; }
            set { _cumulativeCostBrush = value; NotifyChanged("CumulativeCostBrush"); }
        }

        /// <summary>
        /// Defines the brush color that will be displayed for the cumulative loose value
        /// </summary>
        public SolidColorBrush CumulativeLooseBrush
        {
            get { return _cumulativeLooseBrush; }
            set { _cumulativeLooseBrush = value; NotifyChanged("CumulativeLooseBrush"); }
        }
        
        public string ViewTitle { get; set; }

        public ViewAction EditCommand { get; set; }

        public InventoryAdjustmentDataModel SelectedExistingAdjustment { get; set; }

        public ObservableCollection<InventoryAdjustmentDataModel> ExistingAdjustments
        {
            get { return _existingAdjustments; }
            set { _existingAdjustments = value; }
        }

        /// <summary>
        /// Setting the selection re-evaluates every action, so the Remove Movement button turns on
        /// or off to match.
        /// </summary>
        public InventoryAdjustmentDataModel SelectedSuggestedMovement
        {
            get { return _selectedSuggestedMovement; }
            set { _selectedSuggestedMovement = value; InvalidateAllActions();}
        }

        public ObservableCollection<InventoryAdjustmentDataModel> SuggestedMovements
        {
            get { return _suggestedMovements; }
            set { _suggestedMovements = value; NotifyChanged("SuggestedMovements");}
        }

        public ObservableCollection<UserDefinedComboListViewModel> UnitList
        {
            get { return _unitList; }
            set { _unitList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> AdjustmentReasonList
        {
            get { return _adjustmentReasonList; }
            set { _adjustmentReasonList = value; }
        }

        public bool IsCancel { get; set; }

        /// <summary>
        /// Removes every suggested movement whose Id matches the selected one, so duplicates that
        /// share an Id go together.
        /// </summary>
        private void RemoveMovement()
        {
            if(SelectedSuggestedMovement == null)
                return;

            SuggestedMovements.RemoveAll(movement => movement.Id == SelectedSuggestedMovement.Id);
        }

        /// <summary>
        /// The sender is the closing model itself; removing it here balances the add made in the
        /// constructor.
        /// </summary>
        private void ClosedEvent(object o, EventArgs e)
        {
            var model = o as InventoryCorrectionListViewModel;
            InventoryCorrectionObject.ViewModelCollection.Remove(model);
        }

        /// <summary>
        /// Example: a cost date at 10:00:00 and a loose date at 09:30:00 on the same day give an
        /// EarliestDate of 09:29:59. When only one date is set, that date minus one second is used.
        /// </summary>
        private void SetEarliestDate()
        {
            if (InitialCostDateOfAdjustment == null && InitialLooseDateOfAdjustment == null)
            {
                Controller.CloseViewForModel(this);
                return;
            }

            if (InitialCostDateOfAdjustment != null && InitialLooseDateOfAdjustment != null)
                EarliestDate =
                    new[] { InitialCostDateOfAdjustment.Value, InitialLooseDateOfAdjustment.Value }.Min();
            else if (InitialCostDateOfAdjustment != null)
                EarliestDate = InitialCostDateOfAdjustment.Value;
            else
                EarliestDate = InitialLooseDateOfAdjustment.Value;

            EarliestDate = EarliestDate.AddSeconds(-1);
        }

        /// <summary>
        /// Adds the loose weight of each suggested movement dated on or before the initial loose
        /// date into InitialCumulativeLoose. Because it goes through the setter, the brush is
        /// updated on every step.
        /// </summary>
        public void RecalculateCurrentNegatives()
        {
            // Check to see if we have movements
            if (!SuggestedMovements.Any())
                return;

            // When InitialLooseDateOfAdjustment is null, the date comparison below is false for
            // every movement, so nothing is added.
            if (InitialCumulativeLoose != null)
            {
                    // ToList takes a snapshot of the matching movements before the loop begins
                    // changing the cumulative value.
                    foreach (var mv in SuggestedMovements.Where(mv => mv.DateOfAdjustment <= InitialLooseDateOfAdjustment).ToList())
                    {
                        // The movement's unit text must be a ConversionWeight name; Enum.Parse
                        // throws for any other text.
                        var convFrom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), mv.UnitOfMeasure);
                        var convTo = YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB
                            ? ConversionWeight.LB
                            : ConversionWeight.KG;

                        var loose = UnitConverter.ConvertToUnit(mv.LooseWeight, convTo, convFrom);
                        InitialCumulativeLoose = InitialCumulativeLoose + loose;
                    }
            }
        }
        
        /// <summary>
        /// Calls the service and replaces a null or wrongly typed reply with a populated failure
        /// response, so the callback can always check Success. The other static service wrappers
        /// below follow the same pattern.
        /// </summary>
        private static GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryComboLists(request)) as GetInventoryComboListsResponse ??
                           ServiceHelper.PopulateNullResponse<GetInventoryComboListsResponse>();

            return response;
        }

        /// <summary>
        /// Asks for commodity units and adjustment reasons, but not yards. Suggested movements load
        /// only after this succeeds, because they need UnitList to find the default scale unit.
        /// </summary>
        private void LoadComboList()
        {
            AsyncWorker.Execute(() => GetInventoryComboLists(new GetInventoryComboListsRequest
                {
                    IncludeYards = false,
                    IncludeUnits = true,
                    RequestList = new List<UserDefinedType>
                        {
                            UserDefinedType.AdjustmentReason
                        }
                }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            // Units are keyed by Code, while reasons use
                                            // CodeValue; both end up in CodeValue for binding.
                                            foreach (var cbi in response.CommodityUnits)
                                            {
                                                UnitList.Add(new UserDefinedComboListViewModel { Id = cbi.Id, CodeValue = cbi.Code });
                                            }

                                            foreach (var cbi in response.AdjustmentReasons)
                                            {
                                                AdjustmentReasonList.Add(new UserDefinedComboListViewModel { Id = cbi.Id, CodeValue = cbi.CodeValue });
                                            }

                                            LoadSuggestedMovements();
                                        }
                                        else
                                        {
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                        }
                                    }, this, ModelStatus.Busy);
        }

        /// <summary>
        /// Opens the inventory lookup without loading on open, passing the yard and this inventory.
        /// The chosen item comes back through GetInventoryClosed.
        /// </summary>
        private void SelectInventory()
        {
            if (_yardId == Guid.Empty)
                return;

            var events = new ViewResultEventSinks();
            events.ViewClosed += GetInventoryClosed;
            Controller.Action("Inventory",
                              "InventoryLookupForMovement",
                              new {loadOnOpen = false, _yardId, InventoryId},
                              events);
        }

        /// <summary>
        /// Does nothing when the lookup returns another model type or no selection; otherwise it
        /// adds a zero-weight transfer from the chosen inventory.
        /// </summary>
        private void GetInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as InventoryLookupViewModel;
            if (model == null || model.SelectedInventoryItem == null)
                return;

            var inventory = model.SelectedInventoryItem;
            // Finds the unit list entry that matches the yard's default scale weight, which is LB
            // or KG.
            var defaultScale =
                UnitList.FirstOrDefault(
                    unit =>
                    unit.CodeValue ==
                    (YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB
                         ? ConversionWeight.LB.ToString()
                         : ConversionWeight.KG.ToString()));

            // Uses the chosen inventory's own default unit when it is in the list, and the yard
            // default scale otherwise.
            var invUnit =
                UnitList.FirstOrDefault(unit => unit.CodeValue == inventory.DefaultUnitOfMeasure) ??
                defaultScale;

            // The date and time are split: SelectedTime comes from converting the long time
            // string, so it carries only EarliestDate's time of day.
            SuggestedMovements.Add(new InventoryAdjustmentDataModel(null, true) {
                                                                        InventoryId = inventory.Id,
                                                                        Code = inventory.Code,
                                                                        PrintDescription = inventory.PrintDescription,
                                                                        SelectedDate = EarliestDate.Date,
                                                                        SelectedTime = Convert.ToDateTime(EarliestDate.ToLongTimeString()),
                                                                        UnitOfMeasure = invUnit.CodeValue,
                                                                        CostUnitOfMeasure = invUnit.CodeValue,
                                                                        LooseWeight = Decimal.Zero,
                                                                        UserId = FenlaRaPrincipal.CurrentUserId,
                                                                        AdjustmentType = (int)InventoryAdjustmentType.Transfer,
                                                                    });

            // Raised by hand because changing the collection's contents does not trigger the
            // SuggestedMovements setter.
            NotifyChanged("SuggestedMovements");
        }

        /// <summary>
        /// Correction adjustments open EditAdjustments and transfers open EditMovement; any other
        /// type opens nothing.
        /// </summary>
        private void EditAdjustment()
        {
            if (SelectedExistingAdjustment == null)
                return;

            var events = new ViewResultEventSinks();
            events.ViewClosed += EditAdjustmentClosed;

            switch (SelectedExistingAdjustment.AdjustmentType)
            {
                case (int)InventoryAdjustmentType.Correction:
                    Controller.Action("Inventory",
                                       "EditAdjustments",
                                       new { InventoryAdjustmentId = SelectedExistingAdjustment.Id },
                                       events);
                    break;
                case (int)InventoryAdjustmentType.Transfer:
                    Controller.Action("Inventory",
                                      "EditMovement",
                                      new { InventoryAdjustmentId = SelectedExistingAdjustment.Id },
                                      events);
                    break;
            }
        }

        /// <summary>
        /// This handler is shared by edit and new-adjustment views. Existing adjustments reload
        /// only when the closed view returns an InventoryAdjustmentsEditViewModel.
        /// </summary>
        private void EditAdjustmentClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as InventoryAdjustmentsEditViewModel;
            if (model == null)
                return;

            Reload();
        }

        private void Reload()
        {
            LoadExistingAdjustments();
        }

        private void NewAdjustment()
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += EditAdjustmentClosed;
            Controller.Action("Inventory",
                              "MakeAdjustments",
                              new { InventoryId, Date = EarliestDate },
                              events);
        }

        private static GetInventoryAdjustmentStatusResponse GetInventoryAdjustmentStatus(GetInventoryAdjustmentStatusRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryAdjustmentStatus(request)) as GetInventoryAdjustmentStatusResponse ??
                           ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentStatusResponse>();

            return response;
        }

        /// <summary>
        /// Maps the service's inventory item onto this model and then rebuilds the suggested
        /// movements.
        /// </summary>
        private void LoadInventoryStatus()
        {
            AsyncWorker.Execute(() => GetInventoryAdjustmentStatus(new GetInventoryAdjustmentStatusRequest
            {
                InventoryId = _inventoryId,
                BeginningDate = _currentInventoryDateTime
            }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        Mapper.Map(response.InventoryItem, this);
                                        LoadSuggestedMovements();
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this, ModelStatus.Busy);
        }

        private static GetInventoryAdjustmentResponse GetInventoryAdjustment(GetInventoryAdjustmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryAdjustment(request)) as GetInventoryAdjustmentResponse ??
                           ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentResponse>();

            return response;
        }

        /// <summary>
        /// Clears the grid before the query starts, so on a failed response the existing list stays
        /// empty and no error is shown.
        /// </summary>
        private void LoadExistingAdjustments()
        {
            if(!_adjustmentIds.Any())
                return;

            ExistingAdjustments.Clear();
            AsyncWorker.Execute(() => GetInventoryAdjustment(new GetInventoryAdjustmentRequest {
                Adjustments = _adjustmentIds,
                AdjustmentType = (int)InventoryAdjustmentType.Correction
            }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Only adjustments with Closed status are shown, even
                                        // though all requested ids are queried as Correction type.
                                        foreach (var adjust in response.InventoryAdjustments.Where(adj => adj.AdjustmentStatus == (int)InventoryStatus.Closed))
                                        {
                                            var newAdjust = new InventoryAdjustmentDataModel(null, false);
                                            Mapper.Map(adjust, newAdjust);
                                            // The associated link prefers the from side and falls
                                            // back to the to side; the same applies to the
                                            // associated inventory below.
                                            newAdjust.AssociateId = adjust.FromInventoryAdjustmentId ?? adjust.ToInventoryAdjustmentId;
                                            newAdjust.AssociateInventory = adjust.FromInventory ?? adjust.ToInventory;
                                            newAdjust.AdjustmentAverageCost = adjust.AverageCost;
                                            newAdjust.Cost = adjust.Cost;

                                            ExistingAdjustments.Add(newAdjust);
                                        }

                                        // Passes an empty property name so bindings refresh every
                                        // property after the bulk load.
                                        NotifyChanged("");
                                    }
                                }, this, ModelStatus.Busy);
        }

        private static GetSuggestedInventoryForAdjustmentResponse GetSuggestedInventoryForAdjustment(GetSuggestedInventoryForAdjustmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSuggestedInventoryForAdjustment(request)) as GetSuggestedInventoryForAdjustmentResponse ??
                           ServiceHelper.PopulateNullResponse<GetSuggestedInventoryForAdjustmentResponse>();

            return response;
        }

        /// <summary>
        /// Clears the current suggestions, including any sources the user added by hand, and then
        /// queries for inventory items to move from.
        /// </summary>
        private void LoadSuggestedMovements()
        {
            SuggestedMovements.Clear();
            // Movements are searched from sixty days back, bounded by the current inventory period
            // and EarliestDate.
            AsyncWorker.Execute(() => GetSuggestedInventoryForAdjustment(new GetSuggestedInventoryForAdjustmentRequest {
                InventoryId = _inventoryId,
                BeginningDateForMovements = DateTime.Now.AddDays(-60),
                BeginningDate = _currentInventoryDateTime,
                LatestDate = EarliestDate
            }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Falls back to "LB" further down when the unit list has
                                        // no entry for the yard's default scale.
                                        var defaultScale =
                                        UnitList.FirstOrDefault(
                                            unit =>
                                            unit.CodeValue ==
                                            (YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB
                                                 ? "LB"
                                                 : "KG"));

                                        // Skips this inventory itself and keeps one row per
                                        // inventory Id, taking the first when the service returns
                                        // duplicates.
                                        foreach (var inv in response.InventoryItems.Where(item => item.Id != InventoryId).GroupBy(y => y.Id).Select(y => y.First()))
                                        {
                                            var trans = new InventoryAdjustmentDataModel(null, true)
                                            {
                                                UserId = FenlaRaPrincipal.CurrentUserId,
                                                SelectedDate = EarliestDate.Date,
                                                SelectedTime = Convert.ToDateTime(EarliestDate.ToLongTimeString()),
                                                AdjustmentAverageCost = inv.AverageCost
                                            };

                                            // Id is excluded from the mapping so the movement
                                            // keeps its own Id, which is what RemoveMovement
                                            // matches on. The source inventory's Id is stored in
                                            // InventoryId instead.
                                            Mapper.Map(inv, trans, new CODE.Framework.Core.Utilities.MappingOptions() { ExcludedFields = new System.Collections.Generic.List<string>() { "Id" } });
                                            trans.InventoryId = inv.Id;
                                            trans.LooseWeight = decimal.Zero;
                                            trans.UnitOfMeasure = defaultScale == null ? "LB" : defaultScale.CodeValue;
                                            trans.CostUnitOfMeasure = defaultScale == null ? "LB" : defaultScale.CodeValue;
                                            trans.DateOfAdjustment = EarliestDate;
                                            SuggestedMovements.Add(trans);
                                        }

                                        // Selects the first suggestion, or null when there are
                                        // none, and then loads the existing adjustments as the
                                        // last step of the loading chain.
                                        SelectedSuggestedMovement = SuggestedMovements.FirstOrDefault();
                                        LoadExistingAdjustments();
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this, ModelStatus.Busy);
        }
       
        /// <summary>
        /// Second validation step: dates must fall between the start of the current inventory
        /// period and now, and costs that do not match the average cost can be locked before
        /// saving.
        /// </summary>
        private void ValidateEntries()
        {
            if (SuggestedMovements.Any(adjustment => adjustment.DateOfAdjustment > DateTime.Now ||
                                                    adjustment.DateOfAdjustment < _currentInventoryDateTime))
            {
                Controller.Notification("Movements must occur\r\nwithin current inventory \r\nmonth");
                return;
            }

            // Example: an average cost of 0.25 and a loose weight of 100 give 25.00, so an entered
            // cost of 30 is flagged unless that movement already has a manual cost override.
            var modCost =
                SuggestedMovements.Where(
                    adjust => !adjust.IsManualCostOverride && adjust.Cost != (Math.Round(adjust.AverageCost * adjust.LooseWeight, 2)))
                                  .ToList();

            if (modCost.Any())
            {
                // Joins names with line breaks; with several names, every name after the first is
                // followed by an extra line break. The Any check above keeps Aggregate from
                // running on an empty list.
                var names = modCost.Select(item => item.PrintDescription).Aggregate((current, next) => current + "\r\n" + next + "\r\n");
                MessageBoxHelper.Show("The following movements have costs that are not based on existing inventory:\r\n" +
                                      names + " Would you like to lock these costs?",
                                      "Lock Adjustment Cost", MessageBoxButtons.YesNo,
                                      MessageBoxImages.Question,
                                      result =>
                                      {
                                          if (result.ModelMessageBox.Result ==
                                              MessageBoxResults.Yes)
                                          {
                                              // Yes locks the cost of every suggested movement,
                                              // not only the flagged ones.
                                              foreach (var mov in SuggestedMovements)
                                              {
                                                  mov.IsManualCostOverride = true;
                                              }
                                              GetNextNumber();
                                          }

                                          // No saves without locking; any other way of dismissing
                                          // the box saves nothing.
                                          if (result.ModelMessageBox.Result == MessageBoxResults.No)
                                          {
                                              GetNextNumber();
                                          }
                                      });
            }
            else
            {
                GetNextNumber();
            }
        }

        /// <summary>
        /// First validation step. If every weight is zero, including when there are no movements,
        /// it returns without a message. Any negative weight is refused before the date and cost
        /// checks.
        /// </summary>
        private void ValidateMovement()
        {
            if (SuggestedMovements.All(mv => mv.LooseWeight == Decimal.Zero))
                return;

            var negMov = SuggestedMovements.Any(move => move.LooseWeight < Decimal.Zero);

            if (negMov)
            {
                Controller.Notification("Negative movements\r\nare not allowed");
                return;
            }

            ValidateEntries();
        }

        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetNextNumber(request)) as GetNextNumberResponse ??
                           ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();

            return response;
        }

        /// <summary>
        /// Asks for the next inventory adjustment number for this yard; the save happens only when
        /// it succeeds, and that number becomes the request's transaction number.
        /// </summary>
        private void GetNextNumber()
        {
            AsyncWorker.Execute(() => GetNextNumber(new GetNextNumberRequest { NumberType = NextNumberType.InventoryAdjustment, YardId = _yardId }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        SaveMovements(response.NextNumber);
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this, ModelStatus.Busy);
        }

        /// <summary>
        /// Builds one request with two linked transfer adjustments per movement: one on the source
        /// inventory and one on this inventory.
        /// </summary>
        private void SaveMovements(long transactionNumber = 0)
        {
            var request = new SaveInventoryAdjustmentsRequest();

            // Movements with both zero cost and zero weight are left out, as are the untouched
            // suggestions.
            foreach (var mv in SuggestedMovements.Where(s => s.Cost != Decimal.Zero || s.LooseWeight != Decimal.Zero))
            {
                if (mv.AdjustmentDescription == null)
                {
                    mv.AdjustmentDescription = string.Empty;
                }

                mv.FromMovement = true;

                var inventoryAdjustmentInformation = new InventoryAdjustmentInformation();
                // The source-side record takes its fields, including Id, from the movement.
                Mapper.Map(mv, inventoryAdjustmentInformation);
                // The sign is flipped on the adjustment, so the movement keeps what was entered and
                // a failed save can be tried again.
                inventoryAdjustmentInformation.LooseWeight = (-1 * mv.LooseWeight);
                inventoryAdjustmentInformation.Cost = (-1 * mv.Cost);
                inventoryAdjustmentInformation.AdjustmentType = (int)InventoryAdjustmentType.Transfer;
                inventoryAdjustmentInformation.UserId = FenlaRaPrincipal.CurrentUserId;
                request.InventoryAdjustments.Add(inventoryAdjustmentInformation);

                // Example: a movement of 100 with a cost of 50 gives a source record of -100 and
                // -50, and this record of +100 and +50. Its weight uses Math.Abs and its cost
                // flips the sign again.
                var toInvAdjustment = new InventoryAdjustmentInformation
                {
                    Id = Guid.NewGuid(),
                    InventoryId = InventoryId,
                    InventoryTransactionId = Guid.Empty,
                    AdjustmentType = (int)InventoryAdjustmentType.Transfer,
                    AdjustmentDescription = inventoryAdjustmentInformation.AdjustmentDescription,
                    LooseWeight = Math.Abs(inventoryAdjustmentInformation.LooseWeight),
                    UnitOfMeasure = inventoryAdjustmentInformation.UnitOfMeasure,
                    CostUnitOfMeasure = inventoryAdjustmentInformation.CostUnitOfMeasure,
                    DateOfAdjustment = inventoryAdjustmentInformation.DateOfAdjustment,
                    EntryDate = DateTime.Now,
                    IsManualCostOverride = true,
                    Cost = (-1 * inventoryAdjustmentInformation.Cost),
                    FromInventoryAdjustmentId = inventoryAdjustmentInformation.Id,
                    UserId = FenlaRaPrincipal.CurrentUserId
                };

                // Together with FromInventoryAdjustmentId above, this links the two halves of the
                // transfer in both directions.
                inventoryAdjustmentInformation.ToInventoryAdjustmentId = toInvAdjustment.Id;

                request.InventoryAdjustments.Add(toInvAdjustment);
            }

            request.TransactionNumber = transactionNumber;

            request.InventoryAdjustments.ForEach(adjustment => adjustment.DateOfAdjustment = adjustment.DateOfAdjustment);


            AsyncWorker.Execute(() => SaveInventoryAdjustments(request),
                                response =>
                                {
                                    // On success the view closes, which also removes it from the
                                    // shared collection. On failure, '#' in the message becomes a
                                    // line break and the movements stay as entered, so the save
                                    // can be tried again.
                                    if (response.Success)
                                    {
                                        StatusMessageHelper.Show("Inventory has been moved.");
                                        Controller.CloseViewForModel(this);
                                    }
                                    else
                                    {
                                        MessageBoxHelper.Show(response.FailureInformation.Replace("#", "\r\n"));
                                    }
                                }, this, ModelStatus.Busy);
        }

        private static SaveInventoryAdjustmentsResponse SaveInventoryAdjustments(SaveInventoryAdjustmentsRequest request)
        {
            var response =
               new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInventoryAdjustments(request)) as SaveInventoryAdjustmentsResponse ??
               ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentsResponse>();

            return response;
        }
    }
}
