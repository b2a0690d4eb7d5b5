/*
 * Each command is also a factory, and Execute returns nothing.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces
{
    public interface ICommand : ICommandFactory
    {
        void Execute();
    }
}
