/*
 * Keys a factory by a ReportParameterControlTypes value and builds commands from a
 * ViewReportParameterViewModel; Args holds one as well.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces
{
    public interface ICommandFactory
    {
        ReportParameterControlTypes CommandEnum { get; }

        ViewReportParameterViewModel Args { get; set; }

        ICommand MakeCommand(ViewReportParameterViewModel args);
    }
}
