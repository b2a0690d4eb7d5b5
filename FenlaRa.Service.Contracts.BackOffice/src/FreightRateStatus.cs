using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining freight rate status
    /// </summary>
    public enum FreightRateStatus
    {
        /// <summary>
        /// Open is 0 and so is the default.
        /// </summary>
        Open,
        Expired,
        Void,
        Active
    }
}
