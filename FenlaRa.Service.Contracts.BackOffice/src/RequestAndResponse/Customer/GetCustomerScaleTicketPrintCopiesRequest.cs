namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the GetCustomerScaleTicketPrintCopiesRequest.
    /// </summary>
    public class GetCustomerScaleTicketPrintCopiesRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the<see cref="GetCustomerScaleTicketPrintCopiesRequest"/> class.
        /// </summary>
        public GetCustomerScaleTicketPrintCopiesRequest()
            : base()
        {
            // Guid.Empty marks an unset customer; callers must assign a real id before sending.
            this.CustomerId = Guid.Empty;
            // Defaults to the copy count without prices; set true to ask for the with-prices
            // setting instead.
            this.IsWithPrices = false;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the customer Id.
        /// </summary>
        [DataMember]        
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether with price is enabled.
        /// </summary>
        [DataMember]
        public bool IsWithPrices { get; set; }

        #endregion public members/properties
    }
}
