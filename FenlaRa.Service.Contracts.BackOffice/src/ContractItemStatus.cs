using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining contract item status
    /// </summary>
    public enum ContractItemStatus
    {
         /// <summary>
         /// No Open member; Closed is 0.
         /// </summary>
         Closed,
         Void,
         InEffect,
         New,
    }
}
