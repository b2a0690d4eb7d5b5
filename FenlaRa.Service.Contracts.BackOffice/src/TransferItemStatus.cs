/*
 * Transfer item states. Default is 2, so an unset value is Closed (0).
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TransferItemStatus { Closed, Void, Default, New }
}
