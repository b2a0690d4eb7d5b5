namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the <see cref="UpdateCustomerIsDispatchRequest" />.
    /// This is used to update a customer's dispatchable status.
    /// </summary>
    [DataContract]
    public class UpdateCustomerIsDispatchRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCustomerIsDispatchRequest"/> class.
        /// </summary>
        public UpdateCustomerIsDispatchRequest()
            : base()
        {
            // A fresh random id is set rather than Guid.Empty, so a caller that forgets to assign
            // CustomerId sends an id that matches no customer instead of an empty one.
            this.CustomerId = Guid.NewGuid();
            // Dispatch is off by default, so a request built without setting the flag clears the
            // customer's dispatchable status.
            this.IsDispatch = false;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the Customer Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the IsDispatch flag.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDispatch { get; set; }

        #endregion public members/properties
    }
}
