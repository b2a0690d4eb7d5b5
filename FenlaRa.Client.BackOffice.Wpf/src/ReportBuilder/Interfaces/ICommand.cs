/*
 * A command whose Execute returns a result; T is covariant, output only.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces
{
    public interface ICommand<out T>
    {
        T Execute();
    }
}
