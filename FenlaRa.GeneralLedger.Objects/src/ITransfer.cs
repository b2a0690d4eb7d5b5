namespace FenlaRa.GeneralLedger.Objects
{
    /// <summary>
    /// Marks an object a transfer writes out.
    /// </summary>
    public interface ITransfer
    {
    }
}
