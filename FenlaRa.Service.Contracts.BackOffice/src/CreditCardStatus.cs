using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining credit card statuses
    /// </summary>
    public enum CreditCardStatus
    {
        /// <summary>
        /// Paid is 0 and so is the default.
        /// </summary>
        Paid,
        Void
    }
}
