#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Updates the currency conversion factors for one yard. Each entry in the list is one
    /// currency.
    /// </summary>
    public class UpdateCurrencyFactorsRequest : BaseRequest
    {
        public UpdateCurrencyFactorsRequest()
        {
            //Assign Defaults
            YardId = Guid.Empty;
            // An empty list is a valid value, meaning no factors are sent.
            CurrencyInformationList = new List<GeneralLedger.Objects.CurrencyInformation>();
        }

        /// <summary>
        ///     Gets or sets the currency information list.
        /// </summary>
        /// <value>The currency information list.</value>
        [DataMember(IsRequired = true)]
        public List<GeneralLedger.Objects.CurrencyInformation> CurrencyInformationList { get; set; }

        /// <summary>
        ///     Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
