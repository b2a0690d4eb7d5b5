using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This class encapsulates the information for a given checking account.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of account information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class CheckingAccountListInformation
    {
        #region Construction
        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public CheckingAccountListInformation()
        {
            // Id and YardId start empty, so Guid.Empty marks an account that is unsaved or not
            // tied to a yard.
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            YardId =  Guid.Empty;
            PriorityNumber = 0;
            IsDisabled = false;
            // NextNo starts at 1, not 0, so the first number handed out for a new account is 1.
            NextNo = 1;
            PosiPay = false;
            // CurrencyId is nullable but starts as Guid.Empty rather than null, so code testing
            // only for null will treat a new account as having a currency.
            CurrencyId = Guid.Empty;
            CurrencyDescription = string.Empty;
            // CurrencyConversionFactor starts at zero, so any amount converted with it before the
            // service sets it comes out as zero.
            CurrencyConversionFactor = 0;
        }
        #endregion

        #region Data

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }


        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>
        /// The yard id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the priority number.
        /// </summary>
        /// <value>
        /// The priority number.
        /// </value>
        [DataMember(IsRequired = true)]
        public int PriorityNumber { get; set; }

        /// <summary>
        /// Gets or sets the state of the disabled.
        /// </summary>
        /// <value>
        /// The state of the disabled.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gets or sets the next no.
        /// </summary>
        /// <value>
        /// The next no.
        /// </value>
        [DataMember(IsRequired = true)]
        public int NextNo { get; set; }

        /// <summary>
        /// Gets or sets the posi pay.
        /// </summary>
        /// <value>
        /// The posi pay.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool PosiPay { get; set; }

        /// <summary>
        /// Gets or sets the currency id.
        /// </summary>
        /// <value>
        /// The currency id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the currency description.
        /// </summary>
        /// <value>
        /// The currency description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CurrencyDescription { get; set; }

        /// <summary>
        /// Gets or sets the currency conversion factor.
        /// </summary>
        /// <value>
        /// The currency conversion factor.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }

        #endregion
    }
}
