namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the validate Check number range response.
    /// </summary>
    public class ValidateCheckNumberRangeResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateCheckNumberRangeResponse"/> class.
        /// </summary>
        public ValidateCheckNumberRangeResponse()
            : base()
        {
            // The response starts as invalid, so a response the service leaves untouched never
            // reports the range as usable.
            this.IsValid = false;
            // Zero in these numbers means the service did not set them.
            this.CheckNumberInUse = 0;
            this.NextAvailableCheckNumber = 0;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets a value indicating whether valid check number is enabled.
        /// </summary>
        [DataMember]        
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the check number in use.
        /// </summary>
        [DataMember]        
        public int CheckNumberInUse { get; set; }

        /// <summary>
        /// Gets or sets the next available check number.
        /// </summary>
        [DataMember]        
        public int NextAvailableCheckNumber { get; set; }

        #endregion public members/properties
    }
}
