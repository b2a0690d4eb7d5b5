#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Replaces the printer list stored for one registered client.
    /// </summary>
    public class UpdateClientPrintersRequest : BaseRequest
    {
        public UpdateClientPrintersRequest()
        {
            // Guid.Empty names no client and must be replaced with a registry id.
            ClientRegistryId = Guid.Empty;
            // An empty list is a valid value, meaning the client reports no printers.
            Printers = new List<PrinterInformation>();
        }

        /// <summary>
        ///     Gets or sets the client registry id.
        /// </summary>
        /// <value>The client registry id.</value>
        [DataMember(IsRequired = true)]
        public Guid ClientRegistryId { get; set; }

        /// <summary>
        ///     Gets or sets the printers.
        /// </summary>
        /// <value>The printers.</value>
        [DataMember(IsRequired = true)]
        public List<PrinterInformation> Printers { get; set; }
    }
}
