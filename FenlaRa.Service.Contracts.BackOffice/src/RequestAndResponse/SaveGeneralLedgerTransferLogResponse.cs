/*
 * Response returning a single Guid Id that the constructor sets to Guid.Empty.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class SaveGeneralLedgerTransferLogResponse : BaseResponse
    {
        public SaveGeneralLedgerTransferLogResponse()
        {
            // This explicit default is the same value an unassigned Guid property would hold.
            Id = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
