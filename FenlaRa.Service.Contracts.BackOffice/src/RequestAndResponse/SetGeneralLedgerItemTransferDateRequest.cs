#region

using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Sets the transfer date of one general ledger item. The item's details travel in
    /// GlTransferItemInformation.
    /// </summary>
    public class SetGeneralLedgerItemTransferDateRequest : BaseRequest
    {
        public SetGeneralLedgerItemTransferDateRequest()
        {
            // Starts with a new instance so the required member is never serialised as null.
            GlTransferItemInformation = new GlTransferItemInformation();
        }

        /// <summary>
        ///     Gets or sets the gl transfer item information.
        /// </summary>
        /// <value>The gl transfer item information.</value>
        [DataMember(IsRequired = true)]
        public GlTransferItemInformation GlTransferItemInformation { get; set; }
    }
}
