/*
 * Loads one rule event and its attached rules from the back-office service, lets the user move
 * rules between an unused list and an attached list, and saves the attached list back. The
 * constructor registers the Add, Remove, Save and Close actions and then calls LoadData. The
 * DisplayEvent callback fills the attached list and only then requests every rule for the event
 * type, so that DisplayUnusedRules can keep only the rules not already attached. The two
 * selections exclude each other, and Save sends a mapped copy of each attached rule together with
 * the event type.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    #endregion

    /// <summary>
    ///     MVVM ViewModel for editing the rules that fire for a rule event.
    /// </summary>
    public class EditEventViewModel : ViewModel
    {
        private string _description = string.Empty;

        /// <summary>
        /// Backing store for rules that exist for this event type but are not attached; items move
        /// between this collection and _rulesCollection rather than being copied.
        /// </summary>
        private ObservableCollection<AssociatedRuleViewModel> _unusedRulesCollection = new ObservableCollection<AssociatedRuleViewModel>();

        /// <summary>
        /// Cached sorted view over _unusedRulesCollection, created on first read of UnusedRules.
        /// </summary>
        private ICollectionView _unusedRules;

        private AssociatedRuleViewModel _selectedUnusedRule;

        private ObservableCollection<AssociatedRuleViewModel> _rulesCollection = new ObservableCollection<AssociatedRuleViewModel>();

        private ICollectionView _rules;

        private AssociatedRuleViewModel _selectedRule;

        /// <summary>
        /// Each action's canExecute reads a selection flag or IsDirty, and the selection setters
        /// call InvalidateAllActions so the buttons re-evaluate. LoadData runs last and only starts
        /// the load, so both lists are still empty when the constructor returns.
        /// </summary>
        public EditEventViewModel(RuleEventType eventType)
        {
            // Add Action
            Actions.Add(new ViewAction(
                            "Add",

                            // Action
                            execute: (a, o) => NewConfiguration(),
                            canExecute: (a, o) => IsUnusedRuleSelected,

                            // Icon
                            brushResourceKey: "CODE.Framework-Icon-Add"));

            // Remove Action
            Actions.Add(new ViewAction(
                            "Remove",
                            execute: (a, o) => Remove(),
                            canExecute: (a, o) => IsRuleSelected,
                            brushResourceKey: "CODE.Framework-Icon-Remove"));

            // Save Action
            Actions.Add(new ViewAction(
                            "Save",
                            execute: (a, o) => Save(),
                            canExecute: (a, o) => IsDirty,
                            brushResourceKey: "CODE.Framework-Icon-Save"));

            // Close Action
            Actions.Add(new CloseCurrentViewAction(this, "Close"));

            LoadData(eventType);


        }

        /// <summary>
        /// Sent with both the GetRules and the SaveRuleEvent requests.
        /// </summary>
        public RuleEventType RuleEventType { get; set; }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public ICollectionView UnusedRules
        {
            get
            {
                if(_unusedRules == null)
                {
                    // The default view is cached in the field, so the sort description is added
                    // only once and not again on every read.
                    _unusedRules = CollectionViewSource.GetDefaultView(_unusedRulesCollection);
                    _unusedRules.SortDescriptions.Add(new SortDescription("RuleDescription", ListSortDirection.Ascending));
                }

                return _unusedRules;
            }
        }

        private ObservableCollection<AssociatedRuleViewModel> UnusedRulesCollection
        {
            get { return _unusedRulesCollection; }
            set { _unusedRulesCollection = value; }
        }

        /// <summary>
        /// Clears _selectedRule through the field rather than the property, so SelectedRule's
        /// setter and its IsDirty side effect do not run. All four notifications are raised so both
        /// lists and both flags refresh together.
        /// </summary>
        public AssociatedRuleViewModel SelectedUnusedRule
        {
            get { return _selectedUnusedRule; }
            set
            {
               _selectedUnusedRule = value;
                // clear the other selection
                _selectedRule = null;

                NotifyChanged("SelectedUnusedRule");
                NotifyChanged("IsUnusedRuleSelected");
                NotifyChanged("SelectedRule");
                NotifyChanged("IsRuleSelected");
                InvalidateAllActions();
            }
        }

        public ICollectionView Rules
        {
            get
            {
                if (_rules == null)
                {
                    _rules = CollectionViewSource.GetDefaultView(_rulesCollection);
                    // Sorting by Sequence makes a rule added by NewConfiguration, which gets the
                    // highest sequence, appear last.
                    _rules.SortDescriptions.Add(new SortDescription("Sequence", ListSortDirection.Ascending));
                }

                return _rules;
            }
        }

        private ObservableCollection<AssociatedRuleViewModel> RulesCollection
        {
            get { return _rulesCollection; }
            set { _rulesCollection = value; }
        }

        /// <summary>
        /// Any assignment, including a plain selection click, sets IsDirty, which enables the Save
        /// action.
        /// </summary>
        public AssociatedRuleViewModel SelectedRule
        {
            get { return _selectedRule; }
            set
            {
                _selectedRule = value;
                // clear the other selection
                _selectedUnusedRule = null;

                NotifyChanged("SelectedRule");
                NotifyChanged("IsRuleSelected");
                NotifyChanged("SelectedUnusedRule");
                NotifyChanged("IsUnusedRuleSelected");
                IsDirty = true;
                InvalidateAllActions();
            }
        }

        public bool IsRuleSelected { get { return this.SelectedRule != null; } }

        public bool IsUnusedRuleSelected { get { return this.SelectedUnusedRule != null; } }

        /// <summary>
        /// Has no change notification; the Save action picks up a new value only when
        /// InvalidateAllActions runs.
        /// </summary>
        public bool IsDirty { get; set; }
        
        /// <summary>
        /// ServiceHelper shows no message box; failures are shown by the callbacks.
        /// </summary>
        private static GetRuleEventResponse GetRuleEvent(GetRuleEventRequest request)
        {
            // A result that is not a GetRuleEventResponse, including null, is replaced by
            // PopulateNullResponse, so DisplayEvent always receives an object whose Success it can
            // read.
            GetRuleEventResponse response;
            var result = new ServiceHelper().Call
            (
                (FenlaRa.Service.Contracts.BackOffice.IBackOfficeService
                service) =>
                    service.GetRuleEvent(request)
            );

            response = result as GetRuleEventResponse;
            if(response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetRuleEventResponse>();
            }

            return response;
        }


        /// <summary>
        /// The first delegate builds the request and calls the service; its return value is then
        /// passed to DisplayEvent.
        /// </summary>
        public void LoadData(RuleEventType eventType)
        {

            // Retrieve the rule event asynchronously
            AsyncWorker.Execute(
                () => GetRuleEvent(
                    new GetRuleEventRequest
                    {
                        RuleEventType = eventType,
                        RuleFileName = YardOptions.RulesEngineFileName
                    }),
                DisplayEvent, this);

            

        }

        /// <summary>
        /// Same pattern as GetRuleEvent: a missing or wrongly typed result becomes a populated null
        /// response, so DisplayUnusedRules gets a non-null object.
        /// </summary>
        private static GetRulesResponse GetRules(GetRulesRequest request)
        {
            GetRulesResponse response;
            var result = new ServiceHelper().Call
            (
                (FenlaRa.Service.Contracts.BackOffice.IBackOfficeService
                service) =>
                    service.GetRules(request)
            );

            response = result as GetRulesResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetRulesResponse>();
            }

            return response;
        }

        /// <summary>
        /// The unused rules are requested only after RulesCollection is filled, because
        /// DisplayUnusedRules filters against it. On failure neither list is loaded. The second
        /// request reads the RuleEventType property, not the eventType argument, so that property
        /// must already hold the event type by this point.
        /// </summary>
        private void DisplayEvent(GetRuleEventResponse response)
        {
            if (response.Success)
            {
                // Copies the event's values onto this view model before the attached rules are
                // added one at a time as new AssociatedRuleViewModel items.
                Mapper.Map(response.RuleEvent, this);
                // now add the associated rules
                foreach (var aRule in response.RuleEvent.AssociatedRules)
                {
                    var newRule = new AssociatedRuleViewModel();
                    Mapper.Map(aRule, newRule);
                    RulesCollection.Add(newRule);
                }


                // Retrieve the list of rules asynchronously
                AsyncWorker.Execute(
                    () => GetRules(
                        new GetRulesRequest
                        {
                            RuleEventType = RuleEventType,
                            RuleFileName = YardOptions.RulesEngineFileName
                        }),
                    DisplayUnusedRules, this);
               
            }
            else
            {
                //Show Error message
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }


        private void DisplayUnusedRules(GetRulesResponse response)
        {
            if (response.Success)
            {
                foreach (var rule in response.Rules)
                {
                    // Id is left as Guid.Empty here; NewConfiguration assigns one when the rule is
                    // attached.
                    var newRule = new AssociatedRuleViewModel
                    {
                        RuleId = rule.Id,
                        RuleName = rule.Name,
                        RuleDescription = rule.Description
                    };

                    // Matches on RuleId. For example, if the service returns rules A, B and C and
                    // A is already attached, only B and C are added to the unused list.
                    if (!RulesCollection.Any(r => r.RuleId == newRule.RuleId))
                    {
                        UnusedRulesCollection.Add(newRule);
                    }

                }
            }
            else
            {
                //Show Error message
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }


        private static SaveRuleEventResponse SaveRuleEvent(SaveRuleEventRequest request)
        {
            SaveRuleEventResponse response;
            var result = new ServiceHelper().Call
            (
                (FenlaRa.Service.Contracts.BackOffice.IBackOfficeService
                service) =>
                    service.SaveRuleEvent(request)
            );

            response = result as SaveRuleEventResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveRuleEventResponse>();
            }

            return response;
        }

        /// <summary>
        /// The rule list is built inside the worker delegate, so it reflects RulesCollection at the
        /// moment the save runs.
        /// </summary>
        private void Save()
        {

            // Save the rule event asynchronously
            AsyncWorker.Execute(
                () =>
                {
                    var result = new SaveRuleEventResponse();
                    var rulesToSave = new List<RuleEventAssociatedRuleInformation>();
                    // Iterates the collection in insertion order, not the sorted view; each rule's
                    // Sequence is carried in the mapped copy.
                    foreach (var rule in RulesCollection)
                    {
                        var ruleToSave = new RuleEventAssociatedRuleInformation();
                        Mapper.Map(rule, ruleToSave);
                        rulesToSave.Add(ruleToSave);
                    }

                    return SaveRuleEvent(new SaveRuleEventRequest
                    {
                        RuleEventType = RuleEventType,
                        RulesToSave = rulesToSave
                    });
                },
                response =>
                {
                    // Only a failure produces a message; a successful save shows nothing.
                    if (!response.Success)
                    {
                        //Show Error message
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }

                },this);
        }
        
        /// <summary>
        /// Asks for confirmation first, and the move happens only on Yes.
        /// </summary>
        private void Remove()
        {
            if(this.SelectedRule != null)
            {
                MessageBoxHelper.Show(
                    "Are you sure you want to stop firing this rule in this place?",
                    "Please Verify",
                    MessageBoxButtons.YesNo,
                    MessageBoxImages.Question,
                    r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            // The selection is read again inside the callback because it may have
                            // changed while the dialog was open.
                            var selected = SelectedRule;
                            if (selected == null)
                                return;
                            // The rule returns to the unused list with its Id and Sequence
                            // unchanged.
                            this.RulesCollection.Remove(selected);
                            UnusedRulesCollection.Add(selected);
                            IsDirty = true;
                        }
                    });

            }
            
        }

        /// <summary>
        /// Moves the selected unused rule into the attached list, giving it an association Id if it
        /// has none and the next sequence number.
        /// </summary>
        private void NewConfiguration()
        {
            var rule = SelectedUnusedRule;
            if (rule == null)
                return;

            if(rule.Id == Guid.Empty)
            {
                // The association Id is separate from RuleId, so one rule gets its own identity in
                // this event.
                rule.Id = Guid.NewGuid();

            }

            // Uses the highest existing sequence plus one, so gaps are kept. For example,
            // sequences 0, 1 and 4 give the new rule 5, and an empty list gives 0.
            rule.Sequence = RulesCollection.Count == 0
                ?0
                :RulesCollection.Max(c => c.Sequence) + 1;

            this.UnusedRulesCollection.Remove(rule);
            this.RulesCollection.Add(rule);
            // Going through the property clears SelectedUnusedRule, marks the model dirty and
            // invalidates the actions, so Add disables and Remove and Save enable.
            this.SelectedRule = rule;


        }
    }


    /// <summary>
    /// One rule row in either list. Id identifies the rule's attachment to this event, while RuleId
    /// identifies the rule itself.
    /// </summary>
    public class AssociatedRuleViewModel : StandardViewModel
    {

        public AssociatedRuleViewModel()
        {
            Id = Guid.Empty;
            RuleId = Guid.Empty;
            RuleName = string.Empty;
            RuleDescription = string.Empty;
            ParameterValue = string.Empty;
            Sequence = 0;
            IsDisabled = false;
        }


        public Guid Id { get; set; }

        public Guid RuleId { get; set; }

        public string RuleName { get; set; }

        public string RuleDescription { get; set; }

        public string ParameterValue { get; set; }

        /// <summary>
        /// Ordering key for the attached list. NewConfiguration sets it, and Remove leaves it
        /// unchanged.
        /// </summary>
        public int Sequence { get; set; }

        public bool IsDisabled { get; set; }


        /// <summary>
        /// Returns the first display property / field.
        /// </summary>
        /// <value>The text1.</value>
        public override string Text1
        {
            // Supplies the rule name as the row's first display text.
            get
            {

                return RuleName;
            }
        }


        /// <summary>
        /// Returns the second display property / field.
        /// </summary>
        /// <value>The text2.</value>
        public override string Text2
        {
            // Supplies the rule description as the row's second display text.
            get
            {

                return RuleDescription;
            }
        }
    }
}
