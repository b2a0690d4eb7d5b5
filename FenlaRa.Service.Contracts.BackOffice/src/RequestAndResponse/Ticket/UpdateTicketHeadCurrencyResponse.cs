namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    /// <summary>
    /// Gets or sets the Update ticket head currency response model.
    /// </summary>
    public class UpdateTicketHeadCurrencyResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTicketHeadCurrencyResponse"/> class.
        /// </summary>
        public UpdateTicketHeadCurrencyResponse()
            : base()
        {
        }
    }
}
