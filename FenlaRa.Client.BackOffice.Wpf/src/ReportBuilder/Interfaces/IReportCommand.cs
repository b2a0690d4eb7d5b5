/*
 * Two report command shapes, each both a runnable command and a factory over ReportArgs. The
 * generic one also returns a BaseResponse-derived type from GetReportInformation.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces
{
    public interface IReportCommand : ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
    }

    public interface IReportCommand<T> : ICommand<ReportResponse>, ICommandFactory<ReportArgs,ReportResponse> where T : BaseResponse
    {
        T GetReportInformation();
    }
}
