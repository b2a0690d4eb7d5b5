/*
 * Shows the configured rules of one rule category and lets the user reorder, edit or add them. The
 * constructor registers the Save Order, Edit, Add and Close actions, stores the category and then
 * calls LoadData, which fetches the rules on a background worker and rebuilds Rules from the
 * response. Save writes the current order of Rules back as sequence numbers. Add and Edit open
 * editor views through the controller and reload the list once the editor closes. SelectedRule,
 * set from outside, decides which rule Edit opens.
 */
using System;
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
    public class RuleByCategoryListViewModel : ViewModel
    {
        #region Property: RuleCategory _ruleCategory

        /// <summary>
        /// Gets or sets the _ruleCategory (RuleCategory)
        /// </summary>
        private readonly RuleCategory _ruleCategory;
        #endregion

        #region Property:  RuleTitle
        /// <summary>
        /// Title of the rule this list displays
        /// </summary>
        /// <value>The rule title.</value>
        public string RuleTitle
        {
            // Built from the category's enum name followed by " Rules".
            get { return _ruleCategory + " Rules"; }
        }
        #endregion

        #region Property: ObservableCollection<RulesListDataViewModel> Rules

        /// <summary>
        /// Gets or sets the Rules (ObservableCollection<RulesListDataViewModel>)
        /// </summary>
        private ObservableCollection<RulesListDataViewModel> _rules = new ObservableCollection<RulesListDataViewModel>();

        /// <summary>
        /// The setter raises no change notification; LoadData and Save both work on whichever
        /// instance is current.
        /// </summary>
        public ObservableCollection<RulesListDataViewModel> Rules
        {
            get { return _rules; }
            set
            {
                _rules = value;
            }
        }
        #endregion
        #region Property: RulesListDataViewModel SelectedRule
        /// <summary>
        /// Gets or sets the SelectedRule (RulesListDataViewModel)
        /// </summary>
        public RulesListDataViewModel SelectedRule { get; set; }
        #endregion

        /// <summary>
        /// Default view model initializer
        /// </summary>
        public RuleByCategoryListViewModel(RuleCategory ruleCategory)
        {
            // Actions (this is what shows up on the right side of the window, such as buttons)
            Actions.Add(new ViewAction("Save Order", false, (a, o) => Save(), iconName: "CODE.Framework-Icon-Save" ));
            Actions.Add(new ViewAction("Edit", false, (a, o) => Edit(), iconName: "CODE.Framework-Icon-Edit" ));
            Actions.Add( new ViewAction( "Add", false, ( a, o ) => Add(), iconName: "CODE.Framework-Icon-Add" ) );
            Actions.Add( new CloseCurrentViewAction( this, "Close",true) );

            // Must be assigned before LoadData, which sends _ruleCategory in its request; the
            // actions above only capture lambdas that run later.
            _ruleCategory = ruleCategory;

            LoadData();
        }

        private static GetConfiguredRulesByCategoryResponse GetConfiguredRulesByCategory(
            GetConfiguredRulesByCategoryRequest request)
        {
            // If the call yields null or an object of another type, the as/?? pair substitutes
            // ServiceHelper.PopulateNullResponse, and the completion callback reads Success
            // without a null check.
            return new ServiceHelper().Call(service => service.GetConfiguredRulesByCategory(request)) as
                GetConfiguredRulesByCategoryResponse ?? ServiceHelper.PopulateNullResponse<GetConfiguredRulesByCategoryResponse>();
        }

        private void LoadData()
        {
            AsyncWorker.Execute( () => GetConfiguredRulesByCategory( new GetConfiguredRulesByCategoryRequest { Category = _ruleCategory } ), delegate( GetConfiguredRulesByCategoryResponse response )
            {
                // The list is cleared in the completion callback before Success is checked, so a
                // failed load leaves Rules empty and shows the failure text.
                Rules.Clear();
                if ( response.Success )
                {
                    foreach ( RuleQuickInformation ruleQuickInformation in response.Rules )
                    {
                        var item = new RulesListDataViewModel();
                        // Mapper.Map fills the new row from the service record by matching
                        // property names.
                        Mapper.Map( ruleQuickInformation, item );
                        Rules.Add( item );
                    }
                }
                else
                    FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError( response.FailureInformation );
            }, this );
        }

        private static SaveCongfiguredRuleSequenceResponse SaveCongfiguredRuleSequence( SaveCongfiguredRuleSequenceRequest request )
        {
            return new ServiceHelper().Call( service => service.SaveCongfiguredRuleSequence( request ) ) as
                SaveCongfiguredRuleSequenceResponse ?? ServiceHelper.PopulateNullResponse<SaveCongfiguredRuleSequenceResponse>();
        }

        private void Save()
        {
            // The request is built inside the background delegate and reads Rules in its current
            // display order.
            AsyncWorker.Execute( () =>
            {
                var request = new SaveCongfiguredRuleSequenceRequest();
                var i = 0;
                foreach ( var rule in Rules )
                {
                    var item = new RuleQuickInformation();
                    Mapper.Map(rule, item);
                    // Sequence is the zero-based position in Rules, so three rules in list order
                    // are saved as 0, 1 and 2; any Sequence value copied from the row by
                    // Mapper.Map is overwritten.
                    item.Sequence = i;
                    i++;
                    request.Rules.Add( item );
                }
                return SaveCongfiguredRuleSequence( request );
            }, delegate( SaveCongfiguredRuleSequenceResponse response )
            {
                // On success only a notification is shown; Rules is not reloaded.
                if ( response.Success )
                    CODE.Framework.Wpf.Mvvm.Controller.Notification( "Sequences updated!" );
                else
                    FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError( response.FailureInformation );                
            }, this );
        }

        private void Add()
        {
            // Reloading on ViewClosed picks up whatever the editor saved. The view receives
            // Guid.Empty in place of an existing rule id, plus the current category.
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed = delegate
            {
                LoadData();
            };
            CODE.Framework.Wpf.Mvvm.Controller.Action( "RulesEngine", "EditRuleByCategory", new ViewParameterSet<Guid, RuleCategory>( Guid.Empty, _ruleCategory ), eventSinks );
        }
        /// <summary>
        /// Edits this instance.
        /// </summary>
        private void Edit()
        {
            // Nothing happens without a selection.
            if ( SelectedRule == null )
                return;

            // Dispatches on RuleId. Only the second listed id opens EditRuleByCategoryMaxPay; the
            // first id and every other rule open EditRuleByCategory. Each branch passes the row's
            // Id and the category and reloads when the editor closes.
            if ( SelectedRule.RuleId == new Guid( "5aad0a81-709d-4527-90d6-9338d38fc3e3" ) )
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed = delegate { LoadData(); };
                CODE.Framework.Wpf.Mvvm.Controller.Action( "RulesEngine", "EditRuleByCategory", new ViewParameterSet<Guid, RuleCategory>( SelectedRule.Id, _ruleCategory ), eventSinks );
            }
            else if ( SelectedRule.RuleId == new Guid( "65441D96-15EA-463C-99F0-56FDF2201AF3" ) )
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed = delegate { LoadData(); };
                CODE.Framework.Wpf.Mvvm.Controller.Action( "RulesEngine", "EditRuleByCategoryMaxPay", new ViewParameterSet<Guid, RuleCategory>( SelectedRule.Id, _ruleCategory ), eventSinks );
            }
            else
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed = delegate { LoadData(); };
                CODE.Framework.Wpf.Mvvm.Controller.Action( "RulesEngine", "EditRuleByCategory", new ViewParameterSet<Guid, RuleCategory>( SelectedRule.Id, _ruleCategory ), eventSinks );
            }
        }
    }
}
