/*
 * GoWarnStop runs Go 0, Warn 1, Stop 2; InvalidVoidOperationType starts at NullAction, zero.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public enum GoWarnStop
    {
       Go,
       Warn,
       Stop
    }

    public enum InvalidVoidOperationType
    {
        NullAction,
        AdminOverride,
        VoidReason,
        Unauthorized
    }
}
