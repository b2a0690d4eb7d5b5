/*
 * Builds commands from arguments of type T. TL is covariant, so a factory for derived results also
 * fits.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces
{
    public interface ICommandFactory<T, out TL>
    {
        string CommandName { get; }

        Type CommandType { get; }

        T Args { get; set; }

        ICommand<TL> MakeCommand(T args);
    }
}
