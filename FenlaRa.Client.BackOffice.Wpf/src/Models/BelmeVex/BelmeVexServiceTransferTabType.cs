/*
 * Names three tabs; CurrentTransfer is zero, the enum default.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex
{
    public enum BelmeVexServiceTransferTabType
    {
        CurrentTransfer, PastTransfers, Settings
    }
}
