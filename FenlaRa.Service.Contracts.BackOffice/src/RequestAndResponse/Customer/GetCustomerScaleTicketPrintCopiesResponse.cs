namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the GetCustomerScaleTicketPrintCopiesResponse response model.
    /// </summary>
    public class GetCustomerScaleTicketPrintCopiesResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCustomerScaleTicketPrintCopiesResponse"/> class.
        /// </summary>
        public GetCustomerScaleTicketPrintCopiesResponse()
            : base()
        {
            // Zero stays in place when the service does not fill the count, so callers should not
            // treat zero as a configured number of copies.
            this.Copies = 0;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the copies.
        /// </summary>
        [DataMember]
        public int Copies { get; set; }

        #endregion public members/properties
    }
}
