using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.Objects.BaseClasses
{
    /// <summary>
    /// Entry point of a plug-in's transfer: the plug-in runs its commands against Args.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        public ArgsBase Args { get; set; }

        public abstract void Execute();
    }
}
