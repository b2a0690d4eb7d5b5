namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// A Wcf Request for <see cref="TicketHead"/> by the Id.
    /// </summary>
    public class GetTicketByIdRequest : BaseRequest
    {
        /// <summary>
        /// Gets or sets the Id of the Ticket Head to retrieve.
        /// </summary>        
        [DataMember]
        public Guid TicketHeadId { get; set; }
    }
}
