namespace FenlaRa.GeneralLedger.Objects.Interfaces
{
    public interface ICommand
    {
        void Execute();
    }

    /// <summary>
    /// Found by CommandName; MakeCommand hands the args to a new command.
    /// </summary>
    public interface ICommandFactory<in T>
    {
        string CommandName { get; }

        ICommand MakeCommand(T args);
    }
}
