/*
 * Lists every rule returned for the rules file named by YardOptions.RulesEngineFileName and opens
 * the EditRule view for the selected one. The constructor creates the Rules collection and
 * EditCommand before calling LoadData, whose background call fills Rules with
 * RulesListDataViewModel rows. RulesListDataViewModel is the row type shared with
 * RuleByCategoryListViewModel and exposes Name and Description as Text1 and Text2.
 */
using System;
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
    public class RulesListViewModel : ViewModel
    {

        /// <summary>
        /// Default view model initializer
        /// </summary>
        public RulesListViewModel()
        {
            Rules = new ObservableCollection<RulesListDataViewModel>();
            // EditCommand is not added to Actions; it is reachable only through this property and
            // does nothing while SelectedRule is null.
            EditCommand = new ViewAction( "Edit", false, ( a, o ) =>
            {
                if ( SelectedRule != null )
                    CODE.Framework.Wpf.Mvvm.Controller.Action( "RulesEngine", "EditRule", new ViewParameterSet<Guid>( SelectedRule.Id ) );
            } );
            
            Actions.Add( new CloseCurrentViewAction( this, "Close",true) );
            // Rules must exist before LoadData, since the completion callback adds to it.
            LoadData();
        }
        #region Property: ViewAction EditCommand
        /// <summary>
        /// EditCommand (ViewAction) - Command to edit the selected rule
        /// </summary>
        public ViewAction EditCommand { get; set; }
        #endregion
        /// <summary>
        /// Gets or sets the Rules
        /// </summary>
        public ObservableCollection<RulesListDataViewModel> Rules { get; set; }

        /// <summary>
        /// Gets or sets the selected rule
        /// </summary>
        public RulesListDataViewModel SelectedRule { get; set; }


        private static GetRulesResponse GetRules( GetRulesRequest request )
        {
            return new ServiceHelper().Call( service => service.GetRules( request ) ) as
                GetRulesResponse ?? ServiceHelper.PopulateNullResponse<GetRulesResponse>();
        }

        public void LoadData()
        {
            // Rows are appended in the order the service returns them; on failure the failure text
            // is shown and Rules is left unchanged.
            AsyncWorker.Execute( () => GetRules( new GetRulesRequest { RuleFileName = YardOptions.RulesEngineFileName } ), delegate( GetRulesResponse response )
            {
                if ( response.Success )
                {
                    foreach ( RuleQuickInformation ruleQuickInformation in response.Rules )
                    {
                        var item = new RulesListDataViewModel();
                        Mapper.Map( ruleQuickInformation, item );
                        Rules.Add( item );
                    }
                }
                else
                    FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError( response.FailureInformation );
            }, this );
        }
    }

    public class RulesListDataViewModel : StandardViewModel
    {
        public RulesListDataViewModel()
        {
            // All fields start empty or zero. Mapper.Map overwrites them from
            // RuleQuickInformation, and Save in RuleByCategoryListViewModel replaces Sequence with
            // the row's position.
            Id = Guid.Empty;
            RuleId = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            Sequence = 0;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public override string Text1
        {
            get { return Name; }
        }

        public override string Text2
        {
            get { return Description; }
        }
        public int Sequence { get; set; }
        /// <summary>
        /// RuleId is separate from Id: Edit in RuleByCategoryListViewModel chooses the editor view
        /// by RuleId but passes Id to it.
        /// </summary>
        public Guid RuleId { get; set; }
    }
}
