/*
 * Sets up the report parameter screen. SetBaseParameters fills values taken from the current user,
 * the current yard and yard access. SetParameters runs a command for each parameter and then the
 * saved yes/no options. Commands are created on first use by ReportParameterCommandParser and kept
 * in Commands, so a type seen again reuses the same command object. Quick-date dialog results are
 * copied into one of three date-range pairs, and OnPropertyChanged passes a parameter type and
 * value to whoever subscribed to PropertyChangedHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Report.Models;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using ICommand = FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public partial class ViewReportParameterViewModel : ViewModel
    {
        /// <summary>
        /// Copies the start and end dates picked in the quick-date dialog into the date-range pair
        /// named by dateRange. If the dialog result holds no SelectQuickDateViewModel nothing
        /// changes, and any control type other than DateRange1 to 3 is ignored.
        /// </summary>
        private void GetQuickDateSelectionClosed(ReportParameterControlTypes dateRange, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as SelectQuickDateViewModel;
            if (viewModel == null) return;
            switch (dateRange)
            {
                case ReportParameterControlTypes.DateRange1:
                    DateRangeStart1 = viewModel.StartDate;
                    DateRangeEnd1 = viewModel.EndDate;
                    break;
                case ReportParameterControlTypes.DateRange2:
                    DateRangeStart2 = viewModel.StartDate;
                    DateRangeEnd2 = viewModel.EndDate;
                    break;
                case ReportParameterControlTypes.DateRange3:
                    DateRangeStart3 = viewModel.StartDate;
                    DateRangeEnd3 = viewModel.EndDate;
                    break;
            }
        }
        /// <summary>
        /// The steps run in a fixed order; SetDefaultYardParam may add to _yards before
        /// LoadYardList runs at the end.
        /// </summary>
        private void SetBaseParameters()
        {
            QuickDateSetup();
            SetDefaultYardParam();
            SetDrawerParam();
            SetCurrentUserParam();
            SetCurrentYardParam();
            SetYardDefaultValue();
            SetInventoryMonth();
            LoadYardList();
        }
        private void SetCurrentUserParam()
        {
            // Only the first CurrentUser parameter gets FenlaRaPrincipal.CurrentUserId; with none,
            // nothing happens.
            ReportParameterViewModel currentUserParam = Parameters.FirstOrDefault(model => model.ParameterType == ReportParameterControlTypes.CurrentUser);
            if (currentUserParam != null)
            {
                currentUserParam.GuidValue = Wpf.Models.User.FenlaRaPrincipal.CurrentUserId;
            }
        }
        private void SetInventoryMonth()
        {
            ReportParameterViewModel currentInventoryMonth = Parameters.FirstOrDefault(model => model.ParameterType == ReportParameterControlTypes.InventoryMonth);
            // The saved month is selected only when InventoryMonths already contains it; otherwise
            // SelectedInventoryMonth stays as it was.
            if (currentInventoryMonth != null && InventoryMonths.Contains(currentInventoryMonth.DateValue))
            {
                SelectedInventoryMonth = currentInventoryMonth.DateValue;
            }
        }
        private void SetCurrentYardParam()
        {
            ReportParameterViewModel currentYardParam = Parameters.FirstOrDefault(model => model.ParameterType == ReportParameterControlTypes.CurrentYard);
            if (currentYardParam != null)
            {
                currentYardParam.GuidValue = Wpf.Classes.YardOptions.YardId;
            }
        }
        private void SetDefaultYardParam()
        {
            ReportParameterViewModel defaultyardParam = Parameters.FirstOrDefault(model => model.ParameterType == ReportParameterControlTypes.DefaultYard);
            // When a DefaultYard parameter holds a yard id not in _yards, the current yard from
            // YardOptions is added, not the parameter's own id. Example: with parameter id A,
            // _yards holding B and current yard C, _yards becomes B, C.
            if (defaultyardParam != null && !_yards.Any(y => y == defaultyardParam.GuidValue))
            {
                _yards.Add(Wpf.Classes.YardOptions.YardId);
            }
        }
        private void SetDrawerParam()
        {
            ReportParameterViewModel drawer = Parameters.FirstOrDefault(model => model.ParameterType == ReportParameterControlTypes.Drawer);
            if (drawer != null)
            {
                // Drawer types are loaded only when the report has a Drawer parameter.
                LoadDrawerTypes();
            }
        }
        private void SetYardDefaultValue()
        {
            // Users with multi-yard access keep the yard parameter visible. For everyone else the
            // first DefaultYard or PickYard parameter gets the "hidden" default.
            if (!_multiyardAccess)
            {
                ReportParameterViewModel currentYardParam = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.DefaultYard || p.ParameterType == ReportParameterControlTypes.PickYard);
                if (currentYardParam != null)
                {
                    currentYardParam.DefaultValue = "hidden";
                }
            }
        }
        public void OnPropertyChanged(ReportParameterControlTypes type, object value)
        {
            // Does nothing when no handler is attached.
            if (PropertyChangedHandler != null) PropertyChangedHandler.Invoke(this, new PropertyChangedEventArgs { Type = type, Value = value });
            
        }
        /// <summary>
        /// Cache of commands looked up by CommandEnum; GetCommand adds to it, and SetParameters
        /// creates it when null.
        /// </summary>
        public List<ICommand> Commands { get; set; }

        public void SetParameters()
        {
            if (Commands == null)
            {
                Commands = new List<ICommand>();
            }

            // Every parameter runs its command, so two parameters of the same type run the cached
            // command twice. The saved yes/no setters run only after all commands.
            foreach (ReportParameterViewModel item in Parameters)
            {
                ReportParameterControlTypes type = item.ParameterType;
                ICommand command = GetCommand(type);
                if (command != null)
                {
                    command.Execute();
                }
            }
            SetSavedYesNoSpecial();
            SetSavedYesNoMonth();
            SetSavedYesNoWeek();
            SetSavedYesNoHeld();
            SetSavedYesNoClosed();
        }

        private ICommand GetCommand(ReportParameterControlTypes type)
        {
            // On a miss, the parser is asked for a new command, and the result is stored even if
            // it is null. Null entries are skipped in the lookup, so for such a type the parser is
            // asked again next time.
            ICommand command = Commands.FirstOrDefault(c => c != null && c.CommandEnum == type);
            if (command == null)
            {
                command = Wpf.ReportParameterBuilder.Commands.ReportParameterCommandParser.Get(type, this);
                Commands.Add(command);
            }
            return command;
        }
    }
}
