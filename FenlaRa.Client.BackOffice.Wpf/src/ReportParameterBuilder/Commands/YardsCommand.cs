/*
 * Keeps the pick-yard parameter in step with the view model's Yards list of ids and its YardName.
 * Execute rebuilds Yards from every option's GuidValue and sets YardName from the first text
 * value, falling back to YardOptions.YardName when there are no options. The change handler, bound
 * through MakeCommand, replaces the options with one per incoming yard and refills Yards with the
 * same ids.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class YardsCommand: ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }
            
            // A new list is assigned on each run, so ids from an earlier Execute never accumulate.
            Args.Yards = new List<Guid>();
            var parameter = Args.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum);
            if (parameter == null || parameter.AvailableOptions == null || !parameter.AvailableOptions.Any())
            {
                Args.YardName = YardOptions.YardName;
                return;
            }

            var yardsGuids = parameter.AvailableOptions.Select(o => o.GuidValue);
            Args.Yards.AddRange(yardsGuids);
            
            Args.YardName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
            {
                return;
            }
            var preForm = sender as ViewReportParameterViewModel;
            if (preForm == null)
            {
                return;
            }
            // Yards is cleared before the value is checked, so a null or wrongly typed value
            // leaves Yards empty while the options and YardName keep their old values.
            preForm.Yards.Clear();
            var parameter = preForm.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum);
            var valueList = propertyChangedEventArgs.Value as ICollection<YardListDataViewModel>;
            if (valueList == null || parameter == null)
            {
                return;
            }
            parameter.AvailableOptions.Clear();
            foreach (var yard in valueList)
            {
                // Example: three yards give three options, each with its own id but all labelled
                // with the EntireEnterprise text; a single yard gives one option labelled with
                // that yard's name.
                parameter.AvailableOptions.Add(new ReportParameterOptionViewModel()
                {
                    GuidValue = yard.Id,
                    TextValue = valueList.Count > 1 ? Helper.GetTextOptionsText(TextBindingName.EntireEnterprise) : valueList.First().Name,
                });
                preForm.Yards.Add(yard.Id);
            }
            
            // An empty yard collection leaves Yards empty, so YardName falls back to
            // YardOptions.YardName.
            preForm.YardName = preForm.Yards.Any() ? ParameterValue.GetFirstTextValue(preForm.Parameters, CommandEnum) : YardOptions.YardName;
        }

        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.PickYard;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new YardsCommand
            {
                Args = args
            };
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }
    }
}
