/*
 * A touch-keypad view model for editing the deductions (by weight, dollar amount or percentage) on
 * one ticket line item. The constructor stores the line item and starts an async load:
 * deduction-reason names come from the back-office service, and the line's closed deductions are
 * copied in as editable rows. Keypad commands build up the Amount text. OkExecution writes that
 * text into the selected row according to the row's type. Switching ByPercent hides the rows of
 * the other mode and sets _needsVoid. The Void All action then voids those hidden rows, asking
 * first if any were saved earlier, and closes the view with the rows left on this model.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Service.Contracts.BackOffice;
    using Classes;
    using Classes.Args;
    using Classes.Helpers;
    using Classes.Abstract;
    using System.Windows.Threading;

    public class TicketItemDeductionScaleViewModel : ViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Raw keypad text; it stays a string so keys can be appended and removed one character at
        /// a time, and is only parsed in OkExecution.
        /// </summary>
        private string _amount;
        private bool _byPercent;
        private bool _enableOkButton;
        /// <summary>
        /// Set by the ByPercent setter when the mode switches while rows exist, and read by
        /// PromptAndVoids to decide whether hidden rows must be voided before closing.
        /// </summary>
        private bool _needsVoid;
        /// <summary>
        /// Written by the SelectedDeduction setter before it does anything else, so the
        /// EnableOkButton setter it calls sees the new row rather than the old one.
        /// </summary>
        private LineItemDeductionDataViewModel _selectedDeduction;
        public bool IsKeyboardButtonVisible { get; set; }

        /// <summary>
        /// TicketItem is assigned before the load starts because AddNewDeduction, which can run
        /// from the load callback, stamps TicketItem.Id on each new row.
        /// </summary>
        public TicketItemDeductionScaleViewModel(LineItemDataViewModel ticketitem, IEnumerable<LineItemDeductionDataViewModel> deductions)
        {
            IsKeyboardButtonVisible = false;
            TicketItem = ticketitem;
            LoadDeductionDescriptions(deductions);
            // The command parameter is the key's text and is appended by PrdecimalKey to both the
            // focused TextBox and Amount.
            GetKey = new ViewAction(Helper.GetTextOptionsText(TextBindingName.EnterAmount), false, (a, o) => PrdecimalKey(o));
            BackSpaceCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.BackSpace), false, (a, o) => RemoveChar());
            ClearCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Clear), false, (a, o) => ClearString());
            ClearAllCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ClearAll), false, (a, o) => ClearAll());
            OkCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false, (a, o) => OkExecution());
            AddCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (a, o) => AddNewDeduction());
            RemoveCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), false, (a, o) => RemoveSelectedDeduction());
            // Void All first commits the pending entry and then voids rows hidden by a mode switch
            // before closing; see PromptAndVoids.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Void_All), false, (a, o) => PromptAndVoids()));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(null)));
        }

        public bool AllowActions
        {
            get { return _allowActions; }
            set
            {
                _allowActions = value;
                NotifyChanged("AllowActions");
            }
        }

        public string Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                NotifyChanged("Amount");
            }
        }

        /// <summary>
        /// Enable/Disable Deduct By Percentage mode
        /// </summary>
        public bool ByPercent
        {
            get { return _byPercent; }
            set
            {
                _byPercent = value;
                // With no rows at all, neither branch runs: only the flag changes and _needsVoid
                // stays unset, so a later Void All simply closes.
                if (value && DeductionCollection.Any())
                {
                    // Rows of the other mode are hidden, not removed, so PromptAndVoids can still
                    // find them as collapsed, non-voided rows and void them.
                    DeductionCollection.Where(ded => ded.DeductionType != (int)DeductionType.Percent)
                                       .ToList()
                                       .ForEach(d => d.DeductionVisibility = Visibility.Collapsed);

                    var percentdeductions = DeductionCollection.Where(ded => ded.DeductionType == (int)DeductionType.Percent).ToList();
                    if (!percentdeductions.Any())
                    {
                        // _byPercent is already true at this point, so AddNewDeduction takes its
                        // percent branch; every other row was just collapsed, so its visible count
                        // is 0 and one percent row is added.
                        AddNewDeduction();
                    }
                    else
                    {
                        percentdeductions.ForEach(d => d.DeductionVisibility = Visibility.Visible);
                    }

                    _needsVoid = true;
                }
                else if (!value && DeductionCollection.Any())
                {
                    // The reverse switch hides percent rows and reshows the rest, but never
                    // creates a new row.
                    DeductionCollection.Where(ded => ded.DeductionType == (int)DeductionType.Percent)
                                       .ToList()
                                       .ForEach(d => d.DeductionVisibility = Visibility.Collapsed);

                    DeductionCollection.Where(ded => ded.DeductionType != (int)DeductionType.Percent)
                                       .ToList().ForEach(d => d.DeductionVisibility = Visibility.Visible);
                    _needsVoid = true;
                }
                NotifyChanged("ByPercent");
                NotifyChanged("DeductionCollection");
                NotifyChanged("DisplayDeductionCollection");
            }
        }

        public ViewAction AddCmd { get; set; }
        public ViewAction AddOptionCommand { get; set; }
        public ViewAction BackSpaceCmd { get; set; }
        public ViewAction CancelCmd { get; set; }
        public ViewAction ClearAllCmd { get; set; }
        public ViewAction ClearCmd { get; set; }
        public ObservableCollection<LineItemDeductionDataViewModel> DeductionCollection
        {
            get { return _deductionCollection; }
            set
            {
                _deductionCollection = value;
                NotifyChanged("DeductionCollection");
            }
        }

        public string DeductionReasonsLabel { get { return Helper.GetTextOptionsText(TextBindingName.DeductionReason); } }

        public List<EnumsForBinding<DeductionType>> DeductionTypeList
        {
            get { return _deductionTypeList; }
            set
            {
                _deductionTypeList = value;
                NotifyChanged("DeductionTypeList");
            }
        }

        /// <summary>
        /// A deferred query, so each enumeration re-reads visibility and status. Rows voided or
        /// collapsed by mode switches or removals drop out without being taken off
        /// DeductionCollection.
        /// </summary>
        public IEnumerable<LineItemDeductionDataViewModel> DisplayDeductionCollection
        {
            get
            {
                var visibledeductions = DeductionCollection.Where(d =>
                    d.TicketItemDeductionStatus != ((int)TicketItemDeductionStatus.Void) &&
                    d.DeductionVisibility == Visibility.Visible);

                foreach (var visiblededuction in visibledeductions)
                {
                    // Each shown row's remove request is routed to RemoveItem, which voids it
                    // through the same path as the Remove command.
                    visiblededuction.OnRemoveItemRequest += RemoveItem;
                }

                return visibledeductions;
            }
        }

        public bool EnableKeypad
        {
            get { return _enableKeypad; }
            set
            {
                _enableKeypad = value;
                NotifyChanged("EnableKeypad");
            }
        }

        public bool EnableOkButton
        {
            get { return _enableOkButton; }
            set
            {
                _enableOkButton = value;
                // The value is overridden to false whenever no row is selected, so OK can only be
                // enabled with a selection.
                if (SelectedDeduction == null) { _enableOkButton = false; }
                NotifyChanged("EnableOkButton");
            }
        }

        public ViewAction GetKey { get; set; }
        public ViewAction KeyDownCmd { get; set; }

        /// <summary>
        /// A fresh list is built on each read, so removing an entry never changes a shared list.
        /// This is the type list for rows outside percent mode.
        /// </summary>
        public List<EnumsForBinding<DeductionType>> MultipleTypeList
        {
            get
            {
                var list = EnumSupport.GetEnumForBinding<DeductionType>();
                list.RemoveAt(2);  //Remove percentages
                return list;
            }
        }

        public ViewAction OkCmd { get; set; }

        public ObservableCollection<ScaleOptionDataViewModel> OptionCollection
        {
            get { return _optionCollection; }
            set { _optionCollection = value; }
        }

        /// <summary>
        /// Also rebuilt on each read; after the first two entries are dropped, the list offered to
        /// a percent row keeps only the percentage type.
        /// </summary>
        public List<EnumsForBinding<DeductionType>> PercentList
        {
            get
            {
                var list = EnumSupport.GetEnumForBinding<DeductionType>();
                list.RemoveRange(0, 2);   //Remove dollar and weight
                return list;
            }
        }

        public ViewAction PlusCmd { get; set; }
        public ViewAction ReadScaleCmd { get; set; }
        public ViewAction RemoveCmd { get; set; }

        /// <summary>
        /// Selecting a row loads its description into SelectedOption and its value into Amount as
        /// invariant text, so the keypad edits what the row already holds.
        /// </summary>
        public LineItemDeductionDataViewModel SelectedDeduction
        {
            get { return _selectedDeduction; }
            set
            {
                _selectedDeduction = value;
                if (_selectedDeduction != null)
                {
                    // A row with an empty Guid keeps OK disabled; rows made by AddNewDeduction and
                    // by the load always carry a non-empty Id.
                    EnableOkButton = _selectedDeduction.Id != Guid.Empty;
                    // The row's description is trimmed before matching, because percent
                    // descriptions split off " (Percent)" keep a trailing space.
                    var optionmatch = OptionCollection.FirstOrDefault(o => _selectedDeduction.DeductDescriptionDisplay != null && o.Name == _selectedDeduction.DeductDescriptionDisplay.Trim());
                    if (optionmatch != null)
                    {
                        SelectedOption = optionmatch;
                    }
                    else
                    {
                        // With no name match the first option is chosen, and the SelectedOption
                        // setter then writes that option's name into the row's description fields.
                        SelectedOption = OptionCollection.FirstOrDefault();
                    }
                    Amount = _selectedDeduction.DeductValueDisplay.ToString(CultureInfo.InvariantCulture);
                }
                NotifyChanged("SelectedDeduction");
                NotifyChanged("SelectedOption");
            }
        }

        public ScaleOptionDataViewModel SelectedOption
        {
            get { return _selectedOption; }
            set
            {
                _selectedOption = value;
                NotifyChanged("SelectedOption");
                // Choosing an option immediately renames the selected row. Dollar rows get the
                // dollar description; weight and percent rows (the default branch) get the weight
                // description.
                if (value != null && SelectedDeduction != null)
                {
                    switch (SelectedDeduction.DeductionType)
                    {
                        case (int)DeductionType.Dollar:
                            SelectedDeduction.DeductDollarAmountDescription = _selectedOption.Name;
                            SelectedDeduction.DeductDescriptionDisplay = _selectedOption.Name;
                            break;
                        default:
                            SelectedDeduction.DeductWeightDescription = _selectedOption.Name;
                            SelectedDeduction.DeductDescriptionDisplay = _selectedOption.Name;
                            break;
                    }
                }
            }
        }

        public ViewAction SetCurrentControl { get; set; }
        public LineItemDataViewModel TicketItem { get; set; }
        public ViewAction UpdateCmd { get; set; }
        /// <summary>
        /// Keypad input is mirrored into this TextBox as well as into Amount; a view can swap in
        /// its own focused box so typed keys show there.
        /// </summary>
        public TextBox CurrentText = new TextBox();
        public bool IsCancel { get; set; }

        #region Non-Public
        private bool _allowActions = true;
        private ObservableCollection<LineItemDeductionDataViewModel> _deductionCollection = new ObservableCollection<LineItemDeductionDataViewModel>();
        private List<EnumsForBinding<DeductionType>> _deductionTypeList = new List<EnumsForBinding<DeductionType>>();
        private bool _enableKeypad = true;
        private ObservableCollection<ScaleOptionDataViewModel> _optionCollection = new ObservableCollection<ScaleOptionDataViewModel>();
        /// <summary>
        /// Starts as an empty instance rather than null, so OkExecution's null check only fails
        /// once a setter has assigned null.
        /// </summary>
        private ScaleOptionDataViewModel _selectedOption = new ScaleOptionDataViewModel();

        /// <summary>
        /// Runs on the AsyncWorker thread; a null or wrongly typed service reply is replaced by
        /// PopulateNullResponse's object, so the callback's Success check reads that object instead
        /// of a null.
        /// </summary>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as
                GetUserDefinedListValuesQuickInformationResponse ??
                ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            return response;
        }

        /// <summary>
        /// New rows go to the top of the list and become the selection, and Amount is cleared so
        /// the keypad starts empty.
        /// </summary>
        private void AddNewDeduction()
        {
            if (ByPercent)
            {
                // Percent mode allows a single visible row, so a second Add only shows a status
                // message.
                if (DeductionCollection.Count(i => i.DeductionVisibility == Visibility.Visible) < 1)
                {
                    Amount = null;
                    var newdeduction = new LineItemDeductionDataViewModel(this)
                    {
                        Id = Guid.NewGuid(),
                        TicketItemId = TicketItem.Id,
                        IsEdited = true,
                        DeductionTypeList = PercentList,
                        DeductionType = (int)DeductionType.Percent,
                        ChangeTypeEnabled = false,
                        IsNew = true
                    };

                    DeductionCollection.Insert(0, newdeduction);
                }
                else
                {
                    StatusMessageHelper.Show("Only one deduction by percentage may be applied per line item.");
                }

            }
            else
            {
                Amount = null;
                // Outside percent mode a new row defaults to weight, and its type can be changed
                // among the non-percent types.
                var newdeduction = new LineItemDeductionDataViewModel(this)
                {
                    Id = Guid.NewGuid(),
                    TicketItemId = TicketItem.Id,
                    IsEdited = true,
                    DeductionTypeList = MultipleTypeList,
                    DeductionType = (int)DeductionType.Weight,
                    ChangeTypeEnabled = true,
                    IsNew = true
                };

                DeductionCollection.Insert(0, newdeduction);
            }
            NotifyChanged("DeductionCollection");
            NotifyChanged("DisplayDeductionCollection");
            // Reselects the first visible, non-voided row, which is normally the row just inserted
            // at index 0.
            SelectedDeduction = DeductionCollection.FirstOrDefault(d => d.DeductionVisibility == Visibility.Visible && d.TicketItemDeductionStatus != (int)TicketItemDeductionStatus.Void);
        }

        /// <summary>
        /// Unlike ClearString, this leaves CurrentText untouched and only empties Amount.
        /// </summary>
        private void ClearAll()
        {
            Amount = string.Empty;
        }

        private void ClearString()
        {
            if (CurrentText != null)
            {
                CurrentText.Text = string.Empty;
            }

            Amount = string.Empty;
        }

        /// <summary>
        /// Only deductions with Closed status are copied. Each copy is a new row bound to this view
        /// model. Mapper skips the remove event and command fields, so handlers on the source rows
        /// are not carried over.
        /// </summary>
        private void LoadDeductionDescriptions(IEnumerable<LineItemDeductionDataViewModel> deducts)
        {
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
            {
                UserDefined = UserDefinedType.DeductReason
            }), response =>
            {
                // On a failed reply nothing is loaded: no options, no rows, and no new row is
                // created.
                if (response.Success)
                {
                    foreach (var descitems in response.UserDefinedListValues)
                    {
                        // Each user-defined reason becomes a selectable option keyed by its
                        // CodeValue; the option's own Value is unused here and set to zero.
                        OptionCollection.Add(new ScaleOptionDataViewModel()
                        {
                            Id = descitems.Id,
                            Name = descitems.CodeValue,
                            Value = 0.00m
                        });
                    }

                    foreach (var deduct in deducts.Where(d => d.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed))
                    {
                        var newdeduct = new LineItemDeductionDataViewModel(this);
                        Mapper.Map(deduct, newdeduct, new MappingOptions { ExcludedFields = { "OnRemoveItemRequest", "RemoveItemRequestCommand" } });

                        if (deduct.DeductionType == ((int)DeductionType.Percent))
                        {
                            newdeduct.Id = deduct.Id;
                            newdeduct.TicketItemId = deduct.TicketItemId;
                            // Setting ByPercent runs its setter against whatever rows were added
                            // before this one, hiding those that are not percent rows.
                            ByPercent = true;
                            newdeduct.IsEdited = false;
                            newdeduct.IsNew = false;
                            newdeduct.DeductionTypeList = PercentList;
                            newdeduct.DeductionType = (int)DeductionType.Percent;
                            // Saved percent descriptions carry the suffix OkExecution appends, so
                            // the text before the first "(" is kept. For example "Moisture
                            // (Percent)" becomes "Moisture ", and the option match later trims the
                            // space.
                            newdeduct.DeductDescriptionDisplay = deduct.DeductWeightDescription.Split('(')[0];
                            // Percent rows show the stored whole-number percentage rather than the
                            // computed weight.
                            newdeduct.DeductValueDisplay = deduct.PercentageAmount;
                            newdeduct.DeductWeightDescription = deduct.DeductWeightDescription;
                            newdeduct.DeductWeight = deduct.DeductWeight;
                            newdeduct.PercentageAmount = deduct.PercentageAmount;
                        }
                        else
                        {
                            newdeduct.Id = deduct.Id;
                            newdeduct.TicketItemId = deduct.TicketItemId;
                            newdeduct.IsEdited = false;
                            newdeduct.IsNew = false;
                            newdeduct.DeductionTypeList = MultipleTypeList;
                            newdeduct.DeductionType = deduct.DeductionType;
                            // A row holds either a weight or a dollar description. The weight text
                            // is shown unless it is exactly the empty string, and then the dollar
                            // text is shown.
                            newdeduct.DeductDescriptionDisplay = deduct.DeductWeightDescription == ""
                                                                     ? deduct.DeductDollarAmountDescription
                                                                     : deduct.DeductWeightDescription;
                            // Likewise the value shown is the weight unless it is zero, and then
                            // the dollar amount in the assigned currency is shown.
                            newdeduct.DeductValueDisplay = deduct.DeductWeight == 0
                                                               ? deduct.DeductDollarAmountInAssignedCurrency
                                                               : deduct.DeductWeight;
                            newdeduct.ChangeTypeEnabled = true;
                            newdeduct.DeductWeightDescription = deduct.DeductWeightDescription;
                            newdeduct.DeductWeight = deduct.DeductWeight;
                            newdeduct.DeductDollarAmountDescription = deduct.DeductDollarAmountDescription;
                            newdeduct.DeductDollarAmount = deduct.DeductDollarAmount;
                            newdeduct.DeductDollarAmountInAssignedCurrency = deduct.DeductDollarAmountInAssignedCurrency;
                        }
                        DeductionCollection.Add(newdeduct);
                    }
                    // Selecting the first row loads its option and Amount through the
                    // SelectedDeduction setter.
                    if (DeductionCollection.Any()) { SelectedDeduction = DeductionCollection.First(); }

                    // With no existing deductions, a blank row is started at once so the user can
                    // type straight away.
                    if (SelectedDeduction == null)
                    {
                        SelectedOption = OptionCollection.FirstOrDefault();
                        AddNewDeduction();
                    }
                    else
                    {
                        var namematch = SelectedDeduction.DeductDescriptionDisplay;
                        // The match can be null when the saved description is no longer among the
                        // loaded reasons, leaving no option selected until the user picks one.
                        var selectedname = OptionCollection.FirstOrDefault(op => op.Name == namematch.Trim());
                        SelectedOption = selectedname;
                    }

                    // An empty property name tells bindings that every property changed,
                    // refreshing all buttons and lists after the async load.
                    NotifyChanged("");  //to enable all buttons once data is loaded.
                }
            }, this);
        }

        /// <summary>
        /// PromptAndVoids passes true, so a missing row or option silently skips the commit instead
        /// of showing a message.
        /// </summary>
        private void OkExecution(bool bypassIfNoSelection = false)
        {
            if (bypassIfNoSelection && (SelectedDeduction == null || SelectedOption == null)) { return; }
            if (SelectedDeduction == null)
            {
                StatusMessageHelper.Show("Please select a deduction first");
                return;
            }
            if (SelectedOption == null)
            {
                StatusMessageHelper.Show("Please select a description first.");
                return;
            }

            decimal amount;
            // A failed parse leaves amount at 0, so unparsable or empty text is committed as a
            // zero deduction rather than rejected.
            decimal.TryParse(Amount, NumberStyles.Number, CultureInfo.InvariantCulture, out amount);

            switch (SelectedDeduction.DeductionType)
            {
                // Weight and dollar commits each zero the other kind's amount and blank its
                // description, so a row carries only one kind.
                case (int)DeductionType.Weight:
                    try
                    {
                        SelectedDeduction.DeductWeight = amount;
                        SelectedDeduction.DeductDollarAmount = 0;
                        SelectedDeduction.DeductDollarAmountInAssignedCurrency = 0;
                        SelectedDeduction.DeductWeightDescription = SelectedOption.Name;
                        SelectedDeduction.DeductDollarAmountDescription = "";
                        SelectedDeduction.DeductValueDisplay = amount;
                        SelectedDeduction.DeductDescriptionDisplay = SelectedOption.Name;
                    }
                    catch (Exception)
                    {
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SetupAmountIsNotValid).Text);
                    }
                    break;
                case (int)DeductionType.Dollar:
                    try
                    {
                        SelectedDeduction.DeductDollarAmount = amount;
                        SelectedDeduction.DeductDollarAmountInAssignedCurrency = amount;
                        SelectedDeduction.DeductWeight = 0;
                        SelectedDeduction.DeductDollarAmountDescription = SelectedOption.Name;
                        SelectedDeduction.DeductWeightDescription = "";
                        SelectedDeduction.DeductValueDisplay = amount;
                        SelectedDeduction.DeductDescriptionDisplay = SelectedOption.Name;
                    }
                    catch (Exception)
                    {
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SetupAmountIsNotValid).Text);
                    }
                    break;
                case (int)DeductionType.Percent:
                    try
                    {
                        // The percentage becomes a weight taken from the pre-deduction net weight.
                        // For example, 100 at 12.5 percent gives 100 × 12.5 × 0.01 = 12.5000,
                        // stored to four decimals with midpoints rounded away from zero.
                        SelectedDeduction.DeductWeight =
                            Math.Round(TicketItem.PreDeductionNetWeight * amount * 0.01m, 4, MidpointRounding.AwayFromZero);

                        SelectedDeduction.DeductDollarAmount = 0;
                        // Math.Round on a decimal rounds midpoints to the even integer by default,
                        // so 12.5 is stored as 12 and 13.5 as 14. This matches the
                        // whole-number display set two lines below.
                        SelectedDeduction.PercentageAmount = (int)Math.Round(amount);
                        // The " (Percent)" suffix is what the load later splits on to recover the
                        // plain description.
                        SelectedDeduction.DeductWeightDescription = SelectedOption.Name + " (Percent)";
                        SelectedDeduction.DeductDollarAmountDescription = "";
                        // This converts the parsed value to a whole number for display.
                        SelectedDeduction.DeductValueDisplay = Convert.ToInt32(amount);
                        SelectedDeduction.DeductDescriptionDisplay = SelectedOption.Name;
                    }
                    catch (Exception)
                    {
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SetupAmountIsNotValid).Text);
                    }
                    break;
            }
        }

        /// <summary>
        /// Each key appends to both CurrentText and Amount. Pushing the binding expression to its
        /// source updates whatever the TextBox is bound to without waiting for focus loss.
        /// </summary>
        private void PrdecimalKey(object o)
        {
            var str = o as string;
            CurrentText.Text += str;
            Amount += str;
            var bindingexpression = CurrentText.GetBindingExpression(TextBox.TextProperty);
            if (bindingexpression != null)
            {
                bindingexpression.UpdateSource();
            }
        }

        /// <summary>
        /// Commits any pending entry first, so the last typed amount is not lost when the view
        /// closes.
        /// </summary>
        private void PromptAndVoids()
        {
            OkExecution(true);
            // Without a mode switch there is nothing to void, and the view just closes.
            if (!_needsVoid) { Update(); return; }

            // Hidden rows that are not yet voided are exactly those collapsed by the ByPercent
            // setter; rows removed by the user are already voided and excluded.
            var voidlist =
                DeductionCollection
                    .Where(ded => ded.DeductionVisibility == Visibility.Collapsed && ded.TicketItemDeductionStatus != (int)TicketItemDeductionStatus.Void)
                    .ToList();

            // The prompt appears only when at least one hidden row came from a saved deduction;
            // rows created in this session are voided without asking.
            if (voidlist.Any(ded => !ded.IsNew))
            {
                var actions = new List<IViewAction>
                    {
                        new MessageBoxViewAction("Continue", false, (a, o) =>
                            {
                                voidlist.ForEach(ded => 
                                    { 
                                        ded.TicketItemDeductionStatus = (int)TicketItemDeductionStatus.Void;
                                        ded.IsEdited = true;
                                    });
                                    
                                // The view closes only after the user continues; Cancel leaves
                                // both the rows and the view unchanged.
                                Update();
                            }),
                        new MessageBoxViewAction("Cancel", false, (a, o) => { return;} )
                    };

                MessageBoxHelper.Show("Warning: Updating ticket will void existing deductions for this line item. Continue?",
                                      "Update Ticket?", MessageBoxButtons.OK, MessageBoxImages.Question, null, 15, actions);
            }
            else
            {
                // All hidden rows are new here, so they are voided and flagged as edited with no
                // prompt before closing.
                voidlist.ForEach(ded =>
                {
                    ded.TicketItemDeductionStatus = (int)TicketItemDeductionStatus.Void;
                    ded.IsEdited = true;
                });
                Update();
            }
        }

        /// <summary>
        /// Trims the last character from Amount and CurrentText separately, because the two can
        /// differ once either is cleared or edited on its own.
        /// </summary>
        private void RemoveChar()
        {
            if (!string.IsNullOrEmpty(Amount))
            {
                Amount = Amount.Remove(Amount.Length - 1);
            }
            if (CurrentText != null && !string.IsNullOrEmpty(CurrentText.Text))
            {
                CurrentText.Text = CurrentText.Text.Remove(CurrentText.Text.Length - 1);
            }
        }

        /// <summary>
        /// Handles a row's own remove request. The row is found by Id and made the selection,
        /// because RemoveSelectedDeduction acts only on the selection.
        /// </summary>
        private void RemoveItem(object sender, RemoveListItemArgs e)
        {
            SelectedDeduction = DeductionCollection.FirstOrDefault(d => d.Id == e.Id);
            if (SelectedDeduction != null)
            {
                RemoveSelectedDeduction();
            }
        }

        private void RemoveSelectedDeduction()
        {
            if (SelectedDeduction == null) { return; }

            // The row is voided and hidden but stays in the collection, so its status is sent with
            // the update. Selection then moves to the first visible row that is not voided, or to null.
            var selecteddeduction = DeductionCollection.First(ded => ded.Id == SelectedDeduction.Id);
            selecteddeduction.TicketItemDeductionStatus = (int)TicketItemDeductionStatus.Void;
            selecteddeduction.DeductionVisibility = Visibility.Collapsed;

            NotifyChanged("DeductionCollection");
            NotifyChanged("DisplayDeductionCollection");
            SelectedDeduction = DeductionCollection.FirstOrDefault(d => d.TicketItemDeductionStatus != (int)TicketItemDeductionStatus.Void && d.DeductionVisibility == Visibility.Visible);
        }

        /// <summary>
        /// Closing the view ends the edit; the rows stay on this view model with their status and
        /// IsEdited flags set.
        /// </summary>
        private void Update()
        {
            Controller.CloseViewForModel(this);
        }

        #endregion


    }
}
