namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the Validate check number range request.
    /// </summary>
    public class ValidateCheckNumberRangeRequest : BaseRequest
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateCheckNumberRangeRequest"/> class.
        /// Constructor.
        /// </summary>
        public ValidateCheckNumberRangeRequest()
            : base()
        {
            // All three start at zero, which is not a usable range; callers set the account, first
            // number and count.
            this.CheckingAccountId = Guid.Empty;
            this.CheckNumber = 0;
            // Count is the number of consecutive check numbers from CheckNumber to validate, for
            // example 1000 with count 5 covers 1000 to 1004.
            this.Count = 0;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the checking account identifier.
        /// </summary>
        [DataMember]        
        public Guid CheckingAccountId { get; set; }

        /// <summary>
        /// Gets or sets the check number.
        /// </summary>
        [DataMember]        
        public int CheckNumber { get; set; }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        [DataMember]        
        public int Count { get; set; }

        #endregion public members/properties
    }
}
