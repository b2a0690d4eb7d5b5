#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Returns how many rows the removal changed. Zero means nothing matched.
    /// </summary>
    public class RemoveGeneralLedgerTransferStatusResponse : BaseResponse
    {
        /// <summary>
        ///     Gets or sets the changes.
        /// </summary>
        /// <value>The changes.</value>
        [DataMember(IsRequired = true)]
        public int Changes { get; set; }
    }
}
